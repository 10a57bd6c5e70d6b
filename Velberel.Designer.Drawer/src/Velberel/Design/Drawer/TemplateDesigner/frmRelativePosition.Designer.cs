namespace Velberel.Design.Drawer.TemplateDesigner
{
    partial class frmRelativePosition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RelativePositionEditorControl relativePosition1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRelativePosition));
            this.relativePosition1 = new RelativePositionEditorControl();
            this.SuspendLayout();
            // 
            // relativePosition1
            // 
            this.relativePosition1.AbsolutePositionX = "";
            this.relativePosition1.AbsolutePositionY = "";
            this.relativePosition1.AutoSize = true;
            this.relativePosition1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.relativePosition1.DestinationName = "";
            this.relativePosition1.IsRelativePosition = false;
            this.relativePosition1.Location = new System.Drawing.Point(12, 12);
            this.relativePosition1.Name = "relativePosition1";
            this.relativePosition1.ParentHEIGHT = 0F;
            this.relativePosition1.ParentWIDTH = 0F;
            this.relativePosition1.ParentX = 0F;
            this.relativePosition1.ParentY = 0F;
            this.relativePosition1.RelativePositionX = "";
            this.relativePosition1.RelativePositionY = "";
            this.relativePosition1.Size = new System.Drawing.Size(410, 162);
            this.relativePosition1.SourceItemKey = "";
            this.relativePosition1.SourceItems = ((System.Collections.Generic.Dictionary<string, int>)(resources.GetObject("relativePosition1.SourceItems")));
            this.relativePosition1.TabIndex = 0;
            // 
            // frmRelativePosition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(589, 462);
            this.Controls.Add(this.relativePosition1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelativePosition";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modifica Posizione";
            this.Load += new System.EventHandler(this.frmRelativePosition_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
