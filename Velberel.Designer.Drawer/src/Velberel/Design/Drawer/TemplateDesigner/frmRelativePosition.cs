/*
 * Hosts a RelativePositionEditorControl in a fixed-size dialog. The caller sets the parent bounds,
 * position strings, mode, destination name and source items before showing it. The Load handler
 * copies these into the control, subscribes to its events and builds its layout. Most property
 * setters only store a value, while the getters read back from the control. Confirming raises
 * OnSave and then closes the dialog, cancelling just closes it, and a refresh from the control
 * re-centres the form on the primary screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.Design.Drawer.TemplateDesigner
{
    public partial class frmRelativePosition : Form
    {
        /// <summary>
        /// These values are only read in the Load handler, so setting PositionX, PositionY or
        /// DestinationName after the form has loaded never reaches the control.
        /// </summary>
        private string _posX = string.Empty;
        private string _posY = string.Empty;
        private string _destination = string.Empty;

        /// <summary>
        /// This is handed to the control during Load, but the getter returns this field rather than
        /// the control's value.
        /// </summary>
        private Dictionary<string, int> itemList = new Dictionary<string, int>();

        public event EventHandler<EventArgs> OnSave;


        public float ParentX { get; set; }
        public float ParentY { get; set; }
        public float ParentHEIGHT { get; set; }
        public float ParentWIDTH { get; set; }

        public string DestinationName
        {
            get
            {
                return relativePosition1.DestinationName;
            }
            set
            {
                _destination = value;
            }
        }

        public Dictionary<string, int> SourceItems
        {
            get
            {
                return itemList;
            }
            set
            {
                itemList = value;
            }
        }
        public bool IsRelativePosition { get; set; }
        /// <summary>
        /// The getter follows the control's current mode, which the user may have switched, rather
        /// than IsRelativePosition.
        /// </summary>
        public string PositionX
        {
            get
            {
                if (relativePosition1.IsRelativePosition == false)
                    return relativePosition1.AbsolutePositionX;
                else
                    return relativePosition1.RelativePositionX;
            }
            set
            {
                _posX = value;
            }
        }

        public string PositionY
        {
            get
            {
                if (relativePosition1.IsRelativePosition == false)
                    return relativePosition1.AbsolutePositionY;
                else
                    return relativePosition1.RelativePositionY;
            }
            set
            {
                _posY = value;
            }
        }

        /// <summary>
        /// Unlike the other properties, this passes straight through to the control, so it works
        /// both before and after Load.
        /// </summary>
        public string SourceItemKey
        {
            get
            {
                return relativePosition1.SourceItemKey;
            }
            set
            {
                relativePosition1.SourceItemKey = value;
            }
        }

        public frmRelativePosition()
        {
            InitializeComponent();
        }

        private void frmRelativePosition_Load(object sender, EventArgs e)
        {
            relativePosition1.ConfirmPositionSelection += new EventHandler<EventArgs>(relativePosition1_ConfirmPositionSelection);
            relativePosition1.CancelPositionSelection += new EventHandler<EventArgs>(relativePosition1_CancelPositionSelection);
            relativePosition1.OnRefresh += new EventHandler<EventArgs>(relativePosition1_OnRefresh);
            relativePosition1.DestinationName = _destination;
            this.relativePosition1.SourceItems = this.itemList;
            // The same two stored strings fill whichever pair the starting mode selects, and the
            // other pair keeps its designer default of empty.
            if (IsRelativePosition)
            {
                this.relativePosition1.RelativePositionX = _posX;
                this.relativePosition1.RelativePositionY = _posY;
            }
            else
            {
                this.relativePosition1.AbsolutePositionX = _posX;
                this.relativePosition1.AbsolutePositionY = _posY;
            }
            relativePosition1.IsRelativePosition = this.IsRelativePosition;
            relativePosition1.ParentHEIGHT = this.ParentHEIGHT;
            relativePosition1.ParentWIDTH = this.ParentWIDTH;
            relativePosition1.ParentX = this.ParentX;
            relativePosition1.ParentY = this.ParentY;
            // This runs last so the control lays itself out with every value already set.
            relativePosition1.InitializeLayout();
        }
        private void relativePosition1_OnRefresh(object sender, EventArgs e)
        {
            this.Refresh();
            int screenWIDTH;
            int screenHEIGHT;
            int CenterX;
            int CenterY;
            Rectangle desktopRect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            screenWIDTH = desktopRect.Width;
            screenHEIGHT = Screen.PrimaryScreen.Bounds.Height;

            // The form is centred by halving the free space: on a screen 1920 wide with a form 600
            // wide, the left edge is (1920 - 600) / 2 = 660, using integer division.
            CenterX = screenWIDTH - this.Width;
            CenterY = screenHEIGHT - this.Height;
            this.Location = new Point(CenterX/2, CenterY/2);
        }

        void relativePosition1_ConfirmPositionSelection(object sender, EventArgs e)
        {
            // OnSave is raised before Close so handlers can still read PositionX, PositionY and
            // SourceItemKey from the live control, and the sender is the control itself.
            if (OnSave != null)
                OnSave(sender, e);
            this.Close();
        }

        void relativePosition1_CancelPositionSelection(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
