using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;
using Velberel.Utils.Fonts;
using System.Drawing;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Notes;

namespace FascicleRenderer.Renderers.Notes
{
    /// <summary>
    /// Classe che viene utilizzata per la composizione delle note.
    /// </summary>
    public class NoteRenderer : AbstractRenderer<FascicleRenderer>, INoteRenderer, IGroupableRenderer
    {
        /// <summary>
        /// Simbolo che indica che una word è grassetto.
        /// </summary>
        private const string BOLD_SYMBOL = "<b>";
        
        /// <summary>
        /// Dati per il rendering della nota.
        /// </summary>
        private RenderData _renderData;

        /// <summary>
        /// Inizializza un renderer per le note.
        /// </summary>
        /// <param name="fascicleRenderer">Il generatore di fascicoli.</param>
        /// <param name="renderData">Le informazioni di rendering della nota.</param>
        public NoteRenderer(FascicleRenderer fascicleRenderer, RenderData renderData)
            : base(fascicleRenderer)
        {
            _renderData = renderData;
        }

        /// <summary>
        /// Distruttore della classe.
        /// </summary>
        ~NoteRenderer()
        {
            _renderData = null;
        }

        /// <summary>
        /// Calcola le linee di una nota.
        /// </summary>
        /// <param name="note">Nota da spezzare.</param>
        /// <param name="maxWidth">Larghezza massima.</param>
        /// <returns>Elenco linee della nota.</returns>
        public static List<string> CalculateNoteLines(Note note, float maxWidth)
        {
            List<string> lines = new List<string>();
            string[] originalLines = note.TextNote.Replace("\r\n", "\n").Replace("\r", "").Split('\n');
            StringBuilder sbNoteSymbol = new StringBuilder();
            float usedWidth = TextUtils.MeasureStringWidth(note.SymbolNote.Font, note.SymbolNote.Symbol);

            for (int i = 0; i < originalLines.Length; i++)
            {
                // Se sono su testo, allora...
                foreach (string lStrWord in originalLines[i].Split(' '))
                {
                    string word = lStrWord.Trim();
                    if (!string.IsNullOrEmpty(word))
                    {
                        string cleanWord = word.Replace(BOLD_SYMBOL, "");
                        float wordWidth = TextUtils.MeasureStringWidth(note.NoteFont, cleanWord);    //---> Misura la word
                        if (usedWidth + wordWidth <= maxWidth)  //---> Spazio non pieno
                        {
                            sbNoteSymbol.AppendFormat("{0} ", word);
                            usedWidth += wordWidth;
                        }
                        else //---> Spazio pieno
                        {
                            // Tenta la giustificazione delle parole in maniera sillabica...
                            string[] part = Spell.Hypenate(note.CultureNote, cleanWord);

                            // Determina il numero di caratteri che possono essere inseriti nel limite consentito.
                            // I caratteri vengono ciclati partendo da sinistra poichè i prefissi risultano tendenzialmente più evidenti.
                            string current = null, used = null;
                            for (int j = 1; j <= part.Length; j++)
                            {
                                string front = string.Join(string.Empty, part, j, part.Length - j);
                                string back = string.Join(string.Empty, part, 0, j) + '-';

                                float backwidth = TextUtils.MeasureStringWidth(note.NoteFont, back);
                                if (usedWidth + backwidth > maxWidth)
                                {
                                    break;
                                }

                                used = back;
                                current = front;
                            }

                            // Se l'aggiunta di una porzione di testo eccede il limite della linea, allora il testo non è
                            // aggiunto e viene spostato nella riga successiva.
                            if (string.IsNullOrEmpty(used))
                            {
                                if (sbNoteSymbol.Length > 0)
                                {
                                    sbNoteSymbol.Remove(sbNoteSymbol.Length - 1, 1);
                                    lines.Add(sbNoteSymbol.ToString());
                                }
                                sbNoteSymbol = new StringBuilder(string.Format("{0} ", word));
                                usedWidth = wordWidth;
                            }
                            else
                            {
                                // Il testo viene aggiunto e la valorizzazione è effettuata.
                                if (word.StartsWith(BOLD_SYMBOL))
                                {
                                    used = used.Insert(0, BOLD_SYMBOL);
                                    current = current.Insert(0, BOLD_SYMBOL);
                                }

                                sbNoteSymbol.Append(used);
                                lines.Add(sbNoteSymbol.ToString());
                                sbNoteSymbol = new StringBuilder(string.Format("{0} ", current));
                                usedWidth = TextUtils.MeasureStringWidth(note.NoteFont, current);
                            }
                        }
                    }
                }

                // End Of Line della riga di testo corrente.
                if (sbNoteSymbol.Length > 0)
                {
                    // Rimuove l'ultimo carattere, che è lo spazio aggiunto per
                    // la prossima parola.
                    sbNoteSymbol.Remove(sbNoteSymbol.Length - 1, 1);
                    lines.Add(sbNoteSymbol.ToString());
                    sbNoteSymbol = new StringBuilder();
                    usedWidth = TextUtils.MeasureStringWidth(note.SymbolNote.Font, note.SymbolNote.Symbol);
                }
            }

            if (sbNoteSymbol.Length > 0)
            {
                sbNoteSymbol.Remove(sbNoteSymbol.Length - 1, 1);
                lines.Add(sbNoteSymbol.ToString());
            }

            return lines;
        }

        /// <summary>
        /// Renderizza la nota.
        /// </summary>
        public void Render()
        {
            var lines = _renderData.Lines.ToArray();
            var note = _renderData.Note;

            //Aggiunge il simbolo.
            var symbolComponent = new AbstractLabel(note.SymbolNote.Symbol);
            symbolComponent.FontStyle = new FontStyleInfo(note.SymbolNote.Font);
            symbolComponent.FontStyle.ForegroundColor = note.SymbolNote.FontColor;
            symbolComponent.Location = new PointF(0f, 0f);
            AddComponent(symbolComponent);

            AbstractGroup lineGroup = DrawLine(lines[0], note.NoteFont, note.NoteColor, symbolComponent.Width + 0.1f, 0f, note);
            AddComponents(lineGroup.Items);

            int numOfLinesBase = lines.Length;
            float benchmarkX = _renderData.AlignToSymbol ? symbolComponent.Width + 0.1f : 0f;
            float currY = lineGroup.Height;
            float x = lineGroup.Width;

            for (int i = 1; i < numOfLinesBase; ++i)
            {
                AbstractGroup tempGroup = DrawLine(lines[i], note.NoteFont, note.NoteColor, benchmarkX, currY, note);
                AddComponents(tempGroup.Items);
                currY += tempGroup.Height;
                x = Math.Max(x, tempGroup.Width);
            }

            currY += _renderData.TypeNote == NoteType.Markup ? 0.5f : 0f;

            Size = new SizeF(x, currY);
        }

        /// <summary>
        /// Crea la riga di testo.
        /// </summary>
        /// <param name="line">la linea di testo da renderizzare</param>
        /// <param name="fontLine">il font</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private AbstractGroup DrawLine(string line, Font fontLine, Color colorLine, float x, float y, Note note)
        {
            float maxHeight = 0;
            float usedWidth = x;

            string[] words = line.Split(' ');
            AbstractGroup subGroup = new AbstractGroup();

            foreach (string lword in words)
            {
                AbstractLabel subLabel = new AbstractLabel(line, new FontStyleInfo(fontLine));

                if (lword.StartsWith(BOLD_SYMBOL))
                    subLabel.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont(fontLine, System.Drawing.FontStyle.Bold));
                subLabel.FontStyle.ForegroundColor = colorLine;
                subLabel.Text = lword.Replace(BOLD_SYMBOL, "");
                subLabel.Size = TextUtils.MeasureWord(subLabel.Font, subLabel.Text);
                subLabel.Location = new PointF(usedWidth, y);
                usedWidth = subLabel.X + subLabel.Width + 0.36f;

                if (note.SymbolNote.Font.Name.ToLower() == "infotra1" && note.SymbolNote.Symbol == "r")
                {
                    subLabel.ComponentCode = string.Empty;
                }
                else
                {
                    subLabel.ComponentCode = "N" + note.Id.ToString();
                }

                subGroup.Add(subLabel);
                maxHeight = subLabel.Height;
            }

            subGroup.Size = new SizeF(usedWidth, maxHeight);
            subGroup.Location = new PointF(x, y);
            return subGroup;
        }
        #region IGroupableRenderer Members

        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return MakeGroup();
        }

        #endregion
    }
}
