/*
 * Lets the user place a report element either by typing fixed X and Y values or by building one
 * formula per axis from buttons, where each token is a label in a flow panel: a reference-item
 * field (prefix plus X, Y, Width or Height), a non-negative number, or one of the four operators.
 * The host fills SourceItems, SourceItemKey, the Parent values and any existing formulas, then
 * calls InitializeLayout, which fills the reference combo, sets the mode radios and shows the
 * matching panel. Button clicks go through AddFormula, which appends a token or replaces the
 * selected one, then swaps between operand and operator buttons so the tokens alternate. The
 * context menu deletes a token together with a neighbouring operator. Switching to absolute mode
 * evaluates both formulas with the Parent values into the text boxes, and both Save buttons
 * validate before raising ConfirmPositionSelection.
 */
namespace Velberel.Design.Drawer.TemplateDesigner {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Velberel.Design.Drawer.Drawers;
    using Velberel.UI.Dialog;
    using RendererLib.Template.ExprEvaluator;

    /// <summary>
    /// Gestisce l'editing dei valori per il posizionamento relativo
    /// </summary>
    public class RelativePositionEditorControl : UserControl {

        #region [ Component Designer generated code ]
        /// <summary>
        /// Container that owns ttipMain, so Dispose releases the tooltip with it.
        /// </summary>
        private IContainer components;
        private ToolTip ttipMain;
        private FlowLayoutPanel flpPars;
        /// <summary>
        /// Absolute-mode group (txtX, txtY and their buttons); SetPanels shows it only while rbAbs
        /// is checked.
        /// </summary>
        private GroupBox pnlAbs;
        private Button btnSaveAbs;
        private Button btnUndoAbs;
        private Label label6;
        /// <summary>
        /// Absolute Y as free text; btnSaveAbs parses it and SetPanels may overwrite it with the
        /// evaluated Y formula.
        /// </summary>
        private TextBox txtY;
        /// <summary>
        /// Absolute X as free text; btnSaveAbs parses it and SetPanels may overwrite it with the
        /// evaluated X formula.
        /// </summary>
        private TextBox txtX;
        private Label label5;
        /// <summary>
        /// Relative-mode panel holding the formula editors and their Save/Undo buttons; visible
        /// only while rbRel is checked.
        /// </summary>
        private Panel pnlRelPar;
        private TableLayoutPanel tlpRel;
        private GroupBox gboxctrlX;
        private Button btnEmptyX;
        /// <summary>
        /// Holds the X formula as one label per token, in order; GetRelativePosition and
        /// EvaluateFormula read the tokens from here.
        /// </summary>
        private FlowLayoutPanel flpX;
        private Label label3;
        private Panel panel1;
        /// <summary>
        /// Lists the keys of SourceItems; its selection decides the prefix used for new reference
        /// tokens.
        /// </summary>
        private ComboBox cmbSorgente;
        private TextBox txtDestinazione;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Nine X buttons, of which ShowButtons keeps either the five operand buttons or the four
        /// operator buttons visible.
        /// </summary>
        private FlowLayoutPanel flpBtnX;
        private Button btnXSetX;
        private Button btnXSetY;
        private Button btnXSetW;
        private Button btnXSetH;
        private Button btnXSetN;
        private Button btnXAdd;
        private Button btnXMinus;
        private Button btnXMul;
        private Button btnXDiv;
        /// <summary>
        /// Same button set as flpBtnX, acting on the Y formula.
        /// </summary>
        private FlowLayoutPanel flpBtnY;
        private Button btnYSetX;
        private Button btnYSetY;
        private Button btnYSetW;
        private Button btnYSetH;
        private Button btnYSetN;
        private Button btnYAdd;
        private Button btnYMinus;
        private Button btnYMul;
        private Button btnYDiv;
        private GroupBox groupBox1;
        private Button btnEmptyY;
        /// <summary>
        /// Holds the Y formula tokens, with the same rules as flpX.
        /// </summary>
        private FlowLayoutPanel flpY;
        private Label label4;
        private Button btnSave;
        private Button btnUndo;
        private Panel pnlTop;
        private RadioButton rbRel;
        private RadioButton rbAbs;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is released here; token labels and their context menus
            // are not tracked by it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout and wires every click, selection, check and Load handler that
        /// drives the editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.ttipMain = new ToolTip(this.components);
            this.flpPars = new FlowLayoutPanel();
            this.pnlAbs = new GroupBox();
            this.btnSaveAbs = new Button();
            this.btnUndoAbs = new Button();
            this.label6 = new Label();
            this.txtY = new TextBox();
            this.txtX = new TextBox();
            this.label5 = new Label();
            this.pnlRelPar = new Panel();
            this.tlpRel = new TableLayoutPanel();
            this.gboxctrlX = new GroupBox();
            this.btnEmptyX = new Button();
            this.flpX = new FlowLayoutPanel();
            this.label3 = new Label();
            this.panel1 = new Panel();
            this.cmbSorgente = new ComboBox();
            this.txtDestinazione = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.flpBtnX = new FlowLayoutPanel();
            this.btnXSetX = new Button();
            this.btnXSetY = new Button();
            this.btnXSetW = new Button();
            this.btnXSetH = new Button();
            this.btnXSetN = new Button();
            this.btnXAdd = new Button();
            this.btnXMinus = new Button();
            this.btnXMul = new Button();
            this.btnXDiv = new Button();
            this.flpBtnY = new FlowLayoutPanel();
            this.btnYSetX = new Button();
            this.btnYSetY = new Button();
            this.btnYSetW = new Button();
            this.btnYSetH = new Button();
            this.btnYSetN = new Button();
            this.btnYAdd = new Button();
            this.btnYMinus = new Button();
            this.btnYMul = new Button();
            this.btnYDiv = new Button();
            this.groupBox1 = new GroupBox();
            this.btnEmptyY = new Button();
            this.flpY = new FlowLayoutPanel();
            this.label4 = new Label();
            this.btnSave = new Button();
            this.btnUndo = new Button();
            this.pnlTop = new Panel();
            this.rbRel = new RadioButton();
            this.rbAbs = new RadioButton();
            this.flpPars.SuspendLayout();
            this.pnlAbs.SuspendLayout();
            this.pnlRelPar.SuspendLayout();
            this.tlpRel.SuspendLayout();
            this.gboxctrlX.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flpBtnX.SuspendLayout();
            this.flpBtnY.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpPars
            // 
            this.flpPars.AutoSize = true;
            this.flpPars.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flpPars.Controls.Add(this.pnlAbs);
            this.flpPars.Controls.Add(this.pnlRelPar);
            this.flpPars.Location = new Point(3, 17);
            this.flpPars.Name = "flpPars";
            this.flpPars.Size = new Size(978, 446);
            this.flpPars.TabIndex = 6;
            // 
            // pnlAbs
            // 
            this.pnlAbs.Controls.Add(this.btnSaveAbs);
            this.pnlAbs.Controls.Add(this.btnUndoAbs);
            this.pnlAbs.Controls.Add(this.label6);
            this.pnlAbs.Controls.Add(this.txtY);
            this.pnlAbs.Controls.Add(this.txtX);
            this.pnlAbs.Controls.Add(this.label5);
            this.pnlAbs.FlatStyle = FlatStyle.Flat;
            this.pnlAbs.Location = new Point(3, 3);
            this.pnlAbs.Name = "pnlAbs";
            this.pnlAbs.Size = new Size(398, 117);
            this.pnlAbs.TabIndex = 0;
            this.pnlAbs.TabStop = false;
            // 
            // btnSaveAbs
            // 
            this.btnSaveAbs.Image = Velberel.Designer.Drawer.Properties.Resources._451;
            this.btnSaveAbs.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSaveAbs.Location = new Point(174, 72);
            this.btnSaveAbs.Name = "btnSaveAbs";
            this.btnSaveAbs.Size = new Size(104, 23);
            this.btnSaveAbs.TabIndex = 5;
            this.btnSaveAbs.Text = "Salva";
            this.btnSaveAbs.UseVisualStyleBackColor = true;
            this.btnSaveAbs.Click += new EventHandler(this.btnSaveAbs_Click);
            // 
            // btnUndoAbs
            // 
            this.btnUndoAbs.Image = Velberel.Designer.Drawer.Properties.Resources._121;
            this.btnUndoAbs.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnUndoAbs.Location = new Point(284, 72);
            this.btnUndoAbs.Name = "btnUndoAbs";
            this.btnUndoAbs.Size = new Size(104, 23);
            this.btnUndoAbs.TabIndex = 4;
            this.btnUndoAbs.Text = "Annulla";
            this.btnUndoAbs.UseVisualStyleBackColor = true;
            this.btnUndoAbs.Click += new EventHandler(this.btnUndoAbs_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(200, 30);
            this.label6.Name = "label6";
            this.label6.Size = new Size(31, 20);
            this.label6.TabIndex = 2;
            this.label6.Text = "Y: ";
            // 
            // txtY
            // 
            this.txtY.Location = new Point(237, 30);
            this.txtY.Name = "txtY";
            this.txtY.Size = new Size(151, 20);
            this.txtY.TabIndex = 3;
            // 
            // txtX
            // 
            this.txtX.Location = new Point(43, 28);
            this.txtX.Name = "txtX";
            this.txtX.Size = new Size(151, 20);
            this.txtX.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(6, 28);
            this.label5.Name = "label5";
            this.label5.Size = new Size(31, 20);
            this.label5.TabIndex = 0;
            this.label5.Text = "X: ";
            // 
            // pnlRelPar
            // 
            this.pnlRelPar.AutoSize = true;
            this.pnlRelPar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pnlRelPar.Controls.Add(this.tlpRel);
            this.pnlRelPar.Controls.Add(this.btnSave);
            this.pnlRelPar.Controls.Add(this.btnUndo);
            this.pnlRelPar.Location = new Point(407, 3);
            this.pnlRelPar.Name = "pnlRelPar";
            this.pnlRelPar.Size = new Size(568, 440);
            this.pnlRelPar.TabIndex = 13;
            // 
            // tlpRel
            // 
            this.tlpRel.AutoSize = true;
            this.tlpRel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpRel.ColumnCount = 1;
            this.tlpRel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpRel.Controls.Add(this.gboxctrlX, 0, 2);
            this.tlpRel.Controls.Add(this.panel1, 0, 0);
            this.tlpRel.Controls.Add(this.flpBtnX, 0, 1);
            this.tlpRel.Controls.Add(this.flpBtnY, 0, 3);
            this.tlpRel.Controls.Add(this.groupBox1, 0, 4);
            this.tlpRel.Location = new Point(3, 3);
            this.tlpRel.Name = "tlpRel";
            this.tlpRel.RowCount = 5;
            this.tlpRel.RowStyles.Add(new RowStyle(SizeType.Percent, 21.95664F));
            this.tlpRel.RowStyles.Add(new RowStyle(SizeType.Percent, 19.51084F));
            this.tlpRel.RowStyles.Add(new RowStyle(SizeType.Percent, 19.51084F));
            this.tlpRel.RowStyles.Add(new RowStyle(SizeType.Percent, 19.51084F));
            this.tlpRel.RowStyles.Add(new RowStyle(SizeType.Percent, 19.51084F));
            this.tlpRel.Size = new Size(562, 410);
            this.tlpRel.TabIndex = 12;
            // 
            // gboxctrlX
            // 
            this.gboxctrlX.Controls.Add(this.btnEmptyX);
            this.gboxctrlX.Controls.Add(this.flpX);
            this.gboxctrlX.Controls.Add(this.label3);
            this.gboxctrlX.FlatStyle = FlatStyle.Flat;
            this.gboxctrlX.Location = new Point(3, 172);
            this.gboxctrlX.Name = "gboxctrlX";
            this.gboxctrlX.Size = new Size(556, 73);
            this.gboxctrlX.TabIndex = 2;
            this.gboxctrlX.TabStop = false;
            // 
            // btnEmptyX
            // 
            this.btnEmptyX.AutoSize = true;
            this.btnEmptyX.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnEmptyX.FlatAppearance.BorderSize = 0;
            this.btnEmptyX.FlatStyle = FlatStyle.Flat;
            this.btnEmptyX.Image = Velberel.Designer.Drawer.Properties.Resources._73;
            this.btnEmptyX.ImageAlign = ContentAlignment.MiddleRight;
            this.btnEmptyX.Location = new Point(525, 28);
            this.btnEmptyX.Name = "btnEmptyX";
            this.btnEmptyX.Size = new Size(22, 22);
            this.btnEmptyX.TabIndex = 2;
            this.btnEmptyX.UseVisualStyleBackColor = true;
            this.btnEmptyX.Click += new EventHandler(this.btnEmptyX_Click);
            // 
            // flpX
            // 
            this.flpX.BorderStyle = BorderStyle.FixedSingle;
            this.flpX.Location = new Point(32, 16);
            this.flpX.Name = "flpX";
            this.flpX.Size = new Size(490, 51);
            this.flpX.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(6, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(31, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "X: ";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.cmbSorgente);
            this.panel1.Controls.Add(this.txtDestinazione);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(450, 80);
            this.panel1.TabIndex = 0;
            // 
            // cmbSorgente
            // 
            this.cmbSorgente.FormattingEnabled = true;
            this.cmbSorgente.Location = new Point(126, 56);
            this.cmbSorgente.Name = "cmbSorgente";
            this.cmbSorgente.Size = new Size(321, 21);
            this.cmbSorgente.TabIndex = 1;
            this.cmbSorgente.SelectedIndexChanged += new EventHandler(this.cmbSorgente_SelectedIndexChanged);
            // 
            // txtDestinazione
            // 
            this.txtDestinazione.Location = new Point(126, 22);
            this.txtDestinazione.Name = "txtDestinazione";
            this.txtDestinazione.ReadOnly = true;
            this.txtDestinazione.Size = new Size(321, 20);
            this.txtDestinazione.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 59);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Posiziona in base a";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(116, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Oggetto da posizionare";
            // 
            // flpBtnX
            // 
            this.flpBtnX.Controls.Add(this.btnXSetX);
            this.flpBtnX.Controls.Add(this.btnXSetY);
            this.flpBtnX.Controls.Add(this.btnXSetW);
            this.flpBtnX.Controls.Add(this.btnXSetH);
            this.flpBtnX.Controls.Add(this.btnXSetN);
            this.flpBtnX.Controls.Add(this.btnXAdd);
            this.flpBtnX.Controls.Add(this.btnXMinus);
            this.flpBtnX.Controls.Add(this.btnXMul);
            this.flpBtnX.Controls.Add(this.btnXDiv);
            this.flpBtnX.Location = new Point(3, 93);
            this.flpBtnX.Name = "flpBtnX";
            this.flpBtnX.Size = new Size(550, 73);
            this.flpBtnX.TabIndex = 1;
            // 
            // btnXSetX
            // 
            this.btnXSetX.Cursor = Cursors.Hand;
            this.btnXSetX.FlatStyle = FlatStyle.Flat;
            this.btnXSetX.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXSetX.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_X_icon;
            this.btnXSetX.Location = new Point(3, 3);
            this.btnXSetX.Name = "btnXSetX";
            this.btnXSetX.Size = new Size(104, 70);
            this.btnXSetX.TabIndex = 0;
            this.btnXSetX.UseVisualStyleBackColor = true;
            this.btnXSetX.Click += new EventHandler(this.btnXSetX_Click);
            // 
            // btnXSetY
            // 
            this.btnXSetY.Cursor = Cursors.Hand;
            this.btnXSetY.FlatStyle = FlatStyle.Flat;
            this.btnXSetY.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXSetY.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_Y_icon;
            this.btnXSetY.Location = new Point(113, 3);
            this.btnXSetY.Name = "btnXSetY";
            this.btnXSetY.Size = new Size(104, 70);
            this.btnXSetY.TabIndex = 1;
            this.btnXSetY.UseVisualStyleBackColor = true;
            this.btnXSetY.Click += new EventHandler(this.btnXSetY_Click);
            // 
            // btnXSetW
            // 
            this.btnXSetW.Cursor = Cursors.Hand;
            this.btnXSetW.FlatStyle = FlatStyle.Flat;
            this.btnXSetW.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXSetW.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_W_icon;
            this.btnXSetW.Location = new Point(223, 3);
            this.btnXSetW.Name = "btnXSetW";
            this.btnXSetW.Size = new Size(104, 70);
            this.btnXSetW.TabIndex = 2;
            this.btnXSetW.UseVisualStyleBackColor = true;
            this.btnXSetW.Click += new EventHandler(this.btnXSetW_Click);
            // 
            // btnXSetH
            // 
            this.btnXSetH.Cursor = Cursors.Hand;
            this.btnXSetH.FlatStyle = FlatStyle.Flat;
            this.btnXSetH.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXSetH.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_H_icon;
            this.btnXSetH.Location = new Point(333, 3);
            this.btnXSetH.Name = "btnXSetH";
            this.btnXSetH.Size = new Size(104, 70);
            this.btnXSetH.TabIndex = 3;
            this.btnXSetH.UseVisualStyleBackColor = true;
            this.btnXSetH.Click += new EventHandler(this.btnXSetH_Click);
            // 
            // btnXSetN
            // 
            this.btnXSetN.Cursor = Cursors.Hand;
            this.btnXSetN.FlatStyle = FlatStyle.Flat;
            this.btnXSetN.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXSetN.Image = Velberel.Designer.Drawer.Properties.Resources.Hash_icon;
            this.btnXSetN.Location = new Point(443, 3);
            this.btnXSetN.Name = "btnXSetN";
            this.btnXSetN.Size = new Size(104, 70);
            this.btnXSetN.TabIndex = 4;
            this.btnXSetN.UseVisualStyleBackColor = true;
            this.btnXSetN.Click += new EventHandler(this.btnXSetN_Click);
            // 
            // btnXAdd
            // 
            this.btnXAdd.Cursor = Cursors.Hand;
            this.btnXAdd.FlatStyle = FlatStyle.Flat;
            this.btnXAdd.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXAdd.Image = Velberel.Designer.Drawer.Properties.Resources.Math_plus_icon;
            this.btnXAdd.Location = new Point(3, 79);
            this.btnXAdd.Name = "btnXAdd";
            this.btnXAdd.Size = new Size(104, 70);
            this.btnXAdd.TabIndex = 5;
            this.btnXAdd.UseVisualStyleBackColor = true;
            this.btnXAdd.Click += new EventHandler(this.btnXAdd_Click);
            // 
            // btnXMinus
            // 
            this.btnXMinus.Cursor = Cursors.Hand;
            this.btnXMinus.FlatStyle = FlatStyle.Flat;
            this.btnXMinus.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXMinus.Image = Velberel.Designer.Drawer.Properties.Resources.Math_minus_icon;
            this.btnXMinus.Location = new Point(113, 79);
            this.btnXMinus.Name = "btnXMinus";
            this.btnXMinus.Size = new Size(104, 70);
            this.btnXMinus.TabIndex = 6;
            this.btnXMinus.UseVisualStyleBackColor = true;
            this.btnXMinus.Click += new EventHandler(this.btnXMinus_Click);
            // 
            // btnXMul
            // 
            this.btnXMul.Cursor = Cursors.Hand;
            this.btnXMul.FlatStyle = FlatStyle.Flat;
            this.btnXMul.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXMul.Image = Velberel.Designer.Drawer.Properties.Resources.Math_multiply_icon;
            this.btnXMul.Location = new Point(223, 79);
            this.btnXMul.Name = "btnXMul";
            this.btnXMul.Size = new Size(104, 70);
            this.btnXMul.TabIndex = 7;
            this.btnXMul.UseVisualStyleBackColor = true;
            this.btnXMul.Click += new EventHandler(this.btnXMul_Click);
            // 
            // btnXDiv
            // 
            this.btnXDiv.Cursor = Cursors.Hand;
            this.btnXDiv.FlatStyle = FlatStyle.Flat;
            this.btnXDiv.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnXDiv.Image = Velberel.Designer.Drawer.Properties.Resources.Math_divide_icon;
            this.btnXDiv.Location = new Point(333, 79);
            this.btnXDiv.Name = "btnXDiv";
            this.btnXDiv.Size = new Size(104, 70);
            this.btnXDiv.TabIndex = 8;
            this.btnXDiv.UseVisualStyleBackColor = true;
            this.btnXDiv.Click += new EventHandler(this.btnXDiv_Click);
            // 
            // flpBtnY
            // 
            this.flpBtnY.Controls.Add(this.btnYSetX);
            this.flpBtnY.Controls.Add(this.btnYSetY);
            this.flpBtnY.Controls.Add(this.btnYSetW);
            this.flpBtnY.Controls.Add(this.btnYSetH);
            this.flpBtnY.Controls.Add(this.btnYSetN);
            this.flpBtnY.Controls.Add(this.btnYAdd);
            this.flpBtnY.Controls.Add(this.btnYMinus);
            this.flpBtnY.Controls.Add(this.btnYMul);
            this.flpBtnY.Controls.Add(this.btnYDiv);
            this.flpBtnY.Location = new Point(3, 251);
            this.flpBtnY.Name = "flpBtnY";
            this.flpBtnY.Size = new Size(550, 73);
            this.flpBtnY.TabIndex = 3;
            // 
            // btnYSetX
            // 
            this.btnYSetX.Cursor = Cursors.Hand;
            this.btnYSetX.FlatStyle = FlatStyle.Flat;
            this.btnYSetX.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYSetX.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_X_icon;
            this.btnYSetX.Location = new Point(3, 3);
            this.btnYSetX.Name = "btnYSetX";
            this.btnYSetX.Size = new Size(104, 70);
            this.btnYSetX.TabIndex = 0;
            this.btnYSetX.UseVisualStyleBackColor = true;
            this.btnYSetX.Click += new EventHandler(this.btnYSetX_Click);
            // 
            // btnYSetY
            // 
            this.btnYSetY.Cursor = Cursors.Hand;
            this.btnYSetY.FlatStyle = FlatStyle.Flat;
            this.btnYSetY.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYSetY.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_Y_icon;
            this.btnYSetY.Location = new Point(113, 3);
            this.btnYSetY.Name = "btnYSetY";
            this.btnYSetY.Size = new Size(104, 70);
            this.btnYSetY.TabIndex = 1;
            this.btnYSetY.UseVisualStyleBackColor = true;
            this.btnYSetY.Click += new EventHandler(this.btnYSetY_Click);
            // 
            // btnYSetW
            // 
            this.btnYSetW.Cursor = Cursors.Hand;
            this.btnYSetW.FlatStyle = FlatStyle.Flat;
            this.btnYSetW.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYSetW.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_W_icon;
            this.btnYSetW.Location = new Point(223, 3);
            this.btnYSetW.Name = "btnYSetW";
            this.btnYSetW.Size = new Size(104, 70);
            this.btnYSetW.TabIndex = 2;
            this.btnYSetW.UseVisualStyleBackColor = true;
            this.btnYSetW.Click += new EventHandler(this.btnYSetW_Click);
            // 
            // btnYSetH
            // 
            this.btnYSetH.Cursor = Cursors.Hand;
            this.btnYSetH.FlatStyle = FlatStyle.Flat;
            this.btnYSetH.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYSetH.Image = Velberel.Designer.Drawer.Properties.Resources.Letter_H_icon;
            this.btnYSetH.Location = new Point(333, 3);
            this.btnYSetH.Name = "btnYSetH";
            this.btnYSetH.Size = new Size(104, 70);
            this.btnYSetH.TabIndex = 3;
            this.btnYSetH.UseVisualStyleBackColor = true;
            this.btnYSetH.Click += new EventHandler(this.btnYSetH_Click);
            // 
            // btnYSetN
            // 
            this.btnYSetN.Cursor = Cursors.Hand;
            this.btnYSetN.FlatStyle = FlatStyle.Flat;
            this.btnYSetN.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYSetN.Image = Velberel.Designer.Drawer.Properties.Resources.Hash_icon;
            this.btnYSetN.Location = new Point(443, 3);
            this.btnYSetN.Name = "btnYSetN";
            this.btnYSetN.Size = new Size(104, 70);
            this.btnYSetN.TabIndex = 4;
            this.btnYSetN.UseVisualStyleBackColor = true;
            this.btnYSetN.Click += new EventHandler(this.btnYSetN_Click);
            // 
            // btnYAdd
            // 
            this.btnYAdd.Cursor = Cursors.Hand;
            this.btnYAdd.FlatStyle = FlatStyle.Flat;
            this.btnYAdd.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYAdd.Image = Velberel.Designer.Drawer.Properties.Resources.Math_plus_icon;
            this.btnYAdd.Location = new Point(3, 79);
            this.btnYAdd.Name = "btnYAdd";
            this.btnYAdd.Size = new Size(104, 70);
            this.btnYAdd.TabIndex = 5;
            this.btnYAdd.UseVisualStyleBackColor = true;
            this.btnYAdd.Click += new EventHandler(this.btnYAdd_Click);
            // 
            // btnYMinus
            // 
            this.btnYMinus.Cursor = Cursors.Hand;
            this.btnYMinus.FlatStyle = FlatStyle.Flat;
            this.btnYMinus.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYMinus.Image = Velberel.Designer.Drawer.Properties.Resources.Math_minus_icon;
            this.btnYMinus.Location = new Point(113, 79);
            this.btnYMinus.Name = "btnYMinus";
            this.btnYMinus.Size = new Size(104, 70);
            this.btnYMinus.TabIndex = 6;
            this.btnYMinus.UseVisualStyleBackColor = true;
            this.btnYMinus.Click += new EventHandler(this.btnYMinus_Click);
            // 
            // btnYMul
            // 
            this.btnYMul.Cursor = Cursors.Hand;
            this.btnYMul.FlatStyle = FlatStyle.Flat;
            this.btnYMul.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYMul.Image = Velberel.Designer.Drawer.Properties.Resources.Math_multiply_icon;
            this.btnYMul.Location = new Point(223, 79);
            this.btnYMul.Name = "btnYMul";
            this.btnYMul.Size = new Size(104, 70);
            this.btnYMul.TabIndex = 7;
            this.btnYMul.UseVisualStyleBackColor = true;
            this.btnYMul.Click += new EventHandler(this.btnYMul_Click);
            // 
            // btnYDiv
            // 
            this.btnYDiv.Cursor = Cursors.Hand;
            this.btnYDiv.FlatStyle = FlatStyle.Flat;
            this.btnYDiv.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnYDiv.Image = Velberel.Designer.Drawer.Properties.Resources.Math_divide_icon;
            this.btnYDiv.Location = new Point(333, 79);
            this.btnYDiv.Name = "btnYDiv";
            this.btnYDiv.Size = new Size(104, 70);
            this.btnYDiv.TabIndex = 8;
            this.btnYDiv.UseVisualStyleBackColor = true;
            this.btnYDiv.Click += new EventHandler(this.btnYDiv_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEmptyY);
            this.groupBox1.Controls.Add(this.flpY);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new Point(3, 330);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(556, 74);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // btnEmptyY
            // 
            this.btnEmptyY.AutoSize = true;
            this.btnEmptyY.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnEmptyY.FlatAppearance.BorderSize = 0;
            this.btnEmptyY.FlatStyle = FlatStyle.Flat;
            this.btnEmptyY.Image = Velberel.Designer.Drawer.Properties.Resources._73;
            this.btnEmptyY.ImageAlign = ContentAlignment.MiddleRight;
            this.btnEmptyY.Location = new Point(525, 28);
            this.btnEmptyY.Name = "btnEmptyY";
            this.btnEmptyY.Size = new Size(22, 22);
            this.btnEmptyY.TabIndex = 2;
            this.btnEmptyY.UseVisualStyleBackColor = true;
            this.btnEmptyY.Click += new EventHandler(this.btnEmptyY_Click);
            // 
            // flpY
            // 
            this.flpY.BorderStyle = BorderStyle.FixedSingle;
            this.flpY.Location = new Point(32, 16);
            this.flpY.Name = "flpY";
            this.flpY.Size = new Size(490, 51);
            this.flpY.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(6, 28);
            this.label4.Name = "label4";
            this.label4.Size = new Size(31, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "Y: ";
            // 
            // btnSave
            // 
            this.btnSave.Image = Velberel.Designer.Drawer.Properties.Resources._451;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(351, 414);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(104, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Salva";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Image = Velberel.Designer.Drawer.Properties.Resources._121;
            this.btnUndo.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnUndo.Location = new Point(461, 414);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new Size(104, 23);
            this.btnUndo.TabIndex = 4;
            this.btnUndo.Text = "Annulla";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new EventHandler(this.btnUndo_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.rbRel);
            this.pnlTop.Controls.Add(this.rbAbs);
            this.pnlTop.Location = new Point(6, 3);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(398, 19);
            this.pnlTop.TabIndex = 9;
            // 
            // rbRel
            // 
            this.rbRel.AutoSize = true;
            this.rbRel.Location = new Point(226, 1);
            this.rbRel.Name = "rbRel";
            this.rbRel.Size = new Size(141, 17);
            this.rbRel.TabIndex = 5;
            this.rbRel.TabStop = true;
            this.rbRel.Text = "Posizionamento Relativo";
            this.rbRel.UseVisualStyleBackColor = true;
            this.rbRel.CheckedChanged += new EventHandler(this.rbRel_CheckedChanged);
            // 
            // rbAbs
            // 
            this.rbAbs.AutoSize = true;
            this.rbAbs.Location = new Point(32, 1);
            this.rbAbs.Name = "rbAbs";
            this.rbAbs.Size = new Size(142, 17);
            this.rbAbs.TabIndex = 4;
            this.rbAbs.TabStop = true;
            this.rbAbs.Text = "Posizionamento Assoluto";
            this.rbAbs.UseVisualStyleBackColor = true;
            this.rbAbs.CheckedChanged += new EventHandler(this.rbAbs_CheckedChanged);
            // 
            // RelativePositionEditorControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.flpPars);
            this.Name = "RelativePositionEditorControl";
            this.Size = new Size(984, 466);
            this.Load += new EventHandler(this.RelativePositionEditorControl_Load);
            this.flpPars.ResumeLayout(false);
            this.flpPars.PerformLayout();
            this.pnlAbs.ResumeLayout(false);
            this.pnlAbs.PerformLayout();
            this.pnlRelPar.ResumeLayout(false);
            this.pnlRelPar.PerformLayout();
            this.tlpRel.ResumeLayout(false);
            this.tlpRel.PerformLayout();
            this.gboxctrlX.ResumeLayout(false);
            this.gboxctrlX.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flpBtnX.ResumeLayout(false);
            this.flpBtnY.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Un item viene aggiunto, eliminato o spostato
        /// </summary>
        public event EventHandler<EventArgs> OnRefresh;
        /// <summary>
        /// Salvare il posizionamento
        /// </summary>
        public event EventHandler<EventArgs> ConfirmPositionSelection;
        /// <summary>
        /// Annullare il posizionamento
        /// </summary>
        public event EventHandler<EventArgs> CancelPositionSelection;
        #endregion
        /// <summary>
        /// Recuper la dictionary degli items aggiunti fino a quel momento all'area di disegno
        /// </summary>
        /// <remarks>
        /// In caso di nuovo item aggiunto, chiamare nuovamente RefreshSourceList 
        /// </remarks>
        public Dictionary<string, int> SourceItems {
            // Returns the live dictionary, so changes to it are seen by the next RefreshSourceList
            // or SetRelativePosition.
            get {
                return this.itemList;
            }
            // Only the keys are read by this control; assigning does not refill the combo until
            // InitializeLayout runs.
            set {
                this.itemList = value;
            }
        }

        /// <summary>
        /// Recupera/Imposta la X dell'item di riferimento
        /// </summary>
        public float ParentX { get; set; }

        /// <summary>
        /// Recupera/Imposta la Y dell'item di riferimento
        /// </summary>
        public float ParentY { get; set; }

        /// <summary>
        /// Recupera/Imposta l'altezza dell'item di riferimento
        /// </summary>
        public float ParentHEIGHT { get; set; }

        /// <summary>
        /// Recupera/Imposta la larghezza dell'item di riferimento
        /// </summary>
        public float ParentWIDTH { get; set; }

        /// <summary>
        /// Nome dell'oggetto da posizionare
        /// </summary>
        public string DestinationName {
            // The destination box is read-only, so this setter is the only way its text changes.
            get { return this.txtDestinazione.Text; }
            set { this.txtDestinazione.Text = value; }
        }

        /// <summary>
        /// Formula di posizionamento per la X del controllo da posizionare
        /// </summary>
        public string RelativePositionX {
            get {
                // Joins the current X tokens, e.g. "Box1.X", "+", "10", each followed by the
                // helper's separator and then trimmed.
                return GetRelativePosition(this.flpX);
            }
            set {
                // Rebuilds the X panel from the formula text; SourceItems should already be set so
                // the reference prefix can be recognised.
                SetRelativePosition(this.flpX, value);
            }
        }

        /// <summary>
        /// Formula di posizionamento per la Y del controllo da posizionare
        /// </summary>
        public string RelativePositionY {
            get {
                // Joins the current Y tokens in the same way as RelativePositionX.
                return GetRelativePosition(this.flpY);
            }
            set {
                // Rebuilds the Y panel; same precondition on SourceItems as RelativePositionX.
                SetRelativePosition(this.flpY, value);
            }
        }

        /// <summary>
        /// Recupera/Imposta la chiave dell'item di riferimento selezionato
        /// </summary>
        public string SourceItemKey {
            // Reflects the combo selection, because selecting an item overwrites this key.
            get { return this.selectedItemKey; }
            // Setting it before InitializeLayout makes RefreshSourceList preselect that key
            // instead of the first item.
            set { this.selectedItemKey = value; }
        }

        /// <summary>
        /// Nome per identificare gli oggetti relativi all'item di riferimento selezionato
        /// </summary>
        private string objectPrefix = string.Empty; 
        /// <summary>
        /// Key of the reference item; RefreshSourceList uses it to pick the combo index, and
        /// btnSaveAbs empties it.
        /// </summary>
        private string selectedItemKey = string.Empty;
        /// <summary>
        /// Lista dei controlli per la X
        /// </summary>
        private List<Label> xPositionControls = new List<Label>();
        /// <summary>
        /// Lista dei controlli per la Y
        /// </summary>
        private List<Label> yPositionControls = new List<Label>();
        /// <summary>
        /// Stays true until InitializeLayout finishes so the radio handlers ignore the checks made
        /// during setup; the handlers also set it while they toggle the other radio.
        /// </summary>
        private bool _onLoad = true; 
        #region [ Initialization ]

        #region [ Variables ]
        /// <summary>
        /// Reference items by key; InitializeLayout enables relative mode only when this holds at
        /// least one entry.
        /// </summary>
        private Dictionary<string, int> itemList = new Dictionary<string, int>();
        /// <summary>
        /// Counters raised each time AddFormula appends a new token to the X or Y formula.
        /// </summary>
        private int contX;
        private int contY;
        /// <summary>
        /// Token currently selected (3D border) on each panel; while set, the next button click
        /// replaces its text instead of appending.
        /// </summary>
        private Label selectedItemX;
        private Label selectedItemY;
        /// <summary>
        /// Last token appended to each panel; LabelOnPanel_Click uses it to choose the button set
        /// after a deselection.
        /// </summary>
        private Label lastLabelAddedOnX;
        private Label lastLabelAddedOnY;
        /// <summary>
        /// Mode requested by the host; InitializeLayout copies it to the radios and
        /// IsRelativePosition refreshes it from rbRel.
        /// </summary>
        private bool _relativePosition;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="RelativePositionEditorControl"/> class.
        /// </summary>
        public RelativePositionEditorControl() { 
            // Tooltips are attached after InitializeComponent because the buttons must exist
            // first.
            InitializeComponent();
            this.ttipMain.SetToolTip(this.cmbSorgente, "Sorgente di riferimento");
            this.ttipMain.SetToolTip(this.txtDestinazione, "Destinazione da posizionare rispetto al Sorgente di riferimento");
            this.ttipMain.SetToolTip(this.btnXSetH, "Altezza");
            this.ttipMain.SetToolTip(this.btnXSetW, "Larghezza");
            this.ttipMain.SetToolTip(this.btnXSetX, "Margine sinistro");
            this.ttipMain.SetToolTip(this.btnXSetY, "Margine superiore");
            this.ttipMain.SetToolTip(this.btnXSetN, "Valore di spostamento");
            this.ttipMain.SetToolTip(this.btnXAdd, "Somma");
            this.ttipMain.SetToolTip(this.btnXMinus, "Sottrazione");
            this.ttipMain.SetToolTip(this.btnXMul, "Moltiplicazione");
            this.ttipMain.SetToolTip(this.btnXDiv, "Divisione");
            this.ttipMain.SetToolTip(this.btnEmptyX, "Cancella tutto");
            this.ttipMain.SetToolTip(this.btnYSetH, "Altezza");
            this.ttipMain.SetToolTip(this.btnYSetW, "Larghezza");
            this.ttipMain.SetToolTip(this.btnYSetX, "Margine sinistro");
            this.ttipMain.SetToolTip(this.btnYSetY, "Margine superiore");
            this.ttipMain.SetToolTip(this.btnYSetN, "Valore di spostamento");
            this.ttipMain.SetToolTip(this.btnYAdd, "Somma");
            this.ttipMain.SetToolTip(this.btnYMinus, "Sottrazione");
            this.ttipMain.SetToolTip(this.btnYMul, "Moltiplicazione");
            this.ttipMain.SetToolTip(this.btnYDiv, "Divisione");
            this.ttipMain.SetToolTip(this.btnEmptyY, "Cancella tutto");
            this.ttipMain.SetToolTip(this.btnUndo, "Annulla");
            this.ttipMain.SetToolTip(this.btnSave, "Salva");
            // A formula has to start with an operand, so both rows begin with the X/Y/W/H/number
            // buttons and no operators.
            this.ShowButtons(true, false);
            this.ShowButtons(false, false);
        }

        /// <summary>
        /// Initializes the layout of this editor panel
        /// </summary>
        public void InitializeLayout() {
            // Relative positioning is possible only when there is at least one reference item;
            // rbAbs stays enabled regardless.
            bool enableComponents = (
                this.itemList != null && 
                this.itemList.Count > 0);
            // Filling the combo selects an index, which fires cmbSorgente_SelectedIndexChanged and
            // sets objectPrefix before the panels are shown.
            this.RefreshSourceList();
            this.rbRel.Enabled = enableComponents;
            this.flpBtnX.Enabled= enableComponents;
            this.flpBtnY.Enabled = enableComponents;
            this.btnEmptyX.Enabled = enableComponents;
            this.btnEmptyY.Enabled = enableComponents;
            this.btnSave.Enabled = enableComponents;
            // While _onLoad is still true these assignments do not reach SetPanels through the
            // radio handlers, so it is called explicitly below.
            this.rbAbs.Checked = !_relativePosition;
            this.rbRel.Checked = _relativePosition;
            // In absolute mode this evaluates the formulas, so the Parent values and
            // RelativePositionX/Y should be set before InitializeLayout.
            this.SetPanels();
            // From here on, user clicks on the radios switch the panels.
            this._onLoad = false;
        }

        /// <summary>
        /// Posizionamento relativo o assoluto
        /// </summary>
        public bool IsRelativePosition {
            get{
                // The assignment caches the current radio state in _relativePosition and returns
                // it.
                return this._relativePosition = rbRel.Checked;
            }
            set {
                // Takes effect on the radios only at the next InitializeLayout.
                this._relativePosition = value;
            }
        }

        /// <summary>
        /// Posizione Assoluta in X
        /// </summary>
        public string AbsolutePositionX {
            get {
                // Returned as typed; it is not parsed here.
                return this.txtX.Text;
            }
            set {
                this.txtX.Text = value;
            }
        }

        /// <summary>
        /// Posizione Assoluta in Y
        /// </summary>
        public string AbsolutePositionY {
            get {
                return this.txtY.Text;
            }
            set {
                this.txtY.Text = value;
            }
        } 
        #endregion

        #region [ Private Members ]
        /// <summary>
        /// Show buttons
        /// </summary>
        /// <param name="onX">
        /// <c>true</c> = X panel
        /// <c>false</c> = Y panel
        /// </param>
        /// <param name="operatorButtons">
        /// <c>true</c> = Show only Operator buttons
        /// <c>false</c> = Show only "Function" buttons
        /// </param>
        private void ShowButtons(bool onX, bool operatorButtons) {
            // operatorButtons true shows + - * / and hides the operand buttons, false does the
            // opposite, so the user can only add the kind of token that keeps operands and
            // operators alternating.
            if (onX) {
                this.btnXAdd.Visible = operatorButtons;
                this.btnXMinus.Visible = operatorButtons;
                this.btnXMul.Visible = operatorButtons;
                this.btnXDiv.Visible = operatorButtons;
                this.btnXSetX.Visible = !operatorButtons;
                this.btnXSetY.Visible = !operatorButtons;
                this.btnXSetW.Visible = !operatorButtons;
                this.btnXSetH.Visible = !operatorButtons;
                this.btnXSetN.Visible = !operatorButtons;
            } else {
                this.btnYAdd.Visible = operatorButtons;
                this.btnYMinus.Visible = operatorButtons;
                this.btnYMul.Visible = operatorButtons;
                this.btnYDiv.Visible = operatorButtons;
                this.btnYSetX.Visible = !operatorButtons;
                this.btnYSetY.Visible = !operatorButtons;
                this.btnYSetW.Visible = !operatorButtons;
                this.btnYSetH.Visible = !operatorButtons;
                this.btnYSetN.Visible = !operatorButtons;
            }
        }

        /// <summary>
        /// Get texts from Flow Layout Panel Items
        /// </summary>
        /// <param name="panel">Flow Layout Panel</param>
        /// <returns></returns>
        private string GetRelativePosition(FlowLayoutPanel panel) {
            // An empty panel gives an empty string.
            string relativePositionValue = string.Empty;
            // The cast assumes every child of a formula panel is a Label, which holds for the
            // tokens added by this control.
            foreach (Label ctrl in panel.Controls) {
                relativePositionValue += ctrl.Text + RelativePositionHelper.ItemSeparator;
            }
            // Trim removes whitespace at both ends, including a trailing separator when the
            // separator is whitespace.
            relativePositionValue = relativePositionValue.Trim();
            return relativePositionValue;
        }

        /// <summary>
        /// Set texts on Flow Layout Panel Items
        /// </summary>
        /// <param name="panel">Flow Layout Panel</param>
        private void SetRelativePosition(FlowLayoutPanel panel, string relativePositionValue) {
            // The panel is told apart by its Name, so renaming flpX in the designer would send its
            // tokens to the Y lists.
            bool isXPanel = panel.Name.ToLower() == "flpx";
            // Old token labels are dropped before the new formula is parsed.
            panel.Controls.Clear();
            relativePositionValue = relativePositionValue.Trim();
            if (!string.IsNullOrEmpty(relativePositionValue)) {
                // The helper splits the formula into ordered tokens.
                List<string> array = RelativePositionHelper.ExtractFormula(relativePositionValue);
                string idReferenceItem = string.Empty;
                // The first token containing a dot names the reference item: for "Box1.X" the part
                // before the dot, "Box1", is taken.
                if (array.Where(x => x.IndexOf(".") >= 0).Count() > 0) {
                    idReferenceItem = array.Where(x => x.IndexOf(".") >= 0).First();
                    idReferenceItem = idReferenceItem.Substring(0, idReferenceItem.IndexOf("."));
                }
                // objectPrefix changes only when that id is a known item key; otherwise the
                // current prefix stays.
                if (itemList.ContainsKey(idReferenceItem)) {
                    this.objectPrefix = this.GetObjectPrefix(idReferenceItem);
                }
                if (array.Count > 0) {
                    Label lbl;
                    // Every token gets a clickable label with its own delete menu and is recorded
                    // as the last one added on its axis.
                    foreach (string value in array) {
                        lbl = GetPositionPanelControl(value);
                        panel.Controls.Add(lbl);
                        if (isXPanel) {
                            xPositionControls.Add(lbl);
                            lastLabelAddedOnX = lbl;
                        } else {
                            yPositionControls.Add(lbl);
                            lastLabelAddedOnY = lbl;
                        }
                    }
                    if (panel.Controls.Count > 0) {
                        // If the formula ends with an operator the operand buttons are shown,
                        // otherwise the operator buttons.
                        this.ShowButtons(isXPanel, !RelativePositionHelper.IsOperatorFormula(panel.Controls[panel.Controls.Count - 1].Text));
                    }
                }
            }
        }

        /// <summary>
        /// Aggiorna la lista degli item presenti all'interno dell'area di disegno
        /// </summary>
        private void RefreshSourceList() {
            // Clearing also resets the selection, so the index set below always raises
            // SelectedIndexChanged.
            this.cmbSorgente.Items.Clear();
            if (this.itemList != null && this.itemList.Count > 0) {
                int selectedIndex = -1;
                int counter = 0;
                // Keys are added in dictionary enumeration order and counter tracks the index each
                // one gets.
                foreach (KeyValuePair<string, int> item in this.itemList) {
                    this.cmbSorgente.Items.Add(item.Key);
                    if (!string.IsNullOrEmpty(this.selectedItemKey) && item.Key == this.selectedItemKey) {
                        selectedIndex = counter;
                    }
                    counter++;
                }
                // The stored key wins; when it is empty or no longer present, the first item is
                // selected.
                if (selectedIndex >= 0) {
                    this.cmbSorgente.SelectedIndex = selectedIndex;
                } else {
                    if (this.cmbSorgente.Items.Count > 0) {
                        this.cmbSorgente.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Show dialog to set number.
        /// </summary>
        /// <param name="panel">Form Layout Panel. Value X/Y</param>
        /// <param name="panelControls">List of controls</param>
        private void AddNumberFormula(FlowLayoutPanel panel, List<Label> panelControls) {
            string numberValue = string.Empty;
            // The entered text comes back through numberValue; a Cancel result leaves the formula
            // unchanged.
            if (DialogUtil.InputBox("Offset", "Inserire un valore numerico maggiore di 0:", ref numberValue) == DialogResult.OK) {
                float floatVal = 0;
                if (RelativePositionHelper.IsNumericFormula(numberValue, out floatVal)) {
                    // Negative values are refused with a message and nothing is added.
                    if (floatVal >= 0) {
                        // Formatted with the invariant culture, so 12.5 is stored as "12.5" with a
                        // dot, matching the invariant formatting of the Parent values in
                        // EvaluateFormula.
                        AddFormula(panel, panelControls, floatVal.ToString(CultureInfo.InvariantCulture));
                    } else {
                        MessageBox.Show("Il valore inserito è minore di 0.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                } else {
                    MessageBox.Show("Il valore inserito non è valido.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Add formula
        /// </summary>
        /// <param name="panel">Form Layout Panel. Value X/Y</param>
        /// <param name="panelControls">List of controls</param>
        /// <param name="formula">Formula value</param>
        private void AddFormula(FlowLayoutPanel panel, List<Label> panelControls, string formula) {            
            // Every token, operators and numbers included, needs a reference item and its prefix
            // first.
            if (this.cmbSorgente.SelectedItem == null || string.IsNullOrEmpty(objectPrefix)) {
                MessageBox.Show("Sorgente non selezionata.", "Informazione mancante", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Label lbl = new Label();
            bool selectedItemExist = false;
            bool isXPanel = panel.Name.ToLower() == "flpx";
            // check if selected item exist
            if (isXPanel && this.selectedItemX != null) {
                selectedItemExist = true;
                lbl = null;
                lbl = selectedItemX;
            } else if (!isXPanel && this.selectedItemY != null) {
                selectedItemExist = true;
                lbl = null;
                lbl = selectedItemY;
            } else {
                if (isXPanel) {
                    lbl.Name = "CtrlX" + contX;
                    contX++;
                } else {
                    lbl.Name = "CtrlY" + contY;
                    contY++;
                }
            }
            // In the replace case this is the edit itself: the selected label takes the new text.
            lbl.Text = formula;
            if (!selectedItemExist) {
                // A new token gets the standard label from GetPositionPanelControl and is appended
                // to the list and the panel.
                lbl = GetPositionPanelControl(formula);           
                panelControls.Add(lbl);
                panel.Controls.Add(lbl);
                if (isXPanel) {
                    this.lastLabelAddedOnX = lbl;
                } else {
                    this.lastLabelAddedOnY = lbl;
                }
                // After an operand the operators appear, after an operator the operands: e.g.
                // "Box1.X" then shows + - * /, and "+" then shows X, Y, W, H and the number
                // button.
                this.ShowButtons(isXPanel, !RelativePositionHelper.IsOperatorFormula(formula));
            } else {
                // When replacing, the same kind of buttons stays visible, so a selected operator
                // can only become another operator and an operand another operand.
                this.ShowButtons(isXPanel, RelativePositionHelper.IsOperatorFormula(formula));
            }
        }

        /// <summary>
        /// Get a label and set properties
        /// </summary>
        /// <param name="formula">Formula value</param>
        /// <returns></returns>
        private Label GetPositionPanelControl(string formula) {
            // Control properties
            Label lbl = new Label();
            // Each token label is self-sizing and wired for selection, hover highlighting and
            // deletion.
            lbl.Text = formula;
            lbl.Cursor = Cursors.Hand;
            lbl.AutoSize = true;
            lbl.Click += new EventHandler(LabelOnPanel_Click);
            lbl.MouseHover += new EventHandler(LabelOnPanel_MouseHover);
            lbl.MouseLeave += new EventHandler(LabelOnPanel_MouseLeave);
            // Add context menu strip
            ContextMenuStrip cms = new ContextMenuStrip();
            cms.Items.Add("Elimina ");
            cms.Items[0].Click += new EventHandler(this.toolElimina_ItemClicked);
            lbl.ContextMenuStrip = cms;
            return lbl;
        }
        #endregion

        #region [ Event Handlers ]
        /// <summary>
        /// Click a item from panel
        /// </summary>
        #region [ Events for Dynamic controls on Panel]
        private void LabelOnPanel_Click(object sender, EventArgs e) {
            // Selection is kept per panel; the panel is found from the label's parent name.
            Label lblSender = (Label)sender;
            Label lblSelected = null;
            bool isXPanel = lblSender.Parent.Name.ToLower() == "flpx";

            if (isXPanel) {
                lblSelected = this.selectedItemX;
            } else {
                lblSelected = this.selectedItemY;
            }
            // Clicking another label moves the 3D highlight to it; clicking the selected label
            // again clears the selection.
            if (lblSelected != null) {
                lblSelected.BorderStyle = BorderStyle.None;
                lblSelected.Refresh();
                if (lblSelected != lblSender) {
                    lblSelected = lblSender;
                    lblSelected.BorderStyle = BorderStyle.Fixed3D;
                } else {
                    lblSelected = null;
                }
            } else {
                lblSelected = lblSender;
                lblSelected.BorderStyle = BorderStyle.Fixed3D;
            }

            if (isXPanel) {
                this.selectedItemX = lblSelected;
            } else {
                this.selectedItemY = lblSelected;
            }
            // With a selection the buttons match the selected token's kind, ready for a
            // replacement.
            if (lblSelected != null) {
                this.ShowButtons(isXPanel, RelativePositionHelper.IsOperatorFormula(lblSelected.Text));
            } else {
                // Without a selection the buttons follow the last appended token, i.e. what may be
                // appended next.
                if (isXPanel) {
                    this.ShowButtons(true, !RelativePositionHelper.IsOperatorFormula(this.lastLabelAddedOnX.Text));
                } else {
                    this.ShowButtons(false, !RelativePositionHelper.IsOperatorFormula(this.lastLabelAddedOnY.Text));
                }
            }
        }

        private void LabelOnPanel_MouseHover(object sender, EventArgs e) {
            Label lblSender = (Label)sender;
            // Hover highlight; MouseLeave decides which border to restore.
            lblSender.BorderStyle = BorderStyle.FixedSingle;
        }

        private void LabelOnPanel_MouseLeave(object sender, EventArgs e) {
            Label lblSender = (Label)sender;
            // A label selected on either panel keeps its 3D border after the mouse leaves.
            if (lblSender != this.selectedItemX && lblSender != this.selectedItemY) {
                lblSender.BorderStyle = BorderStyle.None;
            } else {
                lblSender.BorderStyle = BorderStyle.Fixed3D;
            }
        }
        #endregion

        #region [ Drawer controls ]
        /// <summary>
        /// X: handle Buttons events
        /// </summary>
        private void btnXSetX_Click(object sender, EventArgs e) {
            // Reference tokens are the current prefix plus a field name, e.g. prefix "Box1." gives
            // "Box1.X".
            this.AddFormula(this.flpX, this.xPositionControls, objectPrefix + "X");
        }

        private void btnXSetY_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpX, this.xPositionControls, objectPrefix + "Y");
        }

        private void btnXSetW_Click(object sender, EventArgs e) {
            // Adds the reference item's width, e.g. "Box1.Width".
            this.AddFormula(this.flpX, this.xPositionControls, objectPrefix + "Width");
        }

        private void btnXSetH_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpX, this.xPositionControls, objectPrefix + "Height");
        }

        private void btnXSetN_Click(object sender, EventArgs e) {
            // The number comes from a dialog and is validated in AddNumberFormula.
            this.AddNumberFormula(this.flpX, this.xPositionControls);
        }

        private void btnXAdd_Click(object sender, EventArgs e) {
            // Operator tokens are plain symbols with no prefix.
            this.AddFormula(this.flpX, this.xPositionControls, "+");
        }

        private void btnXMinus_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpX, this.xPositionControls, "-");
        }

        private void btnXMul_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpX, this.xPositionControls, "*");
        }

        private void btnXDiv_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpX, this.xPositionControls, "/");
        }

        /// <summary>
        /// Clearing X drops the selection, all tokens and the token list, and starts again from the
        /// operand buttons.
        /// </summary>
        private void btnEmptyX_Click(object sender, EventArgs e) {
            this.selectedItemX = null;
            this.flpX.Controls.Clear();
            this.xPositionControls.Clear();
            this.ShowButtons(true, false);
        }

        /// <summary>
        /// Y: handle Buttons events
        /// </summary>
        private void btnYSetX_Click(object sender, EventArgs e) {
            // Same as the X handlers but on the Y formula.
            this.AddFormula(this.flpY, this.yPositionControls, objectPrefix + "X");
        }

        private void btnYSetY_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, objectPrefix + "Y");
        }

        private void btnYSetW_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, objectPrefix + "Width");
        }

        private void btnYSetH_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, objectPrefix + "Height");
        }

        private void btnYSetN_Click(object sender, EventArgs e) {
            this.AddNumberFormula(this.flpY, this.yPositionControls);
        }

        private void btnYAdd_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, "+" );
        }

        private void btnYMinus_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, "-");
        }

        private void btnYMul_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, "*");
        }

        private void btnYDiv_Click(object sender, EventArgs e) {
            this.AddFormula(this.flpY, this.yPositionControls, "/");
        }

        /// <summary>
        /// Clearing Y drops the selection, all tokens and the token list, and shows the operand
        /// buttons again.
        /// </summary>
        private void btnEmptyY_Click(object sender, EventArgs e) {
            this.selectedItemY = null;
            this.flpY.Controls.Clear();
            this.yPositionControls.Clear();
            this.ShowButtons(false, false);
        }

        /// <summary>
        /// Undo callback
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e) {
            // Only informs the host; no tokens or fields are reset here.
            if (CancelPositionSelection != null) {
                CancelPositionSelection(sender, e);
            }
        }

        /// <summary>
        /// Save callback
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            // Checks run in a fixed order and only the first failure is shown: X present, at least
            // one reference token, X complete, Y present, Y complete.
            string warning = string.Empty;            
            if (xPositionControls.Count <= 0) {
                warning = "X non indicata";
            } else {
                // At least one token in X or Y must contain the current prefix, i.e. refer to the
                // reference item.
                if (!this.ExistRelativeParameter()) {
                    warning = "Deve essere presente almeno un parametro (x, y, altezza o larghezza) dell'elemento di riferimento su X o Y.";
                } else if (RelativePositionHelper.IsOperatorFormula(xPositionControls[xPositionControls.Count - 1].Text)) {
                    warning = "X: formula non completa.";
                } else if (yPositionControls.Count <= 0) {
                    warning = "Y non indicata";
                } else if (RelativePositionHelper.IsOperatorFormula(yPositionControls[yPositionControls.Count - 1].Text)) {
                    warning = "Y: formula non completa.";
                }
            }
            if (!string.IsNullOrEmpty(warning)) {
                MessageBox.Show(warning, "Attezione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                // The confirm event is raised only when no warning was produced.
                if (ConfirmPositionSelection != null) {
                    ConfirmPositionSelection(sender, e);
                }
            }
        }

        /// <summary>
        /// Selected item change
        /// </summary>
        private void cmbSorgente_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.cmbSorgente.SelectedItem != null) {
                this.selectedItemKey = this.cmbSorgente.SelectedItem.ToString();                 
                // The local variable shadows the field: the field still holds the old prefix and
                // the local the new one.
                string objectPrefix = GetObjectPrefix(this.selectedItemKey);
                // On the first selection the field is empty and no token is rewritten.
                if(!string.IsNullOrEmpty(this.objectPrefix)){
                    // Update X
                    foreach (var ctrl in this.flpX.Controls) {
                        ((Label)ctrl).Text = ((Label)ctrl).Text.Replace(this.objectPrefix, objectPrefix);
                    }
                    // Update Y
                    foreach (var ctrl in this.flpY.Controls) {
                        ((Label)ctrl).Text = ((Label)ctrl).Text.Replace(this.objectPrefix, objectPrefix);
                    }
                }
                // The field takes the new prefix only after the rewrite, which needs the old
                // value.
                this.objectPrefix = objectPrefix;
            }
        }

        /// <summary>
        /// Change radio check event
        /// </summary>
        private void rbAbs_CheckedChanged(object sender, EventArgs e) {
            if (!_onLoad) {
                // Setting the guard before touching rbRel makes rbRel_CheckedChanged return at
                // once, so the two handlers do not call each other.
                _onLoad = true;
                // Keeps exactly one mode checked before SetPanels reads the radios.
                this.rbRel.Checked = !this.rbAbs.Checked;
                SetPanels();
                _onLoad = false;
            }
        }

        /// <summary>
        /// Change radio check event
        /// </summary>
        private void rbRel_CheckedChanged(object sender, EventArgs e) {
            if (!_onLoad) {
                // Same guard as rbAbs_CheckedChanged, seen from the other radio.
                _onLoad = true;
                this.rbAbs.Checked = !this.rbRel.Checked;
                SetPanels();
                _onLoad = false;
            }
        }

        private void btnSaveAbs_Click(object sender, EventArgs e) {
            float test = 0;
            string warn = string.Empty;
            // float.TryParse without a culture uses the current UI culture, so the decimal
            // separator follows the user's settings.
            if (!float.TryParse(this.txtX.Text, out test)) {
                warn = "X non valida.";
            } else if (!float.TryParse(this.txtY.Text, out test)) {
                warn = "Y non valida.";
            }
            if (!string.IsNullOrEmpty(warn)) {
                MessageBox.Show(warn, "Attezione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                // The X token list is replaced by a single detached label holding the typed value.
                this.xPositionControls.Clear();
                Label lblX = new Label();
                lblX.Text = this.txtX.Text;
                this.xPositionControls.Add(lblX);
                Label lblY = new Label();
                lblY.Text = this.txtY.Text;
                // The Y value is appended to yPositionControls as another detached label.
                this.yPositionControls.Add(lblY);
                // Absolute placement has no reference item, so SourceItemKey reads empty
                // afterwards.
                this.selectedItemKey = string.Empty;
                if (ConfirmPositionSelection != null) {
                    ConfirmPositionSelection(sender, e);
                }
            }
        }

        private void btnUndoAbs_Click(object sender, EventArgs e) {
            // Both Undo buttons raise the same cancel event.
            this.btnUndo_Click(sender, e);
        }
        #endregion
        #region [ Context Menu Strip ]
        private void toolElimina_ItemClicked(object sender, EventArgs e) {
            ToolStripDropDownItem tsmiSender = (ToolStripDropDownItem)sender;

            if (tsmiSender == null) {
                return;
            }

            // The menu's SourceControl is the label the menu was opened on, which is the token to
            // delete.
            ContextMenuStrip cmnuSender = (ContextMenuStrip)tsmiSender.Owner;
            Label ctrlSender = (Label)cmnuSender.SourceControl;
            // Operators take the following token with them, operands the preceding operator, so
            // the remaining tokens still alternate: in "A.X + 10 * 2", deleting "10" or deleting
            // "+" both leave "A.X * 2".
            if (RelativePositionHelper.IsOperatorFormula(ctrlSender.Text)) {
                // Both panels are processed because the label belongs to only one of them; on the
                // other, only the selection is cleared.
                this.RemoveOperatorControl(ctrlSender, this.flpX, this.xPositionControls,this.lastLabelAddedOnX, out selectedItemX);
                this.RemoveOperatorControl(ctrlSender, this.flpY, this.yPositionControls, this.lastLabelAddedOnY, out selectedItemY);
            } else {
                this.RemoveNoOperatorControl(ctrlSender, this.flpX, this.xPositionControls, this.lastLabelAddedOnX, out selectedItemX);
                this.RemoveNoOperatorControl(ctrlSender, this.flpY, this.yPositionControls, this.lastLabelAddedOnY, out selectedItemY);
            }
            // Buttons are recomputed from each panel's new last token, or reset to operands when
            // the panel is empty.
            if (this.flpX.Controls.Count > 0) {
                this.ShowButtons(true, !RelativePositionHelper.IsOperatorFormula(this.flpX.Controls[this.flpX.Controls.Count - 1].Text));
            } else {
                this.ShowButtons(true, false);
            }
            if (this.flpY.Controls.Count > 0) {
                this.ShowButtons(false, !RelativePositionHelper.IsOperatorFormula(this.flpY.Controls[this.flpY.Controls.Count - 1].Text));
            } else {
                this.ShowButtons(false, false);
            }
        }

        private void RemoveOperatorControl(Label ctrl, FlowLayoutPanel panel, List<Label> listPositionControls, Label lastLabel,out Label selectedItem) {
            Label removeNextCtrl = null;
            // Finds the token right after the deleted one; a token in last position has no
            // follower and is removed alone.
            if (panel.Contains(ctrl)) {
                if (panel.Controls[panel.Controls.Count - 1] != ctrl) {
                    int index = 0;
                    foreach(Control item in panel.Controls){
                        if (item == ctrl) {
                            if (panel.Controls[panel.Controls.Count - 1] != item) {
                                removeNextCtrl = (Label)panel.Controls[index + 1];
                            } else {
                                removeNextCtrl = null;
                            }
                            break;
                        }
                        index++;
                    }
                }
            } 
            if (lastLabel == ctrl || (removeNextCtrl != null && lastLabel == removeNextCtrl)) {
                if (panel.Controls.Count > 0) {
                    lastLabel = (Label)panel.Controls[panel.Controls.Count - 1];
                } else {
                    lastLabel = null;
                }
            }
            // The out parameter clears the caller's selection for this panel whatever was deleted.
            selectedItem = null;
            if (listPositionControls.Contains(ctrl)) {
                listPositionControls.Remove(ctrl);
            }
            // Removing the follower after the token keeps the operand/operator alternation.
            if (ctrl != null) {
                panel.Controls.Remove(ctrl);
            }
            if (removeNextCtrl != null) {
                panel.Controls.Remove(removeNextCtrl);
                if (listPositionControls.Contains(removeNextCtrl)) {
                    listPositionControls.Remove(removeNextCtrl);
                }
            }
        }

        private void RemoveNoOperatorControl(Label ctrl, FlowLayoutPanel panel, List<Label> listPositionControls, Label lastLabel, out Label selectedItem) {
            Label removePrevCtrl = null;
            if (panel.Contains(ctrl)) {
                // A leading operand has no preceding operator, so it is removed with the operator
                // after it: in "A.X + 10", deleting "A.X" leaves "10".
                if (panel.Controls[0] == ctrl) {// is first element
                    this.RemoveOperatorControl(ctrl, panel, listPositionControls,lastLabel, out selectedItem);
                    return;
                }
                int index = 0;
                // The loop leaves removePrevCtrl on the token just before the deleted one.
                foreach (Control item in panel.Controls) {
                    if (item == ctrl) {
                        break;
                    }
                    removePrevCtrl = (Label)item;
                    index++;
                }
            }
                       
            if (lastLabel == ctrl || (removePrevCtrl != null && lastLabel == removePrevCtrl)) {
                if (panel.Controls.Count > 0) {
                    lastLabel = (Label)panel.Controls[panel.Controls.Count-1];
                } else {
                    lastLabel = null;
                }
            }
            selectedItem = null;
            if (listPositionControls.Contains(ctrl)) {
                listPositionControls.Remove(ctrl);
            }

            if (ctrl != null) {
                panel.Controls.Remove(ctrl);
            }
            // The preceding operator goes with the operand, e.g. deleting "10" from "A.X + 10"
            // leaves "A.X".
            if (removePrevCtrl != null) {
                panel.Controls.Remove(removePrevCtrl);
                if (listPositionControls.Contains(removePrevCtrl)) {
                    listPositionControls.Remove(removePrevCtrl);
                }
            }
        }
        #endregion

        #region [ Eventi su Layout ]
        /// <summary>
        /// Builds the prefix that starts every reference token, e.g. "Box1" gives "Box1.".
        /// </summary>
        private string GetObjectPrefix(string id) {
            return string.Format("{0}.",id);
        }

        /// <summary>
        /// On Load, if a formula panel already holds tokens, that panel shows the operators after
        /// an operand and the operands after an operator.
        /// </summary>
        private void RelativePositionEditorControl_Load(object sender, EventArgs e) {
            if (this.flpX.Controls.Count > 0) {
                this.ShowButtons(true, !RelativePositionHelper.IsOperatorFormula(this.flpX.Controls[this.flpX.Controls.Count - 1].Text));
            }
            if (this.flpY.Controls.Count > 0) {
                this.ShowButtons(false, !RelativePositionHelper.IsOperatorFormula(this.flpY.Controls[this.flpY.Controls.Count - 1].Text));
            }
        }

        private void SetPanels() {
            // Shows the group of the checked mode and hides the other.
            this.pnlAbs.Visible = rbAbs.Checked;
            this.pnlRelPar.Visible = rbRel.Checked;
            // Entering absolute mode pre-fills txtX and txtY with the value of each formula.
            if (this.rbAbs.Checked) {
                this.EvaluateFormula(this.flpX, this.txtX);
                this.EvaluateFormula(this.flpY, this.txtY);
            }
            if (this.pnlAbs.Visible) {
                // Centres the radio strip over the visible group with integer division: a 398 wide
                // group and a 398 wide strip give 199 - 199 + 6 = 6.
                this.pnlTop.Left = this.pnlAbs.Width / 2 - this.pnlTop.Width / 2 + 6;
            } else {
                this.pnlTop.Left = this.pnlRelPar.Width / 2 - this.pnlTop.Width / 2 + 6;
            }
            this.Refresh();
            // Lets the host react to the size change after the visible group is switched.
            if (this.OnRefresh != null) {
                OnRefresh(this, new EventArgs() { });
            }
        }

        /// <summary>
        /// Turns the token labels into a plain arithmetic string and writes its evaluated value
        /// into resultBox.
        /// </summary>
        private void EvaluateFormula(Panel controlPanel, TextBox resultBox) {
            string formula = string.Empty;
            if (controlPanel.Controls.Count > 0) {
                float floatVal = 0;
                Label label;
                foreach (Control ctrl in controlPanel.Controls) {
                    label = (Label)ctrl;
                    // Operators and numbers are copied as they are.
                    if (RelativePositionHelper.IsOperatorFormula(ctrl.Text)) {
                        formula += label.Text;
                    } else if (RelativePositionHelper.IsNumericFormula(ctrl.Text, out floatVal)) {
                        formula += label.Text;
                    } else {
                        // Reference tokens lose the current prefix and are matched
                        // case-insensitively, e.g. "Box1.Width" becomes "width" and then the
                        // ParentWIDTH value; a token with another prefix matches no case and adds
                        // nothing.
                        switch (ctrl.Text.Replace(this.objectPrefix,"").Trim().ToLower()) {
                            case "x":
                                formula += this.ParentX.ToString(CultureInfo.InvariantCulture);
                                break;
                            case "y":
                                formula += this.ParentY.ToString(CultureInfo.InvariantCulture);
                                break;
                            case "width":
                                formula += this.ParentWIDTH.ToString(CultureInfo.InvariantCulture);
                                break;
                            case "height":
                                formula += this.ParentHEIGHT.ToString(CultureInfo.InvariantCulture);
                                break;
                        }
                    }
                }
            }
            // For tokens "Box1.X", "+", "10" and ParentX 50 the string is "50+10"; an empty
            // formula leaves the text box unchanged.
            if (!string.IsNullOrEmpty(formula)) {
                Evaluator et = new Evaluator();
                // The result text is written to the box exactly as the Evaluator returns it.
                resultBox.Text = et.Evaluate(formula.Trim());
                et = null;
            }
        }

        /// <summary>
        /// Looks for the current prefix in any token of the X list first and the Y list second,
        /// stopping at the first match.
        /// </summary>
        private bool ExistRelativeParameter() {
            bool exist = false;
            foreach (var ctrl in xPositionControls) {
                if (ctrl.Text.Contains(this.objectPrefix)) {
                    exist = true;
                    break;
                }
            }
            if (!exist) {
                foreach (var ctrl in yPositionControls) {
                    if (ctrl.Text.Contains(this.objectPrefix)) {
                        exist = true;
                        break;
                    }
                }
            }
            return exist;
        }

        #endregion
        #endregion
    }
}
