namespace Velberel.TrainTable.CD.UI
{
    partial class ucRicerca
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Libera le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucRicerca));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlLowerBar = new System.Windows.Forms.Panel();
            this.btnExtra = new System.Windows.Forms.Button();
            this.btnIndietro = new System.Windows.Forms.Button();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnAvanti = new System.Windows.Forms.Button();
            this.pnlRicerca = new System.Windows.Forms.Panel();
            this.gbRicercaPerStazione = new RoundedGroupBox();
            this.pbHelpSearchByStation = new System.Windows.Forms.PictureBox();
            this.pbInviaRicStazione = new System.Windows.Forms.PictureBox();
            this.pnlTextboxStazione = new System.Windows.Forms.Panel();
            this.txtStazione2 = new System.Windows.Forms.TextBox();
            this.txtStazione1 = new System.Windows.Forms.TextBox();
            this.pnlLabelStazion = new System.Windows.Forms.Panel();
            this.lblStazioneUlteriore = new System.Windows.Forms.Label();
            this.lblStazione = new System.Windows.Forms.Label();
            this.gbRicercaNumQuadro = new RoundedGroupBox();
            this.pbHelpSearchByTableNumber = new System.Windows.Forms.PictureBox();
            this.pbInviaRicNumquadro = new System.Windows.Forms.PictureBox();
            this.pnlTextboxNumquadro = new System.Windows.Forms.Panel();
            this.txtNumquadro = new System.Windows.Forms.TextBox();
            this.pnlLabelNumquadro = new System.Windows.Forms.Panel();
            this.lblNumQuadro = new System.Windows.Forms.Label();
            this.gbConsultazione = new RoundedGroupBox();
            this.lblConsultazione = new System.Windows.Forms.Label();
            this.pbInviaRicConsultazione = new System.Windows.Forms.PictureBox();
            this.gbTuttiQuadri = new RoundedGroupBox();
            this.pbHelpShowAll = new System.Windows.Forms.PictureBox();
            this.lblTuttiQuadri = new System.Windows.Forms.Label();
            this.pbInviaTuttiQuadri = new System.Windows.Forms.PictureBox();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDateValidita = new System.Windows.Forms.Label();
            this.llNuovaRicerca = new System.Windows.Forms.LinkLabel();
            this.llModificaDati = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.lblNumRisultati = new System.Windows.Forms.Label();
            this.lblTrovati = new System.Windows.Forms.Label();
            this.lblStazioneCercata = new System.Windows.Forms.Label();
            this.lblRicerca = new System.Windows.Forms.Label();
            this.lblRisultato = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbArrowUp = new System.Windows.Forms.PictureBox();
            this.llInizioPagina = new System.Windows.Forms.LinkLabel();
            this.dgQuadriTrovati = new System.Windows.Forms.DataGridView();
            this.TableNumberAndDirection = new System.Windows.Forms.DataGridViewLinkColumn();
            this.pnlRisultati = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlLowerBar.SuspendLayout();
            this.pnlRicerca.SuspendLayout();
            this.gbRicercaPerStazione.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpSearchByStation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicStazione)).BeginInit();
            this.pnlTextboxStazione.SuspendLayout();
            this.pnlLabelStazion.SuspendLayout();
            this.gbRicercaNumQuadro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpSearchByTableNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicNumquadro)).BeginInit();
            this.pnlTextboxNumquadro.SuspendLayout();
            this.pnlLabelNumquadro.SuspendLayout();
            this.gbConsultazione.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicConsultazione)).BeginInit();
            this.gbTuttiQuadri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpShowAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaTuttiQuadri)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbArrowUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuadriTrovati)).BeginInit();
            this.pnlRisultati.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLowerBar
            // 
            this.pnlLowerBar.BackColor = System.Drawing.Color.FromArgb(0, 113, 108);
            this.pnlLowerBar.Controls.Add(this.btnExtra);
            this.pnlLowerBar.Controls.Add(this.btnIndietro);
            this.pnlLowerBar.Controls.Add(this.btnStampa);
            this.pnlLowerBar.Controls.Add(this.btnAvanti);
            this.pnlLowerBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLowerBar.Location = new System.Drawing.Point(0, 767);
            this.pnlLowerBar.Name = "pnlLowerBar";
            this.pnlLowerBar.Size = new System.Drawing.Size(826, 33);
            this.pnlLowerBar.TabIndex = 5;
            // 
            // btnExtra
            // 
            this.btnExtra.BackColor = System.Drawing.Color.FromArgb(0, 113, 108);
            this.btnExtra.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExtra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExtra.ForeColor = System.Drawing.Color.White;
            this.btnExtra.Image = ((System.Drawing.Image)(resources.GetObject("btnExtra.Image")));
            this.btnExtra.Location = new System.Drawing.Point(213, 0);
            this.btnExtra.Name = "btnExtra";
            this.btnExtra.Size = new System.Drawing.Size(72, 32);
            this.btnExtra.TabIndex = 8;
            this.btnExtra.UseVisualStyleBackColor = false;
            this.btnExtra.Click += new System.EventHandler(this.btnExtra_Click);
            this.btnExtra.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnExtra.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btnIndietro
            // 
            this.btnIndietro.BackColor = System.Drawing.Color.FromArgb(0, 113, 108);
            this.btnIndietro.Enabled = false;
            this.btnIndietro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndietro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIndietro.ForeColor = System.Drawing.Color.White;
            this.btnIndietro.Location = new System.Drawing.Point(0, 0);
            this.btnIndietro.Name = "btnIndietro";
            this.btnIndietro.Size = new System.Drawing.Size(72, 32);
            this.btnIndietro.TabIndex = 7;
            this.btnIndietro.Text = "Indietro";
            this.btnIndietro.UseVisualStyleBackColor = false;
            this.btnIndietro.Click += new System.EventHandler(this.btnIndietro_Click);
            this.btnIndietro.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnIndietro.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btnStampa
            // 
            this.btnStampa.BackColor = System.Drawing.Color.FromArgb(0, 113, 108);
            this.btnStampa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampa.ForeColor = System.Drawing.Color.White;
            this.btnStampa.Location = new System.Drawing.Point(142, 0);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(72, 32);
            this.btnStampa.TabIndex = 6;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = false;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            this.btnStampa.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnStampa.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btnAvanti
            // 
            this.btnAvanti.BackColor = System.Drawing.Color.FromArgb(0, 113, 108);
            this.btnAvanti.Enabled = false;
            this.btnAvanti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAvanti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAvanti.ForeColor = System.Drawing.Color.White;
            this.btnAvanti.Location = new System.Drawing.Point(71, 0);
            this.btnAvanti.Name = "btnAvanti";
            this.btnAvanti.Size = new System.Drawing.Size(72, 32);
            this.btnAvanti.TabIndex = 1;
            this.btnAvanti.Text = "Avanti";
            this.btnAvanti.UseVisualStyleBackColor = false;
            this.btnAvanti.Click += new System.EventHandler(this.btnAvanti_Click);
            this.btnAvanti.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnAvanti.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // pnlRicerca
            // 
            this.pnlRicerca.AutoScroll = true;
            this.pnlRicerca.Controls.Add(this.gbRicercaPerStazione);
            this.pnlRicerca.Controls.Add(this.gbRicercaNumQuadro);
            this.pnlRicerca.Controls.Add(this.gbConsultazione);
            this.pnlRicerca.Controls.Add(this.gbTuttiQuadri);
            this.pnlRicerca.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRicerca.Location = new System.Drawing.Point(0, 92);
            this.pnlRicerca.Name = "pnlRicerca";
            this.pnlRicerca.Size = new System.Drawing.Size(826, 675);
            this.pnlRicerca.TabIndex = 8;
            // 
            // gbRicercaPerStazione
            // 
            this.gbRicercaPerStazione.BackgroundColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.gbRicercaPerStazione.BackgroundColorGradient = System.Drawing.Color.White;
            this.gbRicercaPerStazione.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.gbRicercaPerStazione.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbRicercaPerStazione.BorderWidth = 5F;
            this.gbRicercaPerStazione.Caption = "Ricerca per stazione";
            this.gbRicercaPerStazione.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Center;
            this.gbRicercaPerStazione.CaptionBackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.gbRicercaPerStazione.CaptionHeight = 50;
            this.gbRicercaPerStazione.CaptionVisible = true;
            this.gbRicercaPerStazione.Controls.Add(this.pbHelpSearchByStation);
            this.gbRicercaPerStazione.Controls.Add(this.pbInviaRicStazione);
            this.gbRicercaPerStazione.Controls.Add(this.pnlTextboxStazione);
            this.gbRicercaPerStazione.Controls.Add(this.pnlLabelStazion);
            this.gbRicercaPerStazione.CornerRadius = 7;
            this.gbRicercaPerStazione.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.gbRicercaPerStazione.DropShadowThickness = 3;
            this.gbRicercaPerStazione.DropShadowVisible = false;
            this.gbRicercaPerStazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbRicercaPerStazione.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbRicercaPerStazione.Location = new System.Drawing.Point(6, 17);
            this.gbRicercaPerStazione.Name = "gbRicercaPerStazione";
            this.gbRicercaPerStazione.Size = new System.Drawing.Size(579, 191);
            this.gbRicercaPerStazione.TabIndex = 9;
            // 
            // pbHelpSearchByStation
            // 
            this.pbHelpSearchByStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHelpSearchByStation.BackColor = System.Drawing.Color.Transparent;
            this.pbHelpSearchByStation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelpSearchByStation.Image = global::Velberel.TrainTable.CD.Properties.Resources.helpButton;
            this.pbHelpSearchByStation.Location = new System.Drawing.Point(500, 52);
            this.pbHelpSearchByStation.Name = "pbHelpSearchByStation";
            this.pbHelpSearchByStation.Size = new System.Drawing.Size(12, 12);
            this.pbHelpSearchByStation.TabIndex = 4;
            this.pbHelpSearchByStation.TabStop = false;
            this.pbHelpSearchByStation.Click += new System.EventHandler(this.pbHelpSearchByStation_Click);
            // 
            // pbInviaRicStazione
            // 
            this.pbInviaRicStazione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInviaRicStazione.BackColor = System.Drawing.Color.Transparent;
            this.pbInviaRicStazione.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInviaRicStazione.Image = ((System.Drawing.Image)(resources.GetObject("pbInviaRicStazione.Image")));
            this.pbInviaRicStazione.Location = new System.Drawing.Point(502, 157);
            this.pbInviaRicStazione.Name = "pbInviaRicStazione";
            this.pbInviaRicStazione.Size = new System.Drawing.Size(65, 23);
            this.pbInviaRicStazione.TabIndex = 3;
            this.pbInviaRicStazione.TabStop = false;
            this.pbInviaRicStazione.Click += new System.EventHandler(this.pbInviaRicStazione_Click);
            // 
            // pnlTextboxStazione
            // 
            this.pnlTextboxStazione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTextboxStazione.BackColor = System.Drawing.Color.White;
            this.pnlTextboxStazione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTextboxStazione.Controls.Add(this.txtStazione2);
            this.pnlTextboxStazione.Controls.Add(this.txtStazione1);
            this.pnlTextboxStazione.Location = new System.Drawing.Point(250, 65);
            this.pnlTextboxStazione.Name = "pnlTextboxStazione";
            this.pnlTextboxStazione.Size = new System.Drawing.Size(262, 71);
            this.pnlTextboxStazione.TabIndex = 1;
            // 
            // txtStazione2
            // 
            this.txtStazione2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStazione2.HideSelection = false;
            this.txtStazione2.Location = new System.Drawing.Point(6, 38);
            this.txtStazione2.Name = "txtStazione2";
            this.txtStazione2.Size = new System.Drawing.Size(245, 22);
            this.txtStazione2.TabIndex = 1;
            this.txtStazione2.TextChanged += new System.EventHandler(this.txtStazione_TextChanged);
            this.txtStazione2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucRicerca_KeyDown);
            // 
            // txtStazione1
            // 
            this.txtStazione1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStazione1.HideSelection = false;
            this.txtStazione1.Location = new System.Drawing.Point(6, 8);
            this.txtStazione1.Name = "txtStazione1";
            this.txtStazione1.Size = new System.Drawing.Size(245, 22);
            this.txtStazione1.TabIndex = 0;
            this.txtStazione1.TextChanged += new System.EventHandler(this.txtStazione_TextChanged);
            this.txtStazione1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucRicerca_KeyDown);
            // 
            // pnlLabelStazion
            // 
            this.pnlLabelStazion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLabelStazion.BackColor = System.Drawing.Color.White;
            this.pnlLabelStazion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLabelStazion.Controls.Add(this.lblStazioneUlteriore);
            this.pnlLabelStazion.Controls.Add(this.lblStazione);
            this.pnlLabelStazion.Location = new System.Drawing.Point(70, 65);
            this.pnlLabelStazion.Name = "pnlLabelStazion";
            this.pnlLabelStazion.Size = new System.Drawing.Size(180, 71);
            this.pnlLabelStazion.TabIndex = 0;
            // 
            // lblStazioneUlteriore
            // 
            this.lblStazioneUlteriore.AutoSize = true;
            this.lblStazioneUlteriore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStazioneUlteriore.ForeColor = System.Drawing.Color.Black;
            this.lblStazioneUlteriore.Location = new System.Drawing.Point(8, 41);
            this.lblStazioneUlteriore.Name = "lblStazioneUlteriore";
            this.lblStazioneUlteriore.Size = new System.Drawing.Size(133, 16);
            this.lblStazioneUlteriore.TabIndex = 1;
            this.lblStazioneUlteriore.Text = "Stazione ulteriore:";
            // 
            // lblStazione
            // 
            this.lblStazione.AutoSize = true;
            this.lblStazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStazione.ForeColor = System.Drawing.Color.Black;
            this.lblStazione.Location = new System.Drawing.Point(7, 9);
            this.lblStazione.Name = "lblStazione";
            this.lblStazione.Size = new System.Drawing.Size(72, 16);
            this.lblStazione.TabIndex = 0;
            this.lblStazione.Text = "Stazione:";
            // 
            // gbRicercaNumQuadro
            // 
            this.gbRicercaNumQuadro.BackgroundColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.gbRicercaNumQuadro.BackgroundColorGradient = System.Drawing.Color.White;
            this.gbRicercaNumQuadro.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.gbRicercaNumQuadro.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbRicercaNumQuadro.BorderWidth = 5F;
            this.gbRicercaNumQuadro.Caption = "Ricerca per numero quadro";
            this.gbRicercaNumQuadro.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Center;
            this.gbRicercaNumQuadro.CaptionBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.gbRicercaNumQuadro.CaptionHeight = 50;
            this.gbRicercaNumQuadro.CaptionVisible = true;
            this.gbRicercaNumQuadro.Controls.Add(this.pbHelpSearchByTableNumber);
            this.gbRicercaNumQuadro.Controls.Add(this.pbInviaRicNumquadro);
            this.gbRicercaNumQuadro.Controls.Add(this.pnlTextboxNumquadro);
            this.gbRicercaNumQuadro.Controls.Add(this.pnlLabelNumquadro);
            this.gbRicercaNumQuadro.CornerRadius = 7;
            this.gbRicercaNumQuadro.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.gbRicercaNumQuadro.DropShadowThickness = 3;
            this.gbRicercaNumQuadro.DropShadowVisible = false;
            this.gbRicercaNumQuadro.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbRicercaNumQuadro.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbRicercaNumQuadro.Location = new System.Drawing.Point(6, 238);
            this.gbRicercaNumQuadro.Name = "gbRicercaNumQuadro";
            this.gbRicercaNumQuadro.Size = new System.Drawing.Size(579, 156);
            this.gbRicercaNumQuadro.TabIndex = 10;
            // 
            // pbHelpSearchByTableNumber
            // 
            this.pbHelpSearchByTableNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHelpSearchByTableNumber.BackColor = System.Drawing.Color.Transparent;
            this.pbHelpSearchByTableNumber.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelpSearchByTableNumber.Image = global::Velberel.TrainTable.CD.Properties.Resources.helpButton;
            this.pbHelpSearchByTableNumber.Location = new System.Drawing.Point(500, 51);
            this.pbHelpSearchByTableNumber.Name = "pbHelpSearchByTableNumber";
            this.pbHelpSearchByTableNumber.Size = new System.Drawing.Size(12, 12);
            this.pbHelpSearchByTableNumber.TabIndex = 5;
            this.pbHelpSearchByTableNumber.TabStop = false;
            this.pbHelpSearchByTableNumber.Click += new System.EventHandler(this.pbHelpSearchByTableNumber_Click);
            // 
            // pbInviaRicNumquadro
            // 
            this.pbInviaRicNumquadro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInviaRicNumquadro.BackColor = System.Drawing.Color.Transparent;
            this.pbInviaRicNumquadro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInviaRicNumquadro.Image = ((System.Drawing.Image)(resources.GetObject("pbInviaRicNumquadro.Image")));
            this.pbInviaRicNumquadro.Location = new System.Drawing.Point(502, 121);
            this.pbInviaRicNumquadro.Name = "pbInviaRicNumquadro";
            this.pbInviaRicNumquadro.Size = new System.Drawing.Size(65, 23);
            this.pbInviaRicNumquadro.TabIndex = 3;
            this.pbInviaRicNumquadro.TabStop = false;
            this.pbInviaRicNumquadro.Click += new System.EventHandler(this.pbInviaRicNumquadro_Click);
            // 
            // pnlTextboxNumquadro
            // 
            this.pnlTextboxNumquadro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTextboxNumquadro.BackColor = System.Drawing.Color.White;
            this.pnlTextboxNumquadro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTextboxNumquadro.Controls.Add(this.txtNumquadro);
            this.pnlTextboxNumquadro.Location = new System.Drawing.Point(250, 64);
            this.pnlTextboxNumquadro.Name = "pnlTextboxNumquadro";
            this.pnlTextboxNumquadro.Size = new System.Drawing.Size(262, 37);
            this.pnlTextboxNumquadro.TabIndex = 1;
            // 
            // txtNumquadro
            // 
            this.txtNumquadro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNumquadro.HideSelection = false;
            this.txtNumquadro.Location = new System.Drawing.Point(6, 6);
            this.txtNumquadro.Name = "txtNumquadro";
            this.txtNumquadro.Size = new System.Drawing.Size(245, 22);
            this.txtNumquadro.TabIndex = 2;
            this.txtNumquadro.TextChanged += new System.EventHandler(this.txtNumquadro_TextChanged);
            this.txtNumquadro.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucRicerca_KeyDown);
            // 
            // pnlLabelNumquadro
            // 
            this.pnlLabelNumquadro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLabelNumquadro.BackColor = System.Drawing.Color.White;
            this.pnlLabelNumquadro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLabelNumquadro.Controls.Add(this.lblNumQuadro);
            this.pnlLabelNumquadro.Location = new System.Drawing.Point(70, 64);
            this.pnlLabelNumquadro.Name = "pnlLabelNumquadro";
            this.pnlLabelNumquadro.Size = new System.Drawing.Size(180, 37);
            this.pnlLabelNumquadro.TabIndex = 0;
            // 
            // lblNumQuadro
            // 
            this.lblNumQuadro.AutoSize = true;
            this.lblNumQuadro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumQuadro.ForeColor = System.Drawing.Color.Black;
            this.lblNumQuadro.Location = new System.Drawing.Point(8, 8);
            this.lblNumQuadro.Name = "lblNumQuadro";
            this.lblNumQuadro.Size = new System.Drawing.Size(119, 16);
            this.lblNumQuadro.TabIndex = 0;
            this.lblNumQuadro.Text = "Numero quadro:";
            // 
            // gbConsultazione
            // 
            this.gbConsultazione.BackgroundColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.gbConsultazione.BackgroundColorGradient = System.Drawing.Color.FromArgb(230, 230, 230);
            this.gbConsultazione.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.gbConsultazione.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbConsultazione.BorderWidth = 5F;
            this.gbConsultazione.Caption = "";
            this.gbConsultazione.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Center;
            this.gbConsultazione.CaptionBackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.gbConsultazione.CaptionHeight = 50;
            this.gbConsultazione.CaptionVisible = false;
            this.gbConsultazione.Controls.Add(this.lblConsultazione);
            this.gbConsultazione.Controls.Add(this.pbInviaRicConsultazione);
            this.gbConsultazione.CornerRadius = 7;
            this.gbConsultazione.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.gbConsultazione.DropShadowThickness = 3;
            this.gbConsultazione.DropShadowVisible = false;
            this.gbConsultazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbConsultazione.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbConsultazione.Location = new System.Drawing.Point(6, 425);
            this.gbConsultazione.Name = "gbConsultazione";
            this.gbConsultazione.Size = new System.Drawing.Size(579, 61);
            this.gbConsultazione.TabIndex = 11;
            // 
            // lblConsultazione
            // 
            this.lblConsultazione.AutoSize = true;
            this.lblConsultazione.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.lblConsultazione.Location = new System.Drawing.Point(21, 22);
            this.lblConsultazione.Name = "lblConsultazione";
            this.lblConsultazione.Size = new System.Drawing.Size(399, 18);
            this.lblConsultazione.TabIndex = 4;
            this.lblConsultazione.Text = "Supporto alla consultazione e altre informazioni utili";
            // 
            // pbInviaRicConsultazione
            // 
            this.pbInviaRicConsultazione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInviaRicConsultazione.BackColor = System.Drawing.Color.Transparent;
            this.pbInviaRicConsultazione.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInviaRicConsultazione.Image = ((System.Drawing.Image)(resources.GetObject("pbInviaRicConsultazione.Image")));
            this.pbInviaRicConsultazione.Location = new System.Drawing.Point(500, 26);
            this.pbInviaRicConsultazione.Name = "pbInviaRicConsultazione";
            this.pbInviaRicConsultazione.Size = new System.Drawing.Size(65, 23);
            this.pbInviaRicConsultazione.TabIndex = 3;
            this.pbInviaRicConsultazione.TabStop = false;
            this.pbInviaRicConsultazione.Click += new System.EventHandler(this.pbInviaRicConsultazione_Click);
            // 
            // gbTuttiQuadri
            // 
            this.gbTuttiQuadri.BackgroundColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.gbTuttiQuadri.BackgroundColorGradient = System.Drawing.Color.FromArgb(230, 230, 230);
            this.gbTuttiQuadri.BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical;
            this.gbTuttiQuadri.BorderColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbTuttiQuadri.BorderWidth = 5F;
            this.gbTuttiQuadri.Caption = "";
            this.gbTuttiQuadri.CaptionAlignment = RoundedGroupBox.CaptionAlignmentEnum.Center;
            this.gbTuttiQuadri.CaptionBackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.gbTuttiQuadri.CaptionHeight = 50;
            this.gbTuttiQuadri.CaptionVisible = false;
            this.gbTuttiQuadri.Controls.Add(this.pbHelpShowAll);
            this.gbTuttiQuadri.Controls.Add(this.lblTuttiQuadri);
            this.gbTuttiQuadri.Controls.Add(this.pbInviaTuttiQuadri);
            this.gbTuttiQuadri.CornerRadius = 7;
            this.gbTuttiQuadri.Corners = RoundedGroupBox.GroupBoxCorners.All;
            this.gbTuttiQuadri.DropShadowThickness = 3;
            this.gbTuttiQuadri.DropShadowVisible = false;
            this.gbTuttiQuadri.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbTuttiQuadri.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.gbTuttiQuadri.Location = new System.Drawing.Point(6, 518);
            this.gbTuttiQuadri.Name = "gbTuttiQuadri";
            this.gbTuttiQuadri.Size = new System.Drawing.Size(579, 61);
            this.gbTuttiQuadri.TabIndex = 12;
            // 
            // pbHelpShowAll
            // 
            this.pbHelpShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHelpShowAll.BackColor = System.Drawing.Color.Transparent;
            this.pbHelpShowAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelpShowAll.Image = global::Velberel.TrainTable.CD.Properties.Resources.helpButton;
            this.pbHelpShowAll.Location = new System.Drawing.Point(250, 22);
            this.pbHelpShowAll.Name = "pbHelpShowAll";
            this.pbHelpShowAll.Size = new System.Drawing.Size(12, 12);
            this.pbHelpShowAll.TabIndex = 6;
            this.pbHelpShowAll.TabStop = false;
            this.pbHelpShowAll.Click += new System.EventHandler(this.pbHelpShowAll_Click);
            // 
            // lblTuttiQuadri
            // 
            this.lblTuttiQuadri.AutoSize = true;
            this.lblTuttiQuadri.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.lblTuttiQuadri.Location = new System.Drawing.Point(21, 22);
            this.lblTuttiQuadri.Name = "lblTuttiQuadri";
            this.lblTuttiQuadri.Size = new System.Drawing.Size(227, 18);
            this.lblTuttiQuadri.TabIndex = 4;
            this.lblTuttiQuadri.Text = "Visualizza tutti i quadri orario";
            // 
            // pbInviaTuttiQuadri
            // 
            this.pbInviaTuttiQuadri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbInviaTuttiQuadri.BackColor = System.Drawing.Color.Transparent;
            this.pbInviaTuttiQuadri.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInviaTuttiQuadri.Image = ((System.Drawing.Image)(resources.GetObject("pbInviaTuttiQuadri.Image")));
            this.pbInviaTuttiQuadri.Location = new System.Drawing.Point(500, 26);
            this.pbInviaTuttiQuadri.Name = "pbInviaTuttiQuadri";
            this.pbInviaTuttiQuadri.Size = new System.Drawing.Size(65, 23);
            this.pbInviaTuttiQuadri.TabIndex = 3;
            this.pbInviaTuttiQuadri.TabStop = false;
            this.pbInviaTuttiQuadri.Click += new System.EventHandler(this.pbInviaTuttiQuadri_Click);
            // 
            // pbLogo
            // 
            this.pbLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbLogo.ErrorImage = global::Velberel.TrainTable.CD.Properties.Resources.headlogo;
            this.pbLogo.Image = global::Velberel.TrainTable.CD.Properties.Resources.headlogo;
            this.pbLogo.Location = new System.Drawing.Point(0, 0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(826, 92);
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Column2";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Column3";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dgQuadriTrovati, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(826, 675);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.lblDateValidita);
            this.panel2.Controls.Add(this.llNuovaRicerca);
            this.panel2.Controls.Add(this.llModificaDati);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.lblNumRisultati);
            this.panel2.Controls.Add(this.lblTrovati);
            this.panel2.Controls.Add(this.lblStazioneCercata);
            this.panel2.Controls.Add(this.lblRicerca);
            this.panel2.Controls.Add(this.lblRisultato);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(820, 150);
            this.panel2.TabIndex = 13;
            // 
            // lblDateValidita
            // 
            this.lblDateValidita.AutoSize = true;
            this.lblDateValidita.BackColor = System.Drawing.Color.Transparent;
            this.lblDateValidita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateValidita.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.lblDateValidita.Location = new System.Drawing.Point(7, 124);
            this.lblDateValidita.Name = "lblDateValidita";
            this.lblDateValidita.Size = new System.Drawing.Size(386, 16);
            this.lblDateValidita.TabIndex = 17;
            this.lblDateValidita.Text = "Risultato della ricerca  per il periodo di validità orario: ";
            this.lblDateValidita.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // llNuovaRicerca
            // 
            this.llNuovaRicerca.ActiveLinkColor = System.Drawing.Color.Black;
            this.llNuovaRicerca.AutoSize = true;
            this.llNuovaRicerca.BackColor = System.Drawing.Color.Transparent;
            this.llNuovaRicerca.DisabledLinkColor = System.Drawing.Color.Black;
            this.llNuovaRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llNuovaRicerca.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llNuovaRicerca.LinkColor = System.Drawing.Color.Black;
            this.llNuovaRicerca.Location = new System.Drawing.Point(574, 97);
            this.llNuovaRicerca.Name = "llNuovaRicerca";
            this.llNuovaRicerca.Size = new System.Drawing.Size(105, 16);
            this.llNuovaRicerca.TabIndex = 16;
            this.llNuovaRicerca.TabStop = true;
            this.llNuovaRicerca.Text = "Nuova ricerca";
            this.llNuovaRicerca.VisitedLinkColor = System.Drawing.Color.Black;
            this.llNuovaRicerca.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_LinkClicked);
            this.llNuovaRicerca.MouseEnter += new System.EventHandler(this.ll_MouseEnter);
            this.llNuovaRicerca.MouseLeave += new System.EventHandler(this.ll_MouseLeave);
            // 
            // llModificaDati
            // 
            this.llModificaDati.ActiveLinkColor = System.Drawing.Color.Black;
            this.llModificaDati.AutoSize = true;
            this.llModificaDati.BackColor = System.Drawing.Color.Transparent;
            this.llModificaDati.DisabledLinkColor = System.Drawing.Color.Black;
            this.llModificaDati.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llModificaDati.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llModificaDati.LinkColor = System.Drawing.Color.Black;
            this.llModificaDati.Location = new System.Drawing.Point(574, 76);
            this.llModificaDati.Name = "llModificaDati";
            this.llModificaDati.Size = new System.Drawing.Size(119, 16);
            this.llModificaDati.TabIndex = 15;
            this.llModificaDati.TabStop = true;
            this.llModificaDati.Text = "Modificare i dati";
            this.llModificaDati.VisitedLinkColor = System.Drawing.Color.Black;
            this.llModificaDati.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_LinkClicked);
            this.llModificaDati.MouseEnter += new System.EventHandler(this.ll_MouseEnter);
            this.llModificaDati.MouseLeave += new System.EventHandler(this.ll_MouseLeave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(98, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 18);
            this.label3.TabIndex = 14;
            this.label3.Text = "quadri:";
            // 
            // lblNumRisultati
            // 
            this.lblNumRisultati.AutoSize = true;
            this.lblNumRisultati.BackColor = System.Drawing.Color.Transparent;
            this.lblNumRisultati.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumRisultati.ForeColor = System.Drawing.Color.Black;
            this.lblNumRisultati.Location = new System.Drawing.Point(57, 74);
            this.lblNumRisultati.Name = "lblNumRisultati";
            this.lblNumRisultati.Size = new System.Drawing.Size(17, 18);
            this.lblNumRisultati.TabIndex = 13;
            this.lblNumRisultati.Text = "n";
            this.lblNumRisultati.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTrovati
            // 
            this.lblTrovati.AutoSize = true;
            this.lblTrovati.BackColor = System.Drawing.Color.Transparent;
            this.lblTrovati.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrovati.ForeColor = System.Drawing.Color.Black;
            this.lblTrovati.Location = new System.Drawing.Point(6, 74);
            this.lblTrovati.Name = "lblTrovati";
            this.lblTrovati.Size = new System.Drawing.Size(53, 18);
            this.lblTrovati.TabIndex = 12;
            this.lblTrovati.Text = "Trovati";
            this.lblTrovati.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblStazioneCercata
            // 
            this.lblStazioneCercata.AutoSize = true;
            this.lblStazioneCercata.BackColor = System.Drawing.Color.Transparent;
            this.lblStazioneCercata.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStazioneCercata.ForeColor = System.Drawing.Color.Black;
            this.lblStazioneCercata.Location = new System.Drawing.Point(149, 54);
            this.lblStazioneCercata.Name = "lblStazioneCercata";
            this.lblStazioneCercata.Size = new System.Drawing.Size(68, 18);
            this.lblStazioneCercata.TabIndex = 11;
            this.lblStazioneCercata.Text = "Greccio";
            this.lblStazioneCercata.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRicerca
            // 
            this.lblRicerca.AutoSize = true;
            this.lblRicerca.BackColor = System.Drawing.Color.Transparent;
            this.lblRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRicerca.ForeColor = System.Drawing.Color.Black;
            this.lblRicerca.Location = new System.Drawing.Point(6, 54);
            this.lblRicerca.Name = "lblRicerca";
            this.lblRicerca.Size = new System.Drawing.Size(144, 18);
            this.lblRicerca.TabIndex = 10;
            this.lblRicerca.Text = "Ricerca per stazione";
            this.lblRicerca.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRisultato
            // 
            this.lblRisultato.AutoSize = true;
            this.lblRisultato.BackColor = System.Drawing.Color.Transparent;
            this.lblRisultato.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRisultato.ForeColor = System.Drawing.Color.FromArgb(179, 0, 2);
            this.lblRisultato.Location = new System.Drawing.Point(6, 14);
            this.lblRisultato.Name = "lblRisultato";
            this.lblRisultato.Size = new System.Drawing.Size(183, 20);
            this.lblRisultato.TabIndex = 9;
            this.lblRisultato.Text = "Risultato della ricerca";
            this.lblRisultato.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.pbArrowUp);
            this.panel1.Controls.Add(this.llInizioPagina);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 651);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(820, 21);
            this.panel1.TabIndex = 13;
            // 
            // pbArrowUp
            // 
            this.pbArrowUp.BackgroundImage = global::Velberel.TrainTable.CD.Properties.Resources.arrow_red_inverse_doubletop;
            this.pbArrowUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbArrowUp.Location = new System.Drawing.Point(734, 6);
            this.pbArrowUp.Name = "pbArrowUp";
            this.pbArrowUp.Size = new System.Drawing.Size(11, 11);
            this.pbArrowUp.TabIndex = 13;
            this.pbArrowUp.TabStop = false;
            this.pbArrowUp.Click += new System.EventHandler(this.pbArrowUp_Click);
            // 
            // llInizioPagina
            // 
            this.llInizioPagina.AutoSize = true;
            this.llInizioPagina.BackColor = System.Drawing.Color.Transparent;
            this.llInizioPagina.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llInizioPagina.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llInizioPagina.LinkColor = System.Drawing.Color.Black;
            this.llInizioPagina.Location = new System.Drawing.Point(639, 2);
            this.llInizioPagina.Name = "llInizioPagina";
            this.llInizioPagina.Size = new System.Drawing.Size(96, 16);
            this.llInizioPagina.TabIndex = 12;
            this.llInizioPagina.TabStop = true;
            this.llInizioPagina.Text = "inizio pagina";
            this.llInizioPagina.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.llInizioPagina.VisitedLinkColor = System.Drawing.Color.Black;
            this.llInizioPagina.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llInizioPagina_LinkClicked);
            this.llInizioPagina.MouseEnter += new System.EventHandler(this.ll_MouseEnter);
            this.llInizioPagina.MouseLeave += new System.EventHandler(this.ll_MouseLeave);
            // 
            // dgQuadriTrovati
            // 
            this.dgQuadriTrovati.AllowUserToAddRows = false;
            this.dgQuadriTrovati.AllowUserToDeleteRows = false;
            this.dgQuadriTrovati.AllowUserToResizeColumns = false;
            this.dgQuadriTrovati.AllowUserToResizeRows = false;
            this.dgQuadriTrovati.BackgroundColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.dgQuadriTrovati.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgQuadriTrovati.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgQuadriTrovati.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgQuadriTrovati.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TableNumberAndDirection});
            this.dgQuadriTrovati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgQuadriTrovati.Location = new System.Drawing.Point(3, 159);
            this.dgQuadriTrovati.Name = "dgQuadriTrovati";
            this.dgQuadriTrovati.ReadOnly = true;
            this.dgQuadriTrovati.RowHeadersVisible = false;
            this.dgQuadriTrovati.Size = new System.Drawing.Size(820, 486);
            this.dgQuadriTrovati.TabIndex = 14;
            this.dgQuadriTrovati.VirtualMode = true;
            this.dgQuadriTrovati.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuadriTrovati_CellContentClick);
            this.dgQuadriTrovati.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuadriTrovati_CellMouseEnter);
            this.dgQuadriTrovati.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuadriTrovati_CellMouseLeave);
            this.dgQuadriTrovati.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgQuadriTrovati_CellPainting);
            this.dgQuadriTrovati.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgQuadriTrovati_DataBindingComplete);
            // 
            // TableNumberAndDirection
            // 
            this.TableNumberAndDirection.DataPropertyName = "TableNumberAndDirection";
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            this.TableNumberAndDirection.DefaultCellStyle = dataGridViewCellStyle2;
            this.TableNumberAndDirection.HeaderText = "Column1";
            this.TableNumberAndDirection.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.TableNumberAndDirection.LinkColor = System.Drawing.Color.Black;
            this.TableNumberAndDirection.Name = "TableNumberAndDirection";
            this.TableNumberAndDirection.ReadOnly = true;
            this.TableNumberAndDirection.VisitedLinkColor = System.Drawing.Color.Black;
            // 
            // pnlRisultati
            // 
            this.pnlRisultati.Controls.Add(this.tableLayoutPanel1);
            this.pnlRisultati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRisultati.Location = new System.Drawing.Point(0, 92);
            this.pnlRisultati.Name = "pnlRisultati";
            this.pnlRisultati.Size = new System.Drawing.Size(826, 675);
            this.pnlRisultati.TabIndex = 6;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlRicerca);
            this.pnlMain.Controls.Add(this.pnlRisultati);
            this.pnlMain.Controls.Add(this.pnlLowerBar);
            this.pnlMain.Controls.Add(this.pbLogo);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(826, 800);
            this.pnlMain.TabIndex = 9;
            // 
            // ucRicerca
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlMain);
            this.Name = "ucRicerca";
            this.Size = new System.Drawing.Size(826, 800);
            this.Load += new System.EventHandler(this.ucRicerca_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucRicerca_KeyDown);
            this.pnlLowerBar.ResumeLayout(false);
            this.pnlRicerca.ResumeLayout(false);
            this.gbRicercaPerStazione.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpSearchByStation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicStazione)).EndInit();
            this.pnlTextboxStazione.ResumeLayout(false);
            this.pnlTextboxStazione.PerformLayout();
            this.pnlLabelStazion.ResumeLayout(false);
            this.pnlLabelStazion.PerformLayout();
            this.gbRicercaNumQuadro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpSearchByTableNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicNumquadro)).EndInit();
            this.pnlTextboxNumquadro.ResumeLayout(false);
            this.pnlTextboxNumquadro.PerformLayout();
            this.pnlLabelNumquadro.ResumeLayout(false);
            this.pnlLabelNumquadro.PerformLayout();
            this.gbConsultazione.ResumeLayout(false);
            this.gbConsultazione.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaRicConsultazione)).EndInit();
            this.gbTuttiQuadri.ResumeLayout(false);
            this.gbTuttiQuadri.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpShowAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInviaTuttiQuadri)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbArrowUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuadriTrovati)).EndInit();
            this.pnlRisultati.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel pnlLowerBar;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnAvanti;
        private System.Windows.Forms.Button btnIndietro;
        private System.Windows.Forms.Button btnExtra;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Panel pnlRicerca;
        private RoundedGroupBox gbRicercaPerStazione;
        private System.Windows.Forms.PictureBox pbInviaRicStazione;
        private System.Windows.Forms.Panel pnlTextboxStazione;
        private System.Windows.Forms.TextBox txtStazione2;
        private System.Windows.Forms.TextBox txtStazione1;
        private System.Windows.Forms.Panel pnlLabelStazion;
        private System.Windows.Forms.Label lblStazioneUlteriore;
        private System.Windows.Forms.Label lblStazione;
        private RoundedGroupBox gbRicercaNumQuadro;
        private System.Windows.Forms.PictureBox pbInviaRicNumquadro;
        private System.Windows.Forms.Panel pnlTextboxNumquadro;
        private System.Windows.Forms.TextBox txtNumquadro;
        private System.Windows.Forms.Panel pnlLabelNumquadro;
        private System.Windows.Forms.Label lblNumQuadro;
        private RoundedGroupBox gbConsultazione;
        private System.Windows.Forms.Label lblConsultazione;
        private System.Windows.Forms.PictureBox pbInviaRicConsultazione;
        private RoundedGroupBox gbTuttiQuadri;
        private System.Windows.Forms.Label lblTuttiQuadri;
        private System.Windows.Forms.PictureBox pbInviaTuttiQuadri;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pbArrowUp;
        private System.Windows.Forms.LinkLabel llInizioPagina;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblDateValidita;
        private System.Windows.Forms.LinkLabel llNuovaRicerca;
        private System.Windows.Forms.LinkLabel llModificaDati;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblNumRisultati;
        private System.Windows.Forms.Label lblTrovati;
        private System.Windows.Forms.Label lblStazioneCercata;
        private System.Windows.Forms.Label lblRicerca;
        private System.Windows.Forms.Label lblRisultato;
        private System.Windows.Forms.DataGridView dgQuadriTrovati;
        private System.Windows.Forms.DataGridViewLinkColumn TableNumberAndDirection;
        private System.Windows.Forms.Panel pnlRisultati;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.PictureBox pbHelpSearchByStation;
        private System.Windows.Forms.PictureBox pbHelpSearchByTableNumber;
        private System.Windows.Forms.PictureBox pbHelpShowAll;
    }
}
