namespace Velberel.UI.Editor
{
    partial class ModificaTesto
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModificaTesto));
            this.groupBox_ModificaTesto = new System.Windows.Forms.GroupBox();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.toolStripFont = new System.Windows.Forms.ToolStrip();
            this.cmbFontName = new System.Windows.Forms.ToolStripComboBox();
            this.cmbFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tbrFont = new System.Windows.Forms.ToolStripButton();
            this.tspColor = new System.Windows.Forms.ToolStripButton();
            this.tbrBold = new System.Windows.Forms.ToolStripButton();
            this.tbrItalic = new System.Windows.Forms.ToolStripButton();
            this.tbrUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbrLeft = new System.Windows.Forms.ToolStripButton();
            this.tbrCenter = new System.Windows.Forms.ToolStripButton();
            this.tbrRight = new System.Windows.Forms.ToolStripButton();
            this.tbrJustify = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LettereMinuscole = new System.Windows.Forms.ToolStripDropDownButton();
            this.nessunoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ElencoPuntato = new System.Windows.Forms.ToolStripMenuItem();
            this.ElencoNumeri = new System.Windows.Forms.ToolStripMenuItem();
            this.Semplice = new System.Windows.Forms.ToolStripMenuItem();
            this.NumeroPunto = new System.Windows.Forms.ToolStripMenuItem();
            this.ParentesiDX = new System.Windows.Forms.ToolStripMenuItem();
            this.ParentesiDoppia = new System.Windows.Forms.ToolStripMenuItem();
            this.ElencoMinuscole = new System.Windows.Forms.ToolStripMenuItem();
            this.LettSemplice = new System.Windows.Forms.ToolStripMenuItem();
            this.LettPuntata = new System.Windows.Forms.ToolStripMenuItem();
            this.LettParentesiDX = new System.Windows.Forms.ToolStripMenuItem();
            this.LettParentesiDoppia = new System.Windows.Forms.ToolStripMenuItem();
            this.ElencoMaiuscole = new System.Windows.Forms.ToolStripMenuItem();
            this.MAIUSCOLAsemplice = new System.Windows.Forms.ToolStripMenuItem();
            this.MAIUSCOLApuntata = new System.Windows.Forms.ToolStripMenuItem();
            this.MAIUSCOLAparentesiDX = new System.Windows.Forms.ToolStripMenuItem();
            this.MAIUSCOLAparentesiDoppia = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_RientroTestoElencoSX = new System.Windows.Forms.ToolStripButton();
            this.btn_RientroTestoElencoDX = new System.Windows.Forms.ToolStripButton();
            this.toolStripOptions = new System.Windows.Forms.ToolStrip();
            this.tbrOpen = new System.Windows.Forms.ToolStripButton();
            this.AnteprimaStampa = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.SelezionaTutto = new System.Windows.Forms.ToolStripButton();
            this.taglia = new System.Windows.Forms.ToolStripButton();
            this.Copia = new System.Windows.Forms.ToolStripButton();
            this.Incolla = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbrFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbrBackColor = new System.Windows.Forms.ToolStripButton();
            this.tbrInsertSymbol = new System.Windows.Forms.ToolStripButton();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.FontDialog1 = new System.Windows.Forms.FontDialog();
            this.PrintPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.rtbDoc = new Velberel.UI.Editor.RichTextBoxEx();
            this.groupBox_ModificaTesto.SuspendLayout();
            this.toolStripFont.SuspendLayout();
            this.toolStripOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ModificaTesto
            // 
            this.groupBox_ModificaTesto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_ModificaTesto.Controls.Add(this.rtbDoc);
            this.groupBox_ModificaTesto.Controls.Add(this.toolStripFont);
            this.groupBox_ModificaTesto.Controls.Add(this.toolStripOptions);
            this.groupBox_ModificaTesto.Location = new System.Drawing.Point(13, 3);
            this.groupBox_ModificaTesto.Name = "groupBox_ModificaTesto";
            this.groupBox_ModificaTesto.Size = new System.Drawing.Size(734, 555);
            this.groupBox_ModificaTesto.TabIndex = 0;
            this.groupBox_ModificaTesto.TabStop = false;
            this.groupBox_ModificaTesto.Text = "Modifica Testo";
            // 
            // toolStripFont
            // 
            this.toolStripFont.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFont.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbFontName,
            this.cmbFontSize,
            this.toolStripSeparator8,
            this.tbrFont,
            this.tspColor,
            this.tbrBold,
            this.tbrItalic,
            this.tbrUnderline,
            this.toolStripSeparator4,
            this.tbrLeft,
            this.tbrCenter,
            this.tbrRight,
            this.tbrJustify,
            this.ToolStripSeparator1,
            this.LettereMinuscole,
            this.btn_RientroTestoElencoSX,
            this.btn_RientroTestoElencoDX});
            this.toolStripFont.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripFont.Location = new System.Drawing.Point(3, 47);
            this.toolStripFont.Name = "toolStripFont";
            this.toolStripFont.Size = new System.Drawing.Size(728, 30);
            this.toolStripFont.TabIndex = 8;
            this.toolStripFont.Text = "toolStrip2";
            // 
            // cmbFontName
            // 
            this.cmbFontName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmbFontName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbFontName.AutoSize = false;
            this.cmbFontName.DropDownHeight = 300;
            this.cmbFontName.IntegralHeight = false;
            this.cmbFontName.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.cmbFontName.MaxDropDownItems = 12;
            this.cmbFontName.Name = "cmbFontName";
            this.cmbFontName.Size = new System.Drawing.Size(170, 23);
            this.cmbFontName.SelectedIndexChanged += new System.EventHandler(this.cmbFontName_SelectedIndexChanged);
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.AutoSize = false;
            this.cmbFontSize.DropDownHeight = 200;
            this.cmbFontSize.DropDownWidth = 50;
            this.cmbFontSize.IntegralHeight = false;
            this.cmbFontSize.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "30",
            "36",
            "48",
            "60",
            "72",
            "85",
            "100"});
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.Size = new System.Drawing.Size(50, 23);
            this.cmbFontSize.Text = "8";
            this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbFontSize_SelectedIndexChanged);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 30);
            // 
            // tbrFont
            // 
            this.tbrFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrFont.Image = ((System.Drawing.Image)(resources.GetObject("tbrFont.Image")));
            this.tbrFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrFont.Name = "tbrFont";
            this.tbrFont.Size = new System.Drawing.Size(23, 27);
            this.tbrFont.Text = "Formato Carattere";
            this.tbrFont.Click += new System.EventHandler(this.tbrFont_Click);
            // 
            // tspColor
            // 
            this.tspColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tspColor.Image = ((System.Drawing.Image)(resources.GetObject("tspColor.Image")));
            this.tspColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspColor.Name = "tspColor";
            this.tspColor.Size = new System.Drawing.Size(23, 27);
            this.tspColor.Text = "Colore Carattere";
            this.tspColor.Click += new System.EventHandler(this.tspColor_Click);
            // 
            // tbrBold
            // 
            this.tbrBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrBold.Image = ((System.Drawing.Image)(resources.GetObject("tbrBold.Image")));
            this.tbrBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrBold.Name = "tbrBold";
            this.tbrBold.Size = new System.Drawing.Size(23, 27);
            this.tbrBold.Text = "Grassetto";
            this.tbrBold.Click += new System.EventHandler(this.tbrBold_Click);
            // 
            // tbrItalic
            // 
            this.tbrItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrItalic.Image = ((System.Drawing.Image)(resources.GetObject("tbrItalic.Image")));
            this.tbrItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrItalic.Name = "tbrItalic";
            this.tbrItalic.Size = new System.Drawing.Size(23, 27);
            this.tbrItalic.Text = "Corsivo";
            this.tbrItalic.Click += new System.EventHandler(this.tbrItalic_Click);
            // 
            // tbrUnderline
            // 
            this.tbrUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrUnderline.Image = ((System.Drawing.Image)(resources.GetObject("tbrUnderline.Image")));
            this.tbrUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrUnderline.Name = "tbrUnderline";
            this.tbrUnderline.Size = new System.Drawing.Size(23, 27);
            this.tbrUnderline.Text = "Sottolineato";
            this.tbrUnderline.Click += new System.EventHandler(this.tbrUnderline_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tbrLeft
            // 
            this.tbrLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrLeft.Image = ((System.Drawing.Image)(resources.GetObject("tbrLeft.Image")));
            this.tbrLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrLeft.Name = "tbrLeft";
            this.tbrLeft.Size = new System.Drawing.Size(23, 27);
            this.tbrLeft.Text = "Allinea a Sinistra";
            this.tbrLeft.Click += new System.EventHandler(this.tbrLeft_Click);
            // 
            // tbrCenter
            // 
            this.tbrCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrCenter.Image = ((System.Drawing.Image)(resources.GetObject("tbrCenter.Image")));
            this.tbrCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrCenter.Name = "tbrCenter";
            this.tbrCenter.Size = new System.Drawing.Size(23, 27);
            this.tbrCenter.Text = "Centra";
            this.tbrCenter.Click += new System.EventHandler(this.tbrCenter_Click);
            // 
            // tbrRight
            // 
            this.tbrRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrRight.Image = ((System.Drawing.Image)(resources.GetObject("tbrRight.Image")));
            this.tbrRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrRight.Name = "tbrRight";
            this.tbrRight.Size = new System.Drawing.Size(23, 27);
            this.tbrRight.Text = "Allinea a Destra";
            this.tbrRight.Click += new System.EventHandler(this.tbrRight_Click);
            // 
            // tbrJustify
            // 
            this.tbrJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrJustify.Image = ((System.Drawing.Image)(resources.GetObject("tbrJustify.Image")));
            this.tbrJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrJustify.Name = "tbrJustify";
            this.tbrJustify.Size = new System.Drawing.Size(23, 27);
            this.tbrJustify.Text = "Giustifica";
            this.tbrJustify.Click += new System.EventHandler(this.tbrJustify_Click);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // LettereMinuscole
            // 
            this.LettereMinuscole.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LettereMinuscole.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nessunoToolStripMenuItem,
            this.ElencoPuntato,
            this.ElencoNumeri,
            this.ElencoMinuscole,
            this.ElencoMaiuscole});
            this.LettereMinuscole.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.LettereMinuscole.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LettereMinuscole.Name = "LettereMinuscole";
            this.LettereMinuscole.Size = new System.Drawing.Size(13, 27);
            this.LettereMinuscole.Text = "toolStripDropDownButton2";
            // 
            // nessunoToolStripMenuItem
            // 
            this.nessunoToolStripMenuItem.Name = "nessunoToolStripMenuItem";
            this.nessunoToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.nessunoToolStripMenuItem.Text = "Nessuno";
            this.nessunoToolStripMenuItem.Click += new System.EventHandler(this.nessunoToolStripMenuItem_Click);
            // 
            // ElencoPuntato
            // 
            this.ElencoPuntato.Name = "ElencoPuntato";
            this.ElencoPuntato.Size = new System.Drawing.Size(187, 22);
            this.ElencoPuntato.Text = "Puntato";
            this.ElencoPuntato.Click += new System.EventHandler(this.ElencoPuntato_Click);
            // 
            // ElencoNumeri
            // 
            this.ElencoNumeri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Semplice,
            this.NumeroPunto,
            this.ParentesiDX,
            this.ParentesiDoppia});
            this.ElencoNumeri.Name = "ElencoNumeri";
            this.ElencoNumeri.Size = new System.Drawing.Size(187, 22);
            this.ElencoNumeri.Text = "Numerato  1, 2, 3, ...";
            // 
            // Semplice
            // 
            this.Semplice.Name = "Semplice";
            this.Semplice.Size = new System.Drawing.Size(88, 22);
            this.Semplice.Text = "1";
            this.Semplice.Click += new System.EventHandler(this.Semplice_Click);
            // 
            // NumeroPunto
            // 
            this.NumeroPunto.Name = "NumeroPunto";
            this.NumeroPunto.Size = new System.Drawing.Size(88, 22);
            this.NumeroPunto.Text = "1.";
            this.NumeroPunto.Click += new System.EventHandler(this.NumeroPunto_Click);
            // 
            // ParentesiDX
            // 
            this.ParentesiDX.Name = "ParentesiDX";
            this.ParentesiDX.Size = new System.Drawing.Size(88, 22);
            this.ParentesiDX.Text = "1)";
            this.ParentesiDX.Click += new System.EventHandler(this.ParentesiDX_Click);
            // 
            // ParentesiDoppia
            // 
            this.ParentesiDoppia.Name = "ParentesiDoppia";
            this.ParentesiDoppia.Size = new System.Drawing.Size(88, 22);
            this.ParentesiDoppia.Text = "(1)";
            this.ParentesiDoppia.Click += new System.EventHandler(this.ParentesiDoppia_Click);
            // 
            // ElencoMinuscole
            // 
            this.ElencoMinuscole.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LettSemplice,
            this.LettPuntata,
            this.LettParentesiDX,
            this.LettParentesiDoppia});
            this.ElencoMinuscole.Name = "ElencoMinuscole";
            this.ElencoMinuscole.Size = new System.Drawing.Size(187, 22);
            this.ElencoMinuscole.Text = "Lettere Minuscole";
            // 
            // LettSemplice
            // 
            this.LettSemplice.Name = "LettSemplice";
            this.LettSemplice.Size = new System.Drawing.Size(88, 22);
            this.LettSemplice.Text = "a";
            this.LettSemplice.Click += new System.EventHandler(this.LettSemplice_Click);
            // 
            // LettPuntata
            // 
            this.LettPuntata.Name = "LettPuntata";
            this.LettPuntata.Size = new System.Drawing.Size(88, 22);
            this.LettPuntata.Text = "a.";
            this.LettPuntata.Click += new System.EventHandler(this.LettPuntata_Click);
            // 
            // LettParentesiDX
            // 
            this.LettParentesiDX.Name = "LettParentesiDX";
            this.LettParentesiDX.Size = new System.Drawing.Size(88, 22);
            this.LettParentesiDX.Text = "a)";
            this.LettParentesiDX.Click += new System.EventHandler(this.LettParentesiDX_Click);
            // 
            // LettParentesiDoppia
            // 
            this.LettParentesiDoppia.Name = "LettParentesiDoppia";
            this.LettParentesiDoppia.Size = new System.Drawing.Size(88, 22);
            this.LettParentesiDoppia.Text = "(a)";
            this.LettParentesiDoppia.Click += new System.EventHandler(this.LettParentesiDoppia_Click);
            // 
            // ElencoMaiuscole
            // 
            this.ElencoMaiuscole.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MAIUSCOLAsemplice,
            this.MAIUSCOLApuntata,
            this.MAIUSCOLAparentesiDX,
            this.MAIUSCOLAparentesiDoppia});
            this.ElencoMaiuscole.Name = "ElencoMaiuscole";
            this.ElencoMaiuscole.Size = new System.Drawing.Size(187, 22);
            this.ElencoMaiuscole.Text = "LETTERE MAIUSCOLE";
            // 
            // MAIUSCOLAsemplice
            // 
            this.MAIUSCOLAsemplice.Name = "MAIUSCOLAsemplice";
            this.MAIUSCOLAsemplice.Size = new System.Drawing.Size(90, 22);
            this.MAIUSCOLAsemplice.Text = "A";
            this.MAIUSCOLAsemplice.Click += new System.EventHandler(this.MAIUSCOLAsemplice_Click);
            // 
            // MAIUSCOLApuntata
            // 
            this.MAIUSCOLApuntata.Name = "MAIUSCOLApuntata";
            this.MAIUSCOLApuntata.Size = new System.Drawing.Size(90, 22);
            this.MAIUSCOLApuntata.Text = "A.";
            this.MAIUSCOLApuntata.Click += new System.EventHandler(this.MAIUSCOLApuntata_Click);
            // 
            // MAIUSCOLAparentesiDX
            // 
            this.MAIUSCOLAparentesiDX.Name = "MAIUSCOLAparentesiDX";
            this.MAIUSCOLAparentesiDX.Size = new System.Drawing.Size(90, 22);
            this.MAIUSCOLAparentesiDX.Text = "A)";
            this.MAIUSCOLAparentesiDX.Click += new System.EventHandler(this.MAIUSCOLAparentesiDX_Click);
            // 
            // MAIUSCOLAparentesiDoppia
            // 
            this.MAIUSCOLAparentesiDoppia.Name = "MAIUSCOLAparentesiDoppia";
            this.MAIUSCOLAparentesiDoppia.Size = new System.Drawing.Size(90, 22);
            this.MAIUSCOLAparentesiDoppia.Text = "(A)";
            this.MAIUSCOLAparentesiDoppia.Click += new System.EventHandler(this.MAIUSCOLAparentesiDoppia_Click);
            // 
            // btn_RientroTestoElencoSX
            // 
            this.btn_RientroTestoElencoSX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_RientroTestoElencoSX.Image = global::Velberel.UI.Properties.Resources.IndentaSX1;
            this.btn_RientroTestoElencoSX.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_RientroTestoElencoSX.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_RientroTestoElencoSX.Name = "btn_RientroTestoElencoSX";
            this.btn_RientroTestoElencoSX.Size = new System.Drawing.Size(30, 27);
            this.btn_RientroTestoElencoSX.Text = "Indenta verso Sinistra";
            this.btn_RientroTestoElencoSX.Click += new System.EventHandler(this.btn_RientroTestoElencoSX_Click);
            // 
            // btn_RientroTestoElencoDX
            // 
            this.btn_RientroTestoElencoDX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_RientroTestoElencoDX.Image = global::Velberel.UI.Properties.Resources.IndentaDX1;
            this.btn_RientroTestoElencoDX.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_RientroTestoElencoDX.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_RientroTestoElencoDX.Name = "btn_RientroTestoElencoDX";
            this.btn_RientroTestoElencoDX.Size = new System.Drawing.Size(30, 27);
            this.btn_RientroTestoElencoDX.Text = "Indenta verso Destra";
            this.btn_RientroTestoElencoDX.Click += new System.EventHandler(this.btn_RientroTestoElenco_Click);
            // 
            // toolStripOptions
            // 
            this.toolStripOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbrOpen,
            this.AnteprimaStampa,
            this.toolStripSeparator6,
            this.SelezionaTutto,
            this.taglia,
            this.Copia,
            this.Incolla,
            this.toolStripSeparator7,
            this.toolStripUndo,
            this.toolStripRedo,
            this.toolStripSeparator5,
            this.tbrFind,
            this.toolStripSeparator2,
            this.tbrBackColor,
            this.tbrInsertSymbol});
            this.toolStripOptions.Location = new System.Drawing.Point(3, 16);
            this.toolStripOptions.Name = "toolStripOptions";
            this.toolStripOptions.Size = new System.Drawing.Size(728, 31);
            this.toolStripOptions.TabIndex = 2;
            this.toolStripOptions.Text = "toolStrip2";
            // 
            // tbrOpen
            // 
            this.tbrOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbrOpen.Image")));
            this.tbrOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrOpen.Name = "tbrOpen";
            this.tbrOpen.Size = new System.Drawing.Size(23, 28);
            this.tbrOpen.Text = "Apri";
            this.tbrOpen.Click += new System.EventHandler(this.tbrOpen_Click);
            // 
            // AnteprimaStampa
            // 
            this.AnteprimaStampa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AnteprimaStampa.Image = global::Velberel.UI.Properties.Resources.PrintPreview1;
            this.AnteprimaStampa.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AnteprimaStampa.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AnteprimaStampa.Name = "AnteprimaStampa";
            this.AnteprimaStampa.Size = new System.Drawing.Size(25, 28);
            this.AnteprimaStampa.Text = "Anteprima di Stampa";
            this.AnteprimaStampa.Click += new System.EventHandler(this.AnteprimaStampa_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 31);
            // 
            // SelezionaTutto
            // 
            this.SelezionaTutto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SelezionaTutto.Image = global::Velberel.UI.Properties.Resources.seleziona;
            this.SelezionaTutto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SelezionaTutto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SelezionaTutto.Name = "SelezionaTutto";
            this.SelezionaTutto.Size = new System.Drawing.Size(25, 28);
            this.SelezionaTutto.Text = "Seleziona Tutto";
            this.SelezionaTutto.Click += new System.EventHandler(this.SelezionaTutto_Click);
            // 
            // taglia
            // 
            this.taglia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.taglia.Image = global::Velberel.UI.Properties.Resources.Taglia;
            this.taglia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.taglia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.taglia.Name = "taglia";
            this.taglia.Size = new System.Drawing.Size(27, 28);
            this.taglia.Text = "Taglia";
            this.taglia.Click += new System.EventHandler(this.taglia_Click);
            // 
            // Copia
            // 
            this.Copia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Copia.Image = global::Velberel.UI.Properties.Resources.Copia;
            this.Copia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Copia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Copia.Name = "Copia";
            this.Copia.Size = new System.Drawing.Size(30, 28);
            this.Copia.Text = "Copia";
            this.Copia.Click += new System.EventHandler(this.Copia_Click);
            // 
            // Incolla
            // 
            this.Incolla.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Incolla.Image = global::Velberel.UI.Properties.Resources.Incolla;
            this.Incolla.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Incolla.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Incolla.Name = "Incolla";
            this.Incolla.Size = new System.Drawing.Size(31, 28);
            this.Incolla.Text = "Incolla";
            this.Incolla.Click += new System.EventHandler(this.Incolla_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripUndo
            // 
            this.toolStripUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripUndo.Image = global::Velberel.UI.Properties.Resources.Indietro1;
            this.toolStripUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripUndo.Name = "toolStripUndo";
            this.toolStripUndo.Size = new System.Drawing.Size(28, 28);
            this.toolStripUndo.Text = "Annulla";
            this.toolStripUndo.Click += new System.EventHandler(this.toolStripUndo_Click);
            // 
            // toolStripRedo
            // 
            this.toolStripRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRedo.Image = global::Velberel.UI.Properties.Resources.Avanti1;
            this.toolStripRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRedo.Name = "toolStripRedo";
            this.toolStripRedo.Size = new System.Drawing.Size(28, 28);
            this.toolStripRedo.Text = "Ripeti";
            this.toolStripRedo.Click += new System.EventHandler(this.toolStripRedo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 31);
            // 
            // tbrFind
            // 
            this.tbrFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrFind.Image = global::Velberel.UI.Properties.Resources.Ricerca1;
            this.tbrFind.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbrFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrFind.Name = "tbrFind";
            this.tbrFind.Size = new System.Drawing.Size(27, 28);
            this.tbrFind.Text = "Cerca";
            this.tbrFind.Click += new System.EventHandler(this.tbrFind_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // tbrBackColor
            // 
            this.tbrBackColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrBackColor.Image = global::Velberel.UI.Properties.Resources.evidenzia;
            this.tbrBackColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbrBackColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrBackColor.Name = "tbrBackColor";
            this.tbrBackColor.Size = new System.Drawing.Size(25, 28);
            this.tbrBackColor.Text = "Evidenzia testo da aggiungere ad un riquadro";
            this.tbrBackColor.Click += new System.EventHandler(this.tbrBackColor_Click);
            // 
            // tbrInsertSymbol
            // 
            this.tbrInsertSymbol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrInsertSymbol.Image = global::Velberel.UI.Properties.Resources.ST;
            this.tbrInsertSymbol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrInsertSymbol.Name = "tbrInsertSymbol";
            this.tbrInsertSymbol.Size = new System.Drawing.Size(23, 28);
            this.tbrInsertSymbol.Text = "Inserisci Simbolo";
            this.tbrInsertSymbol.Click += new System.EventHandler(this.tbrInsertSymbol_Click);
            // 
            // OpenFileDialog1
            // 
            this.OpenFileDialog1.FileName = "openFileDialog1";
            // 
            // PrintPreviewDialog1
            // 
            this.PrintPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.PrintPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.PrintPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.PrintPreviewDialog1.Document = this.printDocument1;
            this.PrintPreviewDialog1.Enabled = true;
            this.PrintPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("PrintPreviewDialog1.Icon")));
            this.PrintPreviewDialog1.Name = "PrintPreviewDialog1";
            this.PrintPreviewDialog1.Visible = false;
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            this.pageSetupDialog1.EnableMetric = true;
            // 
            // rtbDoc
            // 
            this.rtbDoc.AcceptsTab = true;
            this.rtbDoc.BackColor = System.Drawing.Color.White;
            this.rtbDoc.BulletIndent = 5;
            this.rtbDoc.BulletStyle = Velberel.UI.Editor.RichTextBoxEx.AdvRichTextBulletStyle.NoNumber;
            this.rtbDoc.BulletType = Velberel.UI.Editor.RichTextBoxEx.AdvRichTextBulletType.Number;
            this.rtbDoc.DetectUrls = false;
            this.rtbDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbDoc.EnableAutoDragDrop = true;
            this.rtbDoc.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbDoc.HideSelection = false;
            this.rtbDoc.Location = new System.Drawing.Point(3, 77);
            this.rtbDoc.Name = "rtbDoc";
            this.rtbDoc.PrintDocument = this.printDocument1;
            this.rtbDoc.SelectionAlignment = Velberel.UI.Editor.RichTextBoxEx.AdvRichTextAlign.Left;
            this.rtbDoc.Size = new System.Drawing.Size(728, 475);
            this.rtbDoc.TabIndex = 7;
            this.rtbDoc.Text = "";
            this.rtbDoc.SelectionChanged += new System.EventHandler(this.rtbDoc_SelectionChanged);
            this.rtbDoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbDoc_KeyDown);
            // 
            // ModificaTesto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox_ModificaTesto);
            this.Name = "ModificaTesto";
            this.Size = new System.Drawing.Size(765, 560);
            this.Load += new System.EventHandler(this.ModificaTesto_Load);
            this.groupBox_ModificaTesto.ResumeLayout(false);
            this.groupBox_ModificaTesto.PerformLayout();
            this.toolStripFont.ResumeLayout(false);
            this.toolStripFont.PerformLayout();
            this.toolStripOptions.ResumeLayout(false);
            this.toolStripOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_ModificaTesto;
        internal System.Windows.Forms.ToolStrip toolStripOptions;
        internal System.Windows.Forms.ToolStripButton tbrOpen;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton tbrFont;
        private System.Windows.Forms.ToolStripButton tspColor;
        internal System.Windows.Forms.ToolStripButton tbrLeft;
        internal System.Windows.Forms.ToolStripButton tbrCenter;
        internal System.Windows.Forms.ToolStripButton tbrRight;
        internal System.Windows.Forms.ToolStripButton tbrBold;
        internal System.Windows.Forms.ToolStripButton tbrItalic;
        internal System.Windows.Forms.ToolStripButton tbrUnderline;
        internal System.Windows.Forms.ToolStripButton tbrFind;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog1;
        private System.Windows.Forms.FontDialog FontDialog1;
        private System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog1;
        private System.Windows.Forms.ToolStripButton toolStripUndo;
        private System.Windows.Forms.ToolStripButton toolStripRedo;
        public RichTextBoxEx rtbDoc;
        private System.Windows.Forms.ToolStripButton btn_RientroTestoElencoDX;
        private System.Windows.Forms.ToolStripButton btn_RientroTestoElencoSX;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton LettereMinuscole;
        private System.Windows.Forms.ToolStripMenuItem ElencoPuntato;
        private System.Windows.Forms.ToolStripMenuItem ElencoNumeri;
        private System.Windows.Forms.ToolStripMenuItem Semplice;
        private System.Windows.Forms.ToolStripMenuItem NumeroPunto;
        private System.Windows.Forms.ToolStripMenuItem ElencoMinuscole;
        private System.Windows.Forms.ToolStripMenuItem ElencoMaiuscole;
        private System.Windows.Forms.ToolStripMenuItem ParentesiDX;
        private System.Windows.Forms.ToolStripMenuItem ParentesiDoppia;
        private System.Windows.Forms.ToolStripMenuItem LettSemplice;
        private System.Windows.Forms.ToolStripMenuItem LettPuntata;
        private System.Windows.Forms.ToolStripMenuItem LettParentesiDX;
        private System.Windows.Forms.ToolStripMenuItem LettParentesiDoppia;
        private System.Windows.Forms.ToolStripMenuItem MAIUSCOLAsemplice;
        private System.Windows.Forms.ToolStripMenuItem MAIUSCOLApuntata;
        private System.Windows.Forms.ToolStripMenuItem MAIUSCOLAparentesiDX;
        private System.Windows.Forms.ToolStripMenuItem MAIUSCOLAparentesiDoppia;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.ToolStripButton AnteprimaStampa;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem nessunoToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton SelezionaTutto;
        private System.Windows.Forms.ToolStripButton taglia;
        private System.Windows.Forms.ToolStripButton Copia;
        private System.Windows.Forms.ToolStripButton Incolla;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        internal System.Windows.Forms.ToolStripButton tbrBackColor;
        private System.Windows.Forms.ToolStripButton tbrJustify;
        private System.Windows.Forms.ToolStripButton tbrInsertSymbol;
        internal System.Windows.Forms.ToolStrip toolStripFont;
        private System.Windows.Forms.ToolStripComboBox cmbFontName;
        private System.Windows.Forms.ToolStripComboBox cmbFontSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    }
}
