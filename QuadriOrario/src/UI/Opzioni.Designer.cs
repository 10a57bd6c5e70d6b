namespace Velberel.TrainTable.CD.UI
{
    partial class Opzioni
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Opzioni));
            this.btnSalva = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lblMinuti = new System.Windows.Forms.Label();
            this.udMinuti = new System.Windows.Forms.NumericUpDown();
            this.btnRipristina = new System.Windows.Forms.Button();
            this.lblFrequenza = new System.Windows.Forms.Label();
            this.checkBoxDisabilita = new System.Windows.Forms.CheckBox();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udMinuti)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSalva
            // 
            this.btnSalva.Location = new System.Drawing.Point(30, 193);
            this.btnSalva.Name = "btnSalva";
            this.btnSalva.Size = new System.Drawing.Size(128, 23);
            this.btnSalva.TabIndex = 5;
            this.btnSalva.Text = "Salva";
            this.btnSalva.UseVisualStyleBackColor = true;
            this.btnSalva.Click += new System.EventHandler(this.btnSalva_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Location = new System.Drawing.Point(187, 193);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(128, 23);
            this.btnAnnulla.TabIndex = 6;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.lblMinuti);
            this.groupBox.Controls.Add(this.udMinuti);
            this.groupBox.Controls.Add(this.btnRipristina);
            this.groupBox.Controls.Add(this.lblFrequenza);
            this.groupBox.Controls.Add(this.checkBoxDisabilita);
            this.groupBox.Location = new System.Drawing.Point(12, 24);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(320, 138);
            this.groupBox.TabIndex = 29;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Parametri di aggiornamento automatico Quadri Orario";
            // 
            // lblMinuti
            // 
            this.lblMinuti.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinuti.Location = new System.Drawing.Point(253, 63);
            this.lblMinuti.Name = "lblMinuti";
            this.lblMinuti.Size = new System.Drawing.Size(42, 18);
            this.lblMinuti.TabIndex = 20;
            this.lblMinuti.Text = "minuti";
            // 
            // udMinuti
            // 
            this.udMinuti.Location = new System.Drawing.Point(211, 61);
            this.udMinuti.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.udMinuti.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udMinuti.Name = "udMinuti";
            this.udMinuti.Size = new System.Drawing.Size(36, 20);
            this.udMinuti.TabIndex = 19;
            this.udMinuti.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnRipristina
            // 
            this.btnRipristina.Location = new System.Drawing.Point(34, 98);
            this.btnRipristina.Name = "btnRipristina";
            this.btnRipristina.Size = new System.Drawing.Size(245, 23);
            this.btnRipristina.TabIndex = 4;
            this.btnRipristina.Text = "Ripristina Impostazioni Iniziali";
            this.btnRipristina.UseVisualStyleBackColor = true;
            this.btnRipristina.Click += new System.EventHandler(this.btnRipristina_Click);
            // 
            // lblFrequenza
            // 
            this.lblFrequenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequenza.Location = new System.Drawing.Point(15, 63);
            this.lblFrequenza.Name = "lblFrequenza";
            this.lblFrequenza.Size = new System.Drawing.Size(203, 18);
            this.lblFrequenza.TabIndex = 13;
            this.lblFrequenza.Text = "Imposta frequenza aggiornamento  ogni:";
            // 
            // checkBoxDisabilita
            // 
            this.checkBoxDisabilita.AutoSize = true;
            this.checkBoxDisabilita.Location = new System.Drawing.Point(18, 28);
            this.checkBoxDisabilita.Name = "checkBoxDisabilita";
            this.checkBoxDisabilita.Size = new System.Drawing.Size(188, 17);
            this.checkBoxDisabilita.TabIndex = 1;
            this.checkBoxDisabilita.Text = "Disabilita aggiornamenti automatici";
            this.checkBoxDisabilita.UseVisualStyleBackColor = true;
            this.checkBoxDisabilita.CheckedChanged += new System.EventHandler(this.checkBoxDisabilita_CheckedChanged);
            // 
            // Opzioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 263);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnSalva);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Opzioni";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Opzioni Aggiornamenti Automatici ";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udMinuti)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSalva;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.CheckBox checkBoxDisabilita;
        private System.Windows.Forms.Label lblFrequenza;
        private System.Windows.Forms.Button btnRipristina;
        private System.Windows.Forms.NumericUpDown udMinuti;
        private System.Windows.Forms.Label lblMinuti;
    }
}
