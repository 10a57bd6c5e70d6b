/*
 * Text layout helpers that break a string into lines fitting a width, as measured with a given
 * font. SplitInLabels turns each line into a label, stacks the labels downward from (x, y) and
 * sizes the group to the widest line and the total height. SplitInLines splits text on a character
 * and greedily packs the pieces into as few fitting lines as it can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Components;

namespace RendererLib.Renderers.Utils {
    public static class RenderTextUtils {
        public static AbstractGroup SplitInLabels(string word, Font font, Color color, float maxWidth, float x, float y) {
            AbstractGroup grp = new AbstractGroup();
            float height = 0;
            float width = 0;
            if (font.MeasureStringWidth(word) > maxWidth) {
                // A space is inserted before each hyphen to give the line breaker a break point
                // there; each resulting line is trimmed below.
                List<string> lines = word.Replace("-", " -").CalculateTextLines(font, maxWidth);
                for (int i = 0; i < lines.Count; i++) {
                    AbstractLabel lbl = new AbstractLabel(lines[i].Trim());
                    lbl.FontStyle = new FontStyleInfo(font);
                    lbl.FontStyle.ForegroundColor = color;
                    lbl.Location = new PointF(x, y + height);
                    // Each label sits directly under the previous one: y advances by the running
                    // height, while width keeps the widest label.
                    height += lbl.Height;
                    if (width < lbl.Width)
                        width = lbl.Width;
                    grp.Add(lbl);
                }
            } else {
                AbstractLabel lbl = new AbstractLabel(word);
                // Only the single-line case gives its label the name "PageTitle".
                lbl.Name = "PageTitle";
                lbl.FontStyle = new FontStyleInfo(font);
                lbl.FontStyle.ForegroundColor = color;
                lbl.Location = new PointF(x, y);
                width = lbl.Width;
                height = lbl.Height;
                grp.Add(lbl);
            }
            grp.Size = new SizeF(width, height);
            return grp;
        }

        public static string[] SplitInLines(Font font, float maxWidth, string word, char splitChr) {
            string[] parts = word.Split(splitChr);
            return SplitInLines(font, maxWidth, parts).ToArray();
        }

        public static List<string> SplitInLines(Font font, float maxWidth, string[] parts) {
            return SplitInLines(font, maxWidth, parts, 0);
        }

        /// <summary>
        /// Greedy recursive packer: from startIndex it measures every prefix of the remaining parts
        /// joined by spaces, keeps the last one narrower than maxWidth, then recurses from the
        /// first unused part. Example: parts a, bb, ccc where "a bb" fits but "a bb ccc" does not
        /// gives "a bb" with loopIndex 2, then recursion from "ccc".
        /// </summary>
        private static List<string> SplitInLines(Font font, float maxWidth, string[] parts, int startIndex){
            int loopIndex = -1;
            string lastCompose = null;
            for (int i = startIndex + 1; i <= parts.Length; i++) {
                // Joining with spaces would detach a hyphen split off by SplitInLabels, so " -" is
                // collapsed back to "-".
                string leftPartWords = string.Join(" ", parts, startIndex, i - startIndex).Replace(" -", "-");
                if (font.MeasureStringWidth(leftPartWords) < maxWidth) {
                    lastCompose = leftPartWords;
                    loopIndex = i;
                }
            }
            List<string> results = new List<string>();
            // If not even one part fits, it is still emitted on a line of its own and packing
            // resumes with the next part, so an over-wide word cannot stall the recursion.
            if (lastCompose == null) {
                lastCompose = parts[startIndex];
                results.Add(lastCompose);
                if (startIndex + 1 < parts.Length)
                    results.AddRange(SplitInLines(font, maxWidth, parts, startIndex + 1));
            } else {
                results.Add(lastCompose);
                // loopIndex equals parts.Length when everything left fitted, which ends the
                // recursion.
                if (loopIndex < parts.Length)
                    results.AddRange(SplitInLines(font, maxWidth, parts, loopIndex));
            }
            return results;
        }
    }
}
