using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Svg;
using Velberel.TrainTable.CD;
using Velberel.TrainTable.CD.UI;
using Velberel.TrainTable.CD.UI.Help;
using Velberel.TrainTable.CD.UI.SVG.UserControls;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.UI.Dialog;
using Velberel.Utils.Configuration;
using Xunit;
using static Velberel.Tests.Program.ProgramFixture;

namespace Velberel.Tests.Program
{
    /// <summary>
    /// Quadri Orario run from its Main on a data folder, driven through its forms (alone: WinForms and the
    /// settings are shared by the whole test process).
    /// </summary>
    [Collection("WinForms")]
    public class ProgramTests : IDisposable
    {
        private readonly ProgramFixture _data = new ProgramFixture();

        public void Dispose()
        {
            this._data.Dispose();
        }

        private static CdRicerca Main
        {
            get { return Open<CdRicerca>(); }
        }

        private static ucRicerca Ricerca
        {
            get { return Find<ucRicerca>(Main, "ucRicerca1"); }
        }

        private static DataGridView Grid
        {
            get { return Find<DataGridView>(Main, "dgQuadriTrovati"); }
        }

        private static string[] Boards()
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TableNumberAndDirection"].Value.ToString()).ToArray();
        }

        private static bool Started()
        {
            return Main != null && Main.Visible;
        }

        /// <summary>
        /// Closing the main window asks for confirmation: "No" keeps it open, "Sì" closes it.
        /// </summary>
        private static Func<bool>[] Quit(bool refuseFirst)
        {
            List<Func<bool>> steps = new List<Func<bool>>();
            if (refuseFirst)
            {
                steps.Add(() => Post(() => Main.Close()));
                steps.Add(() => Open<frmClose>() != null && Post(() => Click(Find<Button>(Open<frmClose>(), "btnNo"))));
                steps.Add(() =>
                {
                    Assert.True(Main.Visible);
                    return Open<frmClose>() == null;
                });
            }
            steps.Add(() => Post(() => Main.Close()));
            steps.Add(() => Open<frmClose>() != null && Post(() => Click(Find<Button>(Open<frmClose>(), "btnSi"))));
            return steps.ToArray();
        }

        private static Func<bool>[] Steps(params Func<bool>[][] groups)
        {
            return groups.SelectMany(g => g).ToArray();
        }

        [Fact]
        public void StartsOnTheDataFolderAndShowsTheValidityDates()
        {
            Fascicolo expected = new Fascicolo { StartDate = new DateTime(2024, 12, 15), EndDate = new DateTime(2025, 6, 14) };
            RunProgram(Steps(new Func<bool>[]
            {
                Started,
                () =>
                {
                    Assert.Equal("Trentino Alto Adige", Session.Instance.CurrentFascicle.Name);
                    Click(Find<PictureBox>(Main, "pbInviaTuttiQuadri"));
                    Assert.Equal(new[] { "10_A", "10_R", "20_A" }, Boards());
                    Assert.Equal("Risultato della ricerca  per il periodo di validità orario: " + expected.StartDateExtended + " - " + expected.EndDateExtended,
                        Find<Label>(Main, "lblDateValidita").Text);
                    return true;
                }
            }, Quit(false)));
        }

        [Fact]
        public void AMissingDataFolderStopsTheStartWithTheProgramsMessage()
        {
            string missing = Path.Combine(this._data.Folder, "missing");
            this._data.Set("FascicleDataFolder", missing);

            Exception error = Assert.ThrowsAny<Exception>(() => RunProgram(() => true));

            Assert.Equal("Cannot find file " + Path.Combine(missing, ZIP), error.Message);
        }

        [Fact]
        public void FontInstallWithoutAWindowsFontFolderShowsTheErrorAndTheStartGoesOn()
        {
            // EnableFontInstall = 1 and a Fonts folder beside the running executable, as the installer finds it
            string fonts = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Fonts");
            Directory.CreateDirectory(fonts);
            File.WriteAllBytes(Path.Combine(fonts, "Velberel.ttf"), new byte[0]);
            this._data.Set("EnableFontInstall", "1");
            string message = null;
            try
            {
                RunProgram(Steps(new Func<bool>[]
                {
                    () =>
                    {
                        frmException box = Open<frmException>();
                        if (box == null)
                        {
                            return false;
                        }
                        message = Find<Label>(box, "lblMessage").Text;
                        ((Button)box.AcceptButton).PerformClick();
                        return true;
                    },
                    Started
                }, Quit(false)));
            }
            finally
            {
                Directory.Delete(fonts, true);
            }

            Assert.Equal("Errore durante l'installazione dei font aggiuntivi.", message);
        }

        [Fact]
        public void SearchesByStationByBoardNumberAndDirectionAndShowsAll()
        {
            string[] suggested = null;
            RunProgram(Steps(new Func<bool>[]
            {
                Started,
                () =>
                {
                    // a unique station: straight to the results
                    Find<TextBox>(Main, "txtStazione1").Text = "trento";
                    Click(Find<PictureBox>(Main, "pbInviaRicStazione"));
                    Assert.Equal(new[] { "10_A", "10_R", "20_A" }, Boards());
                    Assert.True(Find<Panel>(Main, "pnlRisultati").Visible);
                    ClickLink(Find<LinkLabel>(Main, "llNuovaRicerca"));
                    Assert.True(Find<Panel>(Main, "pnlRicerca").Visible);
                    // an ambiguous one: the suggestion list
                    Find<TextBox>(Main, "txtStazione1").Text = "Verona";
                    return Post(() => Click(Find<PictureBox>(Main, "pbInviaRicStazione")));
                },
                () =>
                {
                    SuggestLocalityForm suggest = Open<SuggestLocalityForm>();
                    if (suggest == null)
                    {
                        return false;
                    }
                    ListBox list = Find<ListBox>(suggest, "lstLocalita");
                    suggested = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "Verona Porta Vescovo";
                    Click(Find<Button>(suggest, "btnOk"));
                    return true;
                },
                () => Open<SuggestLocalityForm>() == null,
                () =>
                {
                    Assert.Equal(new[] { "Verona Porta Nuova", "Verona Porta Vescovo" }, suggested);
                    Assert.Equal("Verona Porta Vescovo", Find<TextBox>(Main, "txtStazione1").Text);
                    Assert.Equal(new[] { "20_A" }, Boards());
                    Assert.Equal("1", Find<Label>(Main, "lblNumRisultati").Text);

                    // board number, then number and direction
                    Click(Find<Button>(Main, "btnIndietro"));
                    Find<TextBox>(Main, "txtNumquadro").Text = "10";
                    Click(Find<PictureBox>(Main, "pbInviaRicNumquadro"));
                    Assert.Equal(new[] { "10_A", "10_R" }, Boards());
                    Click(Find<Button>(Main, "btnIndietro"));
                    Find<TextBox>(Main, "txtNumquadro").Text = "10_R";
                    Click(Find<PictureBox>(Main, "pbInviaRicNumquadro"));
                    Assert.Equal(new[] { "10_R" }, Boards());
                    Click(Find<Button>(Main, "btnIndietro"));
                    Click(Find<PictureBox>(Main, "pbInviaTuttiQuadri"));
                    Assert.Equal(3, Boards().Length);

                    // an empty station field lists every station; cancelling searches nothing
                    ClickLink(Find<LinkLabel>(Main, "llNuovaRicerca"));
                    return Post(() => Click(Find<PictureBox>(Main, "pbInviaRicStazione")));
                },
                () =>
                {
                    SuggestLocalityForm suggest = Open<SuggestLocalityForm>();
                    if (suggest == null)
                    {
                        return false;
                    }
                    Assert.Equal(5, Find<ListBox>(suggest, "lstLocalita").Items.Count);
                    Click(Find<Button>(suggest, "btnAnnulla"));
                    return true;
                },
                () => Open<SuggestLocalityForm>() == null,
                () =>
                {
                    Assert.True(Find<Panel>(Main, "pnlRicerca").Visible);
                    Assert.Equal(3, Boards().Length);
                    return true;
                }
            }, Quit(false)));
        }

        private static frmNewViewer Viewer
        {
            get { return Open<frmNewViewer>(); }
        }

        private static void MouseClick(DrawArea area, PointF page)
        {
            Point at = new Point((int)(page.X * area.Zoom) + area.AutoScrollPosition.X + 2, (int)(page.Y * area.Zoom) + area.AutoScrollPosition.Y + 4);
            Call(area, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            Call(area, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        private static Color PixelAt(DrawArea area, PointF page)
        {
            using (Bitmap bmp = new Bitmap(area.Width, area.Height))
            {
                area.DrawToBitmap(bmp, new Rectangle(Point.Empty, area.Size));
                return bmp.GetPixel((int)(page.X * area.Zoom) + area.AutoScrollPosition.X, (int)(page.Y * area.Zoom) + area.AutoScrollPosition.Y);
            }
        }

        [Fact]
        public void OpensABoardZoomsPansHighlightsANoteAndGoesBackToTheSearch()
        {
            PointF noteCorner = new PointF(NoteGroup.Right - 2, NoteGroup.Top + 2);
            RunProgram(Steps(new Func<bool>[]
            {
                Started,
                () =>
                {
                    Click(Find<PictureBox>(Main, "pbInviaTuttiQuadri"));
                    DataGridViewColumn link = Grid.Columns["TableNumberAndDirection"];
                    return Post(() => Call(Grid, "OnCellContentClick", new DataGridViewCellEventArgs(link.Index, 0)));
                },
                () => Viewer != null && Viewer.Visible && Find<DrawArea>(Viewer, "drawArea").GraphicsList != null,
                () =>
                {
                    DrawArea area = Find<DrawArea>(Viewer, "drawArea");
                    Assert.Equal(2, Field<List<string>>(Viewer, "pages").Count);
                    Assert.Equal("Pagina 1 di 2", Find<Label>(Viewer, "lblPagina").Text);
                    Label title = Find<Label>(Viewer, "lblTitolo");
                    Assert.StartsWith("Quadro 10.A  Verona - Brennero/Brenner (", title.Text);
                    Assert.True(TextRenderer.MeasureText(title.Text, title.Font, new Size(title.Width, 0), TextFormatFlags.WordBreak).Height <= title.Height, "the title shows whole");
                    Assert.Equal(1f, area.Zoom, 3);
                    Assert.Equal(new Size(300, 200), area.AutoScrollMinSize);

                    // zoom in at a point, twice, then out once
                    ucZoom zoom = Find<ucZoom>(Viewer, "ucZoom1");
                    Click(Find<PictureBox>(zoom, "rbZoomIn"));
                    MouseClick(area, new PointF(150, 100));
                    MouseClick(area, new PointF(150, 100));
                    Assert.Equal(1.5f, area.Zoom, 3);
                    Click(Find<PictureBox>(zoom, "rbZoomOut"));
                    MouseClick(area, new PointF(150, 100));
                    Assert.Equal(1.25f, area.Zoom, 3);
                    Click(Find<PictureBox>(zoom, "rbZoomOut"));
                    Assert.Null(area.AutoZoom);

                    // the choice of the list, then the second page and back
                    ComboBox levels = Find<ComboBox>(zoom, "cmbZoom");
                    levels.SelectedIndex = levels.Items.Count - 1;
                    Click(Find<Button>(zoom, "btnZoom"));
                    Assert.Equal(10f, area.Zoom, 3);
                    Click(Find<Button>(Viewer, "btnPaginaSuccessiva"));
                    Assert.Equal("Pagina 2 di 2", Find<Label>(Viewer, "lblPagina").Text);
                    Assert.Contains(area.GraphicsList.Items, i => i.SVGElement.Element is SvgText && ((SvgText)i.SVGElement.Element).Text == "Pagina due");
                    Click(Find<Button>(Viewer, "btnPaginaPrecedente"));

                    // a drag pans the page
                    Point before = area.AutoScrollPosition;
                    Call(area, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 200, 0));
                    Call(area, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 150, 170, 0));
                    Call(area, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 150, 170, 0));
                    Assert.Equal(new Point(before.X - 50, before.Y - 30), area.AutoScrollPosition);

                    // a click on the train highlights its note, a second one highlights it anew
                    levels.SelectedIndex = 2;
                    Click(Find<Button>(zoom, "btnZoom"));
                    Color plain = PixelAt(area, noteCorner);
                    MouseClick(area, TrainLabel);
                    Assert.Equal(area.HighlightBackColor.ToArgb(), PixelAt(area, noteCorner).ToArgb());
                    MouseClick(area, TrainLabel);
                    Assert.Single(area.GraphicsList.Document.Descendants().OfType<SvgRectangle>());
                    Assert.Single(Field<List<string>>(Viewer, "actionGuids"));
                    Assert.NotEqual(plain.ToArgb(), area.HighlightBackColor.ToArgb());

                    Click(Find<Button>(Viewer, "btnTornaRicerca"));
                    return true;
                },
                () =>
                {
                    if (Viewer != null)
                    {
                        return false;
                    }
                    Assert.True(Find<Panel>(Main, "pnlRicerca").Visible);
                    return true;
                }
            }, Quit(false)));
        }

        [Fact]
        public void ShowsTheQuickHelpTheHelpWindowAndTheSupportGuides()
        {
            string guide = Path.Combine(FileManager.GetTempPath(), "Simboli.pdf");
            File.Delete(guide);
            string missing = null;
            RunProgram(Steps(new Func<bool>[]
            {
                Started,
                () =>
                {
                    Click(Find<PictureBox>(Main, "pbHelpSearchByStation"));
                    frmFastHelp help = Open<frmFastHelp>();
                    Assert.Equal("Ricerca per stazione", help.Text);
                    Click(Find<PictureBox>(Main, "pbHelpShowAll"));
                    Assert.Same(help, Open<frmFastHelp>());
                    Assert.Equal("Tutti i quadri", help.Text);
                    Assert.StartsWith("Mostra l'elenco di tutti i quadri", Find<Label>(help, "lblTesto").Text);
                    help.Close();

                    Click(Find<PictureBox>(Main, "pbInviaRicConsultazione"));
                    frmSupport support = Open<frmSupport>();
                    PictureBox[] thumbnails = Find<FlowLayoutPanel>(support, "flowPanelPreview").Controls.OfType<PictureBox>().ToArray();
                    Assert.Equal(6, thumbnails.Length);
                    Assert.Equal(new Size(200, 280), thumbnails[1].Size);
                    return Post(() => Click(thumbnails[1]));
                },
                () =>
                {
                    // no program here opens PDF files, and the window says so
                    Form box = ProgramFixture.MessageBox();
                    if (box == null)
                    {
                        return false;
                    }
                    Assert.Equal("Nessun programma disponibile per aprire il documento selezionato.", MessageText(box));
                    box.Close();
                    return true;
                },
                () =>
                {
                    Assert.Equal("Simboli", File.ReadAllText(guide).Split('(', ')')[1]);
                    Open<frmSupport>().Close();

                    // the Extra menu's help window: its manual setting pointing nowhere gives its message
                    this._data.Set("HelpViewerPDF", "nowhere.pdf");
                    return Post(() => Extra(Ricerca, "&Help"));
                },
                () => Open<frmHelpExtra>() != null && Post(() => Click(Find<Button>(Open<frmHelpExtra>(), "btnHelp"))),
                () =>
                {
                    Form box = ProgramFixture.MessageBox();
                    if (box == null)
                    {
                        return false;
                    }
                    missing = MessageText(box);
                    box.Close();
                    return true;
                },
                () =>
                {
                    Assert.Equal("File di documentazione non trovato: " + Path.Combine(Application.StartupPath, "nowhere.pdf"), missing);
                    Assert.Equal("Documentazione di Supporto", Open<frmHelpExtra>().CaptionTitle);
                    Open<frmHelpExtra>().Close();
                    return true;
                }
            }, Quit(false)));
        }

        [Fact]
        public void ShowsInfoSavesTheUpdateOptionsAsksForUpdatesAndConfirmsClosing()
        {
            string config = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MQ_CONFIG.xml";
            string saved = File.Exists(config) ? File.ReadAllText(config) : null;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MQ_CONFIG.xml"), config, true);
            string version = null, validity = null, updates = null, saveMessage = null;
            try
            {
                RunProgram(Steps(new Func<bool>[]
                {
                    Started,
                    () => Post(() => Extra(Ricerca, "Info...")),
                    () =>
                    {
                        frmInfo info = Open<frmInfo>();
                        if (info == null)
                        {
                            return false;
                        }
                        version = Find<Label>(info, "lblVersione").Text;
                        validity = Find<Label>(info, "lblValidita").Text;
                        info.Close();
                        return Post(() => Extra(Ricerca, "Opzioni aggiornamenti..."));
                    },
                    () =>
                    {
                        Opzioni options = Open<Opzioni>();
                        if (options == null)
                        {
                            return false;
                        }
                        Assert.False(Find<CheckBox>(options, "checkBoxDisabilita").Checked);
                        Assert.Equal(30, Find<NumericUpDown>(options, "udMinuti").Value);
                        Find<NumericUpDown>(options, "udMinuti").Value = 12;
                        Find<CheckBox>(options, "checkBoxDisabilita").Checked = true;
                        return Post(() => Click(Find<Button>(options, "btnSalva")));
                    },
                    () =>
                    {
                        // "restart now?": no, the restart script is Windows only
                        Form box = ProgramFixture.MessageBox();
                        if (box == null)
                        {
                            return false;
                        }
                        saveMessage = MessageText(box);
                        box.DialogResult = DialogResult.No;
                        return true;
                    },
                    () =>
                    {
                        Open<Opzioni>().Close();
                        return Post(() => Extra(Ricerca, "Opzioni aggiornamenti..."));
                    },
                    () =>
                    {
                        Opzioni options = Open<Opzioni>();
                        if (options == null)
                        {
                            return false;
                        }
                        Assert.True(Find<CheckBox>(options, "checkBoxDisabilita").Checked);
                        Assert.Equal(12, Find<NumericUpDown>(options, "udMinuti").Value);
                        options.Close();
                        return Post(() => Extra(Ricerca, "Aggiornamenti..."));
                    },
                    () =>
                    {
                        Form box = ProgramFixture.MessageBox();
                        if (box == null)
                        {
                            return false;
                        }
                        updates = MessageText(box);
                        box.Close();
                        return true;
                    }
                }, Quit(true)));

                Assert.StartsWith("Versione ", version);
                Assert.Equal("Validità: " + Session.Instance.CurrentFascicle.StartDateExtended + " - " + Session.Instance.CurrentFascicle.EndDateExtended, validity);
                Assert.StartsWith("Salvataggio eseguito correttamente!", saveMessage);
                Assert.Equal(new[] { "NO", "12" }, XDocument.Load(config).Root.Element("opzioni").Elements().Select(x => x.Value));
                Assert.Equal("Il gestore degli aggiornamenti non è disponibile su questo computer.", updates);
            }
            finally
            {
                if (saved == null)
                {
                    File.Delete(config);
                }
                else
                {
                    File.WriteAllText(config, saved);
                }
            }
        }
    }
}
