using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Actions;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.SVG;
using Velberel.Data;
using Velberel.TrainTable.CD;
using Velberel.TrainTable.Data.Serialization.DataRecordStructure;
using Velberel.TrainTable.Data.Serialization.Factory;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Serialization;
using Velberel.Utils.Fonts;
using Velberel.Utils.Serialization;

namespace Velberel.Tests.Program
{
    /// <summary>
    /// A data folder as the export writes it (fascicle.bin, the finder and locality tables, a board's data and
    /// SVG pages made by the report framework's SVG engine, the support guides, all in QuadriOrario.zip), the
    /// settings pointing the program at it, and the means to drive the program's forms.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public const string ZIP = "QuadriOrario.zip";
        public static readonly PointF TrainLabel = new PointF(20, 20);
        public static readonly RectangleF NoteGroup = new RectangleF(10, 100, 200, 20);

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "quadri-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> _saved = new Dictionary<string, string>();

        public ProgramFixture()
        {
            Directory.CreateDirectory(this.Folder);
            FascicleSerializer writer = new FascicleSerializer(this.Folder);
            writer.Context.ZipFileName = ZIP;
            string[] names = { "Verona Porta Nuova", "Verona Porta Vescovo", "Trento", "Bolzano/Bozen", "Brennero/Brenner" };
            for (int i = 0; i < names.Length; i++)
            {
                writer.Context.LocalityTable.Add(new LocalityInfo { idLocality = i + 1, Name = names[i], odName = names[i], traffic = '1' });
            }
            writer.Context.TableFinderInfoTable.Add(Board("10", "A", "Verona - Brennero", names[0], names[2], names[3], names[4]));
            writer.Context.TableFinderInfoTable.Add(Board("10", "R", "Brennero - Verona", names[4], names[3], names[2], names[0]));
            writer.Context.TableFinderInfoTable.Add(Board("20", "A", "Verona - Trento", names[1], names[2]));
            writer.SerializeFascicle(new Fascicolo { Name = "Trentino Alto Adige", Type = "TLN", StartDate = new DateTime(2024, 12, 15), EndDate = new DateTime(2025, 6, 14) });

            SerializerFactory factory = new SerializerFactory(writer.Context);
            factory.PrepareMasterXML();
            DataRecord row = new DataRecord();
            row.Add("TABLENAME", "Verona - Brennero/Brenner");
            row.Add("TABLENUMBER", "10");
            factory.SerializeInMasterXML(SerializerType.Table, new List<DataRecord> { row });
            factory.SaveMasterXML(Path.Combine(this.Folder, "10_A_data.xml"));
            SerializationHelper.XMLSerialize(Pages(), Path.Combine(this.Folder, "10_A_svg.xml"));

            foreach (string guide in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "Supporto")))
            {
                File.Copy(guide, Path.Combine(this.Folder, Path.GetFileName(guide)));
            }
            writer.CloseSerializer();

            this.Set("FascicleDataFolder", this.Folder);
            this.Set("FascicleDataFile", ZIP);
        }

        private static TableFinderInfo Board(string number, string direction, string name, params string[] localities)
        {
            return new TableFinderInfo { TableNumber = number, TableDirection = direction, TableName = name, ExportDate = new DateTime(2024, 12, 1), Localities = localities };
        }

        private static AbstractLabel Label(string text, float x, float y)
        {
            return new AbstractLabel(text, new FontStyleInfo(FontManager.Instance.GetFont("Arial", 10))) { Location = new PointF(x, y) };
        }

        /// <summary>
        /// Two 300 x 200 pages: on the first a train whose action highlights note N1, and the note in its group.
        /// </summary>
        private static string[] Pages()
        {
            AbstractLabel train = Label("IC 601", TrainLabel.X, TrainLabel.Y);
            train.ComponentCode = "T1";
            train.AddAction(new AbstractAction(AbstractActionType.HighlightNote, new List<string> { "N1" }, false));
            AbstractGroup group = new AbstractGroup { Location = NoteGroup.Location, Size = NoteGroup.Size };
            AbstractLabel note = Label("1 Non circola la domenica", 0, 2);
            note.ComponentCode = "N1";
            note.ParentGroup = group;
            group.Add(note);

            SVGReportBuilder builder = new SVGReportBuilder(new SizeF(300, 200), false);
            builder.BuildReport(1f, train, group, new AbstractPageBreak(), Label("Pagina due", 20, 220));
            return builder.SvgSource();
        }

        /// <summary>
        /// Sets a setting of the running configuration (null removes it), restored on Dispose. Mono's
        /// configuration system builds the settings anew from its configuration object at each read, and
        /// that object is changed here; once System.Web has taken the configuration over (the table cache
        /// does), the settings it hands out are kept, and they are changed instead.
        /// </summary>
        public void Set(string key, string value)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            if (!this._saved.ContainsKey(key))
            {
                this._saved.Add(key, settings[key]);
            }
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            PropertyInfo property = system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance);
            if (property != null)
            {
                KeyValueConfigurationCollection kept = ((Configuration)property.GetValue(system, null)).AppSettings.Settings;
                kept.Remove(key);
                if (value != null)
                {
                    kept.Add(key, value);
                }
                return;
            }
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            readOnly.SetValue(settings, false, null);
            settings.Remove(key);
            if (value != null)
            {
                settings.Add(key, value);
            }
            readOnly.SetValue(settings, true, null);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, string> setting in this._saved)
            {
                this.Set(setting.Key, setting.Value);
            }
            Directory.Delete(this.Folder, true);
        }

        private static Exception _error;

        /// <summary>
        /// Runs the program's Main and, every 100 ms while its message loop runs (also under modal dialogs),
        /// the current step until it returns true, then the next one. The last step must let the program end.
        /// An error of a step or of a posted action, or a step waiting a minute (an unexpected message box,
        /// whose text the error gives), ends the program: every form open then or later is closed, and the
        /// error is thrown here.
        /// </summary>
        public static void RunProgram(params Func<bool>[] steps)
        {
            _error = null;
            int step = 0;
            bool busy = false;
            DateTime since = DateTime.Now;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (_error == null && DateTime.Now - since > TimeSpan.FromMinutes(1))
                {
                    Form box = MessageBox();
                    _error = new TimeoutException("Step " + step + " waited a minute" + (box == null ? "" : "; message: " + MessageText(box)));
                }
                if (_error != null)
                {
                    // modal dialogs end their loops first (a disposed one may keep its loop running), then the rest
                    List<Form> forms = Application.OpenForms.Cast<Form>().Reverse().ToList();
                    forms.Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    if (!forms.Any(f => f.Modal))
                    {
                        forms.ForEach(f => f.Dispose());
                    }
                    return;
                }
                if (busy || step >= steps.Length)
                {
                    return;
                }
                busy = true;
                try
                {
                    if (steps[step]())
                    {
                        step++;
                        since = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    _error = ex;
                }
                busy = false;
            };
            timer.Start();
            try
            {
                typeof(CdRicerca).Assembly.EntryPoint.Invoke(null, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
            finally
            {
                timer.Dispose();
            }
            if (_error != null)
            {
                throw new Exception("UI step " + step + " failed", _error);
            }
        }

        /// <summary>
        /// Runs the action from the message loop, so that a modal dialog it opens does not stop the steps.
        /// </summary>
        public static bool Post(Action action)
        {
            Open<CdRicerca>().BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    _error = ex;
                }
            }));
            return true;
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        public static Form MessageBox()
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        public static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A click as the control raises it (picture boxes, buttons, link labels).
        /// </summary>
        public static void Click(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        public static void ClickLink(LinkLabel label)
        {
            Call(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
        }

        public static void Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// The Extra menu's entry of the given text, clicked.
        /// </summary>
        public static void Extra(Control ricerca, string text)
        {
            ContextMenuStrip menu = Field<ContextMenuStrip>(ricerca, "contextMenuExtra");
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }
    }
}
