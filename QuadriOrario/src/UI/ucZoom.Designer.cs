#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;

#endregion

namespace Velberel.TrainTable.CD.UI
{
    partial class ucZoom
    {
        #region Delegati

        /// <summary>
        ///   The zoom clicked handler.
        /// </summary>
        /// <param name="o"> The o. </param>
        /// <param name="e"> The e. </param>
        public delegate void ZoomClickedHandler(Object o, ZoomEventArgs e);

        /// <summary>
        ///   The zoom in clicked handler.
        /// </summary>
        /// <param name="o"> The o. </param>
        /// <param name="e"> The e. </param>
        public delegate void ZoomInClickedHandler(Object o, ZoomEventArgs e);

        /// <summary>
        ///   The zoom in out disabledd handler.
        /// </summary>
        /// <param name="o"> The o. </param>
        /// <param name="e"> The e. </param>
        public delegate void ZoomInOutDisableddHandler(Object o, EventArgs e);

        /// <summary>
        ///   The zoom out clicked handler.
        /// </summary>
        /// <param name="o"> The o. </param>
        /// <param name="e"> The e. </param>
        public delegate void ZoomOutClickedHandler(Object o, ZoomEventArgs e);

        #endregion

        private IContainer components;

        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox cmbZoom;
        private PictureBox rbZoomOut;
        private PictureBox rbZoomIn;
        private ToolTip toolTip1;
        private Button btnZoom;

        #region VariabiliParent

        private bool zoomInSelected;
        private bool zoomOutSelected;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Eventi

        /// <summary>
        ///   Occurs when [zoom clicked].
        /// </summary>
        public event ZoomClickedHandler ZoomClicked;

        /// <summary>
        ///   Occurs when [zoom in clicked].
        /// </summary>
        public event ZoomInClickedHandler ZoomInClicked;

        /// <summary>
        ///   Occurs when [zoom out clicked].
        /// </summary>
        public event ZoomOutClickedHandler ZoomOutClicked;

        /// <summary>
        ///   Occurs when [zoom in out disabled].
        /// </summary>
        public event ZoomInOutDisableddHandler ZoomInOutDisabled;

        /// <summary>
        ///   Determines whether it is posible to zoom in.
        /// </summary>
        /// <returns>
        ///   <c>true</c>, if it is possible to zoom in; otherwise, <c>false</c>.
        /// </returns>
        public bool CanZoomIn()
        {
            return this.cmbZoom.SelectedIndex < this.cmbZoom.Items.Count - 1;
        }

        /// <summary>
        ///   Determines whether it is posible to zoom out.
        /// </summary>
        /// <returns>
        ///   <c>true</c>, if it is possible to zoom out; otherwise, <c>false</c>.
        /// </returns>
        public bool CanZoomOut()
        {
            return this.cmbZoom.SelectedIndex > 0;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rbZoomOut = new System.Windows.Forms.PictureBox();
            this.cmbZoom = new System.Windows.Forms.ComboBox();
            this.rbZoomIn = new System.Windows.Forms.PictureBox();
            this.btnZoom = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbZoomIn)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.rbZoomOut, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbZoom, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.rbZoomIn, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnZoom, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(266, 73);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // rbZoomOut
            // 
            this.rbZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbZoomOut.Image = global::Velberel.TrainTable.CD.Properties.Resources.zoom_out_32;
            this.rbZoomOut.Location = new System.Drawing.Point(208, 11);
            this.rbZoomOut.Name = "rbZoomOut";
            this.rbZoomOut.Size = new System.Drawing.Size(55, 50);
            this.rbZoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.rbZoomOut.TabIndex = 17;
            this.rbZoomOut.TabStop = false;
            this.toolTip1.SetToolTip(this.rbZoomOut, "Zoom indietro");
            this.rbZoomOut.Click += new System.EventHandler(this.rbZoomOut_Click);
            // 
            // cmbZoom
            // 
            this.cmbZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoom.FormattingEnabled = true;
            this.cmbZoom.Location = new System.Drawing.Point(68, 26);
            this.cmbZoom.Name = "cmbZoom";
            this.cmbZoom.Size = new System.Drawing.Size(74, 21);
            this.cmbZoom.TabIndex = 15;
            this.toolTip1.SetToolTip(this.cmbZoom, "Imposta valore dello zoom");
            // 
            // rbZoomIn
            // 
            this.rbZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbZoomIn.Image = global::Velberel.TrainTable.CD.Properties.Resources.zoom_in_32;
            this.rbZoomIn.Location = new System.Drawing.Point(148, 11);
            this.rbZoomIn.Name = "rbZoomIn";
            this.rbZoomIn.Size = new System.Drawing.Size(54, 50);
            this.rbZoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.rbZoomIn.TabIndex = 16;
            this.rbZoomIn.TabStop = false;
            this.toolTip1.SetToolTip(this.rbZoomIn, "Zoom avanti");
            this.rbZoomIn.Click += new System.EventHandler(this.rbZoomIn_Click);
            // 
            // btnZoom
            // 
            this.btnZoom.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnZoom.BackgroundImage = global::Velberel.TrainTable.CD.Properties.Resources.btnBackground;
            this.btnZoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnZoom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnZoom.ForeColor = System.Drawing.Color.White;
            this.btnZoom.Location = new System.Drawing.Point(3, 16);
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.Size = new System.Drawing.Size(59, 40);
            this.btnZoom.TabIndex = 18;
            this.btnZoom.Text = "Zoom";
            this.btnZoom.UseVisualStyleBackColor = true;
            this.btnZoom.Click += new System.EventHandler(this.pbZoom_Click);
            // 
            // ucZoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximumSize = new System.Drawing.Size(300, 73);
            this.Name = "ucZoom";
            this.Size = new System.Drawing.Size(300, 73);
            this.Load += new System.EventHandler(this.ucZoom_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbZoomIn)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
