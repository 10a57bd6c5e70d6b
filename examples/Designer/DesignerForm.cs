/*
 * Template designer example: does the part of the template designer (the host of the drawing layer, not in the tree)
 * and no more. One form holds the draw area; buttons that add a rectangle, a line, an arrow and a rich text, undo and
 * redo, edit the selected text in ModificaTesto, open and save; the property grid on the selection (Posizione opens
 * the relative-position editor); the draw area's context menu (cut, copy, paste, delete); the grid of the drawing's
 * shapes with their text and a delete button. A drawing is saved in the form that FascicleRenderer's how-to-consult
 * page reads (parameter TableSample): the base64 of the serialized drawing with its PDF snapshot.
 * Usage: Designer.exe [drawing file]
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Draw.Serialization;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.PDF;
using Velberel.Design.Drawer.Drawers;
using Velberel.UI.ContextMenu;
using Velberel.UI.DataGridView;
using Velberel.UI.DataGridView.Columns;
using Velberel.UI.Editor;
using Velberel.Utils.Serialization;

namespace Designer
{
    public class DesignerForm : Form
    {
        private const string NewText = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Testo\par}";

        private readonly DrawArea _area = new DrawArea { Name = "drawArea", Location = new Point(10, 10), Size = new Size(654, 416) };
        // Sorted by name: Mono's grid, by category, drops Posizione (a property named as its category).
        private readonly PropertyGrid _properties = new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Alphabetical };
        private object _oldValue;
        private readonly ExtendedGridView _shapes = new ExtendedGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowDrop = true, AllowDragAndDropRows = false
        };

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            DesignerForm form = new DesignerForm();
            if (args.Length > 0)
            {
                form.OpenDrawing(args[0]);
            }
            Application.Run(form);
        }

        public DesignerForm()
        {
            Text = "Designer";
            Size = new Size(1100, 650);
            ToolStrip tools = new ToolStrip();
            AddButton(tools, "btnRectangle", "Rettangolo", (s, e) => AddShape(new DrawRectangle(_area, 20, 20, 130, 70)));
            AddButton(tools, "btnLine", "Linea", (s, e) => AddShape(new DrawLine(_area, 20, 110, 150, 110)));
            AddButton(tools, "btnArrow", "Freccia", (s, e) => AddShape(new DrawArrow(_area, new Point(200, 80))));
            AddButton(tools, "btnText", "Testo", (s, e) => AddShape(new DrawRtfText(_area, new RectangleF(200, 110, 200, 60), Bordo.Basso, NewText)));
            tools.Items.Add(new ToolStripSeparator());
            AddButton(tools, "btnUndo", "Annulla", (s, e) => Change(() => _area.GraphicsList.Undo()));
            AddButton(tools, "btnRedo", "Ripeti", (s, e) => Change(() => _area.GraphicsList.Redo()));
            AddButton(tools, "btnEditText", "Modifica testo", (s, e) => EditText());
            tools.Items.Add(new ToolStripSeparator());
            AddButton(tools, "btnOpen", "Apri...", (s, e) => ChooseFile(new OpenFileDialog(), OpenDrawing));
            AddButton(tools, "btnSave", "Salva...", (s, e) => ChooseFile(new SaveFileDialog(), SaveDrawing));

            ExtendedContextMenu menu = new ExtendedContextMenu();
            ToolStripItem cut = menu.Items.Add("Taglia", null, (s, e) => Change(() => _area.GraphicsList.CutSelection()));
            ToolStripItem copy = menu.Items.Add("Copia", null, (s, e) => _area.GraphicsList.CopySelection());
            ToolStripItem paste = menu.Items.Add("Incolla", null, (s, e) => Change(() => _area.GraphicsList.PasteSelection()));
            ToolStripItem delete = menu.Items.Add("Elimina", null, (s, e) => Change(() => _area.GraphicsList.DeleteSelection()));
            menu.Opening += (s, e) =>
            {
                cut.Enabled = copy.Enabled = delete.Enabled = _area.GraphicsList.IsAnythingSelected();
                paste.Enabled = _area.GraphicsList.AreItemsInMemory();
            };
            _area.ContextMenuStrip = menu;
            _area.DoubleClick += (s, e) => EditText();
            _area.ContentChanged += (s, e) => ShowSelection();
            // The value before the change is kept here: Mono's grid gives the new one as OldValue.
            _properties.SelectedGridItemChanged += (s, e) => _oldValue = e.NewSelection == null ? null : e.NewSelection.Value;
            _properties.PropertyValueChanged += (s, e) => Change(() => _area.GraphicsList.PropertyChanged(e.ChangedItem, _oldValue));

            DataGridViewImageButtonColumn deleteColumn = new DataGridViewImageButtonColumn { HeaderText = "Elimina", Width = 50 };
            // Placeholder art for the button.
            Bitmap deleteImage = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(deleteImage))
            {
                g.Clear(Color.IndianRed);
            }
            deleteColumn.ButtonImageNormal = deleteImage;
            // Columns by name: a column dragged by its header is moved as a copy (DataGridViewExtension.SwapColumns).
            _shapes.Columns.Add(new DataGridViewTextBoxColumn { Name = "Oggetto", HeaderText = "Oggetto", ReadOnly = true });
            _shapes.Columns.Add(new DataGridViewRichTextBoxColumn { Name = "Testo", HeaderText = "Testo", ReadOnly = true, Width = 200 });
            _shapes.Columns.Add(deleteColumn);
            _shapes.RowTemplate.Height = 40;
            _shapes.CellClick += Shapes_CellClick;

            Panel sheet = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            sheet.Controls.Add(_area);
            SplitContainer side = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            side.Panel1.Controls.Add(_properties);
            side.Panel2.Controls.Add(_shapes);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill };
            main.Panel1.Controls.Add(sheet);
            main.Panel2.Controls.Add(side);
            Controls.Add(main);
            Controls.Add(tools);
            main.SplitterDistance = 690;
        }

        /// <summary>
        /// Writes the drawing as the how-to-consult page reads it: the serialized drawing with the PDF snapshot of the
        /// sheet (its size in millimetres), in base64.
        /// </summary>
        public void SaveDrawing(string file)
        {
            GraphicsList list = _area.GraphicsList;
            SerializationObject stored = SerializationAdapter.SerializeList(list, 1m);
            SizeF page = new SizeF(UnitConverter.PixelsToMillimeterF(_area.DrawAreaWidth), UnitConverter.PixelsToMillimeterF(_area.DrawAreaHeight));
            using (PDFReportBuilder pdf = new PDFReportBuilder(page, false))
            using (MemoryStream stream = new MemoryStream())
            {
                pdf.BuildReport(1f, list.GetItemList().Select(item => (AbstractComponent)item.ToAbstractGroup(item)).ToArray());
                pdf.Save(stream);
                stored.SerializedPdf = stream.ToArray();
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, stored);
                File.WriteAllText(file, Convert.ToBase64String(stream.ToArray()));
            }
        }

        public void OpenDrawing(string file)
        {
            decimal idTable;
            // read as the how-to-consult page reads its TableSample parameter
            SerializationObject stored = SerializationHelper.BinaryDeSerialize<SerializationObject>(new MemoryStream(Convert.FromBase64String(File.ReadAllText(file))));
            _area.GraphicsList = SerializationAdapter.DeserializeList(stored, _area, out idTable);
            // The shapes read are the drawing's start, not steps to undo.
            _area.GraphicsList.ClearCommandList();
            _area.RefreshContent();
        }

        private static void AddButton(ToolStrip tools, string name, string text, EventHandler click)
        {
            tools.Items.Add(new ToolStripButton(text, null, click, name));
        }

        private void AddShape(DrawObject shape)
        {
            _area.GraphicsList.UnselectAll();
            shape.Selected = true;
            Change(() => _area.GraphicsList.Add(shape));
        }

        private void Change(Action change)
        {
            change();
            _area.RefreshContent();
        }

        private void ChooseFile(FileDialog dialog, Action<string> action)
        {
            dialog.Filter = "Disegno (base64)|*.b64|Tutti i file|*.*";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                action(dialog.FileName);
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Shows the selection in the property grid and in the list of shapes.
        /// </summary>
        private void ShowSelection()
        {
            _properties.SelectedObjects = _area.GraphicsList.GetAllSelected().ToArray();
            _shapes.Rows.Clear();
            foreach (DrawObject shape in _area.GraphicsList.GetItemList())
            {
                DrawRtfText text = shape as DrawRtfText;
                DataGridViewRow row = _shapes.Rows[_shapes.Rows.Add()];
                row.Cells["Oggetto"].Value = shape.Name;
                row.Cells["Testo"].Value = text == null ? null : text.Text;
                row.Tag = shape;
            }
            _shapes.UnselectAll();
            foreach (DataGridViewRow row in _shapes.Rows)
            {
                row.Selected = ((DrawObject)row.Tag).Selected;
            }
        }

        private void Shapes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            _area.GraphicsList.UnselectAll();
            ((DrawObject)_shapes.Rows[e.RowIndex].Tag).Selected = true;
            if (_shapes.Columns[e.ColumnIndex] is DataGridViewImageButtonColumn)
            {
                _area.GraphicsList.DeleteSelection();
            }
            _area.RefreshContent();
        }

        /// <summary>
        /// Edits the selected rich text in ModificaTesto. A DrawRtfText keeps its RTF as it was made, so the edited
        /// text takes the old one's place through the list's delete and add: undo takes the new one away, then brings
        /// the old one back.
        /// </summary>
        private void EditText()
        {
            DrawRtfText text = _area.GraphicsList.GetFirstSelected() as DrawRtfText;
            if (text == null)
            {
                MessageBox.Show(this, "Selezionare un testo.", Text);
                return;
            }
            using (Form dialog = new Form { Text = "Modifica testo", Size = new Size(800, 600), StartPosition = FormStartPosition.CenterParent })
            {
                ModificaTesto editor = new ModificaTesto { Dock = DockStyle.Fill };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
                buttons.Controls.Add(new Button { Text = "Annulla", DialogResult = DialogResult.Cancel });
                buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
                dialog.Controls.Add(editor);
                dialog.Controls.Add(buttons);
                editor.RtfText = text.Text;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                DrawRtfText edited = new DrawRtfText(_area, text.Rect, text.Bordo, editor.RtfText)
                {
                    Sfondo = text.Sfondo, Spessore = text.Spessore, Bloccato = text.Bloccato, Selected = true
                };
                _area.GraphicsList.UnselectAll();
                text.Selected = true;
                _area.GraphicsList.DeleteSelection();
                Change(() => _area.GraphicsList.Add(edited));
            }
        }
    }
}
