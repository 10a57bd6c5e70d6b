using Velberel.UI;

namespace Velberel.TrainTable.CD.UI
{
    partial class frmHelp
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHelp));
            this.rgbTitolo = new RoundedGroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.roundedGroupBox4 = new RoundedGroupBox();
            this.btnSymbol = new System.Windows.Forms.Button();
            this.btnHowTo = new System.Windows.Forms.Button();
            this.roundedGroupBox2 = new RoundedGroupBox();
            this.roundedGroupBox3 = new RoundedGroupBox();
            this.roundedGroupBox4.SuspendLayout();
            this.roundedGroupBox2.SuspendLayout();
            this.roundedGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rgbTitolo
            // 
            this.rgbTitolo.BackColor = System.Drawing.Color.White;
            this.rgbTitolo.BackgroundColor = System.Drawing.Color.White;
            this.rgbTitolo.BackgroundColorGradient = System.Drawing.Color.White;
            this.rgbTitolo.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.rgbTitolo.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.rgbTitolo.BorderWidth = 5F;
            this.rgbTitolo.Caption = "Documentazione di Supporto";
            this.rgbTitolo.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Left;
            this.rgbTitolo.CaptionBackColor = System.Drawing.Color.FromArgb(172, 0, 2);
            this.rgbTitolo.CaptionHeight = 40;
            this.rgbTitolo.CaptionVisible = true;
            this.rgbTitolo.CornerRadius = 15;
            this.rgbTitolo.Corners = RoundedGroupBox.GroupBoxCorners.North;
            this.rgbTitolo.Dock = System.Windows.Forms.DockStyle.Top;
            this.rgbTitolo.DropShadowThickness = 1;
            this.rgbTitolo.DropShadowVisible = false;
            this.rgbTitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rgbTitolo.ForeColor = System.Drawing.Color.White;
            this.rgbTitolo.Location = new System.Drawing.Point(0, 0);
            this.rgbTitolo.Name = "rgbTitolo";
            this.rgbTitolo.Size = new System.Drawing.Size(590, 43);
            this.rgbTitolo.TabIndex = 1;
            // 
            // btnHelp
            // 
            this.btnHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHelp.BackColor = System.Drawing.Color.White;
            this.btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Image = global::Velberel.TrainTable.CD.Properties.Resources.help48;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(5, 5);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(232, 53);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "&Manuale";
            this.btnHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // roundedGroupBox4
            // 
            this.roundedGroupBox4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.roundedGroupBox4.BackColor = System.Drawing.Color.White;
            this.roundedGroupBox4.BackgroundColor = System.Drawing.Color.Transparent;
            this.roundedGroupBox4.BackgroundColorGradient = System.Drawing.Color.White;
            this.roundedGroupBox4.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.roundedGroupBox4.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.roundedGroupBox4.BorderWidth = 5F;
            this.roundedGroupBox4.Caption = "";
            this.roundedGroupBox4.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Left;
            this.roundedGroupBox4.CaptionBackColor = System.Drawing.Color.White;
            this.roundedGroupBox4.CaptionHeight = 25;
            this.roundedGroupBox4.CaptionVisible = true;
            this.roundedGroupBox4.Controls.Add(this.btnSymbol);
            this.roundedGroupBox4.CornerRadius = 10;
            this.roundedGroupBox4.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.roundedGroupBox4.DropShadowThickness = 3;
            this.roundedGroupBox4.DropShadowVisible = false;
            this.roundedGroupBox4.Location = new System.Drawing.Point(42, 145);
            this.roundedGroupBox4.Margin = new System.Windows.Forms.Padding(0);
            this.roundedGroupBox4.Name = "roundedGroupBox4";
            this.roundedGroupBox4.Padding = new System.Windows.Forms.Padding(5);
            this.roundedGroupBox4.Size = new System.Drawing.Size(242, 63);
            this.roundedGroupBox4.TabIndex = 14;
            // 
            // btnSymbol
            // 
            this.btnSymbol.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSymbol.BackColor = System.Drawing.Color.White;
            this.btnSymbol.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSymbol.FlatAppearance.BorderSize = 0;
            this.btnSymbol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSymbol.Image = ((System.Drawing.Image)(resources.GetObject("btnSymbol.Image")));
            this.btnSymbol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSymbol.Location = new System.Drawing.Point(5, 5);
            this.btnSymbol.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnSymbol.Name = "btnSymbol";
            this.btnSymbol.Size = new System.Drawing.Size(232, 53);
            this.btnSymbol.TabIndex = 5;
            this.btnSymbol.Text = "&Simboli";
            this.btnSymbol.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSymbol.UseVisualStyleBackColor = false;
            this.btnSymbol.Click += new System.EventHandler(this.btnSymbol_Click);
            // 
            // btnHowTo
            // 
            this.btnHowTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHowTo.BackColor = System.Drawing.Color.White;
            this.btnHowTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHowTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHowTo.FlatAppearance.BorderSize = 0;
            this.btnHowTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHowTo.Image = ((System.Drawing.Image)(resources.GetObject("btnHowTo.Image")));
            this.btnHowTo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHowTo.Location = new System.Drawing.Point(5, 5);
            this.btnHowTo.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnHowTo.Name = "btnHowTo";
            this.btnHowTo.Size = new System.Drawing.Size(232, 53);
            this.btnHowTo.TabIndex = 5;
            this.btnHowTo.Text = "&Come si consulta un quadro orario";
            this.btnHowTo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHowTo.UseVisualStyleBackColor = false;
            this.btnHowTo.Click += new System.EventHandler(this.btnHowTo_Click);
            // 
            // roundedGroupBox2
            // 
            this.roundedGroupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.roundedGroupBox2.BackColor = System.Drawing.Color.White;
            this.roundedGroupBox2.BackgroundColor = System.Drawing.Color.Transparent;
            this.roundedGroupBox2.BackgroundColorGradient = System.Drawing.Color.White;
            this.roundedGroupBox2.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.roundedGroupBox2.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.roundedGroupBox2.BorderWidth = 5F;
            this.roundedGroupBox2.Caption = "";
            this.roundedGroupBox2.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Left;
            this.roundedGroupBox2.CaptionBackColor = System.Drawing.Color.White;
            this.roundedGroupBox2.CaptionHeight = 25;
            this.roundedGroupBox2.CaptionVisible = true;
            this.roundedGroupBox2.Controls.Add(this.btnHelp);
            this.roundedGroupBox2.CornerRadius = 10;
            this.roundedGroupBox2.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.roundedGroupBox2.DropShadowThickness = 3;
            this.roundedGroupBox2.DropShadowVisible = false;
            this.roundedGroupBox2.Location = new System.Drawing.Point(307, 63);
            this.roundedGroupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.roundedGroupBox2.Name = "roundedGroupBox2";
            this.roundedGroupBox2.Padding = new System.Windows.Forms.Padding(5);
            this.roundedGroupBox2.Size = new System.Drawing.Size(242, 63);
            this.roundedGroupBox2.TabIndex = 13;
            // 
            // roundedGroupBox3
            // 
            this.roundedGroupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.roundedGroupBox3.BackColor = System.Drawing.Color.White;
            this.roundedGroupBox3.BackgroundColor = System.Drawing.Color.Transparent;
            this.roundedGroupBox3.BackgroundColorGradient = System.Drawing.Color.White;
            this.roundedGroupBox3.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.roundedGroupBox3.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.roundedGroupBox3.BorderWidth = 5F;
            this.roundedGroupBox3.Caption = "";
            this.roundedGroupBox3.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Left;
            this.roundedGroupBox3.CaptionBackColor = System.Drawing.Color.White;
            this.roundedGroupBox3.CaptionHeight = 25;
            this.roundedGroupBox3.CaptionVisible = true;
            this.roundedGroupBox3.Controls.Add(this.btnHowTo);
            this.roundedGroupBox3.CornerRadius = 10;
            this.roundedGroupBox3.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.roundedGroupBox3.DropShadowThickness = 3;
            this.roundedGroupBox3.DropShadowVisible = false;
            this.roundedGroupBox3.Location = new System.Drawing.Point(42, 63);
            this.roundedGroupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.roundedGroupBox3.Name = "roundedGroupBox3";
            this.roundedGroupBox3.Padding = new System.Windows.Forms.Padding(5);
            this.roundedGroupBox3.Size = new System.Drawing.Size(242, 63);
            this.roundedGroupBox3.TabIndex = 12;
            // 
            // frmHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(590, 270);
            this.Controls.Add(this.roundedGroupBox4);
            this.Controls.Add(this.rgbTitolo);
            this.Controls.Add(this.roundedGroupBox2);
            this.Controls.Add(this.roundedGroupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quadri Orario - Help";
            this.roundedGroupBox4.ResumeLayout(false);
            this.roundedGroupBox2.ResumeLayout(false);
            this.roundedGroupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private RoundedGroupBox rgbTitolo;
        private System.Windows.Forms.Button btnHelp;
        private RoundedGroupBox roundedGroupBox4;
        private System.Windows.Forms.Button btnSymbol;
        private System.Windows.Forms.Button btnHowTo;
        private RoundedGroupBox roundedGroupBox2;
        private RoundedGroupBox roundedGroupBox3;
    }
}
