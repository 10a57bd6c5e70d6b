/*
 * Modal colour chooser: a ColorSlider picks the hue and two track bars the saturation and the
 * lightness (0 to 100), while a panel shows the resulting colour. Color seeds the controls when the
 * dialog is shown and holds the chosen colour afterwards; OK and Cancel close it with that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.ColorPicker
{
    public class ColorPickerDialog : Form
    {
        private ColorSlider colorSlider;
        private TrackBar trkSaturation;
        private TrackBar trkLightness;
        private Label lblSaturation;
        private Label lblLightness;
        private Panel pnlColor;
        private Button btnOk;
        private Button btnCancel;
        private Color color = Color.Black;

        public ColorPickerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The colour shown; setting it while the dialog is visible moves the controls to it.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                if (Visible)
                {
                    ShowColor();
                }
            }
        }

        private void InitializeComponent()
        {
            this.colorSlider = new ColorSlider();
            this.trkSaturation = new TrackBar();
            this.trkLightness = new TrackBar();
            this.lblSaturation = new Label();
            this.lblLightness = new Label();
            this.pnlColor = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // colorSlider
            // 
            this.colorSlider.Location = new Point(12, 12);
            this.colorSlider.Name = "colorSlider";
            this.colorSlider.Size = new Size(40, 264);
            this.colorSlider.ColorSliderScrolled += new EventHandler<EventArgs>(this.Controls_Changed);
            // 
            // lblSaturation, trkSaturation
            // 
            this.lblSaturation.Location = new Point(64, 12);
            this.lblSaturation.Size = new Size(200, 16);
            this.lblSaturation.Text = "Saturazione";
            this.trkSaturation.Location = new Point(64, 30);
            this.trkSaturation.Maximum = 100;
            this.trkSaturation.Name = "trkSaturation";
            this.trkSaturation.Size = new Size(200, 45);
            this.trkSaturation.TickFrequency = 10;
            this.trkSaturation.Scroll += new EventHandler(this.Controls_Changed);
            // 
            // lblLightness, trkLightness
            // 
            this.lblLightness.Location = new Point(64, 80);
            this.lblLightness.Size = new Size(200, 16);
            this.lblLightness.Text = "Luminosità";
            this.trkLightness.Location = new Point(64, 98);
            this.trkLightness.Maximum = 100;
            this.trkLightness.Name = "trkLightness";
            this.trkLightness.Size = new Size(200, 45);
            this.trkLightness.TickFrequency = 10;
            this.trkLightness.Scroll += new EventHandler(this.Controls_Changed);
            // 
            // pnlColor
            // 
            this.pnlColor.BorderStyle = BorderStyle.FixedSingle;
            this.pnlColor.Location = new Point(64, 156);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new Size(200, 80);
            // 
            // btnOk, btnCancel
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(108, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(189, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Annulla";
            // 
            // ColorPickerDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(276, 288);
            this.Controls.AddRange(new Control[] { this.colorSlider, this.lblSaturation, this.trkSaturation, this.lblLightness, this.trkLightness, this.pnlColor, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPickerDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Colore";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Seeds the controls once they are all loaded, since the slider starts at black when it
        /// loads.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ShowColor();
        }

        private void ShowColor()
        {
            colorSlider.RGB = color;
            trkSaturation.Value = (int)Math.Round(colorSlider.HSL.S * 100f);
            trkLightness.Value = (int)Math.Round(colorSlider.HSL.L * 100f);
            pnlColor.BackColor = color;
        }

        /// <summary>
        /// Joins the slider's hue with the two track bars into the new colour.
        /// </summary>
        private void Controls_Changed(object sender, EventArgs e)
        {
            HSL hsl = colorSlider.HSL;
            hsl.S = trkSaturation.Value / 100f;
            hsl.L = trkLightness.Value / 100f;
            colorSlider.HSL = hsl;
            color = colorSlider.RGB;
            pnlColor.BackColor = color;
        }
    }
}
