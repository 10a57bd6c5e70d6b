/*
 * Collects rendering warnings in order of addition and can remove the ones tied to the renderer's
 * current table and page. Warnings added through a renderer record its current table and a
 * one-based page number, RealCurrentPageNr + 1, which RemoveWarnings matches. GetDistinctWarnings
 * drops duplicates using RenderWarning's Equals together with a hash of its ToString text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;

namespace RendererLib.Warnings {
    /// <summary>
    /// Distinct needs the two to agree: warnings that Equals reports as equal must also produce
    /// identical ToString text.
    /// </summary>
    public class RenderWarnigComparer : IEqualityComparer<RenderWarning> {

        public bool Equals(RenderWarning x,RenderWarning y) {
            return x.Equals(y);
        }

        public int GetHashCode(RenderWarning obj) {
            return obj.ToString().GetHashCode();
        }
    }

    public class RenderWarningManager {
        private List<RenderWarning> _warnings;

        public RenderWarningManager() {
            _warnings = new List<RenderWarning>();
        }

        public void AddWarning(RenderWarning warning) {
            _warnings.Add(warning);
        }

        public void AddWarning(RenderWarningType type, Quadro table, string text) {
            RenderWarning warn = new RenderWarning(type, table, text);
            AddWarning(warn);
        }

        public void AddWarning(RenderWarningType type, Quadro table, int pageNumber, string text) {
            RenderWarning warn = new RenderWarning(type, table, pageNumber, text);
            AddWarning(warn);
        }

        public void AddWarning(RenderWarningType type, BaseFascicleRenderer renderer, string text) {
            AddWarning(type, renderer.CurrentTable, (int)renderer.RealCurrentPageNr + 1, text);
        }

        public void RemoveWarnings(RenderWarningType type, BaseFascicleRenderer renderer) {
            for (int i=0;i<_warnings.Count;i++) {
                RenderWarning warn = _warnings[i];
                // The table is compared by reference, so only warnings raised for that same Quadro
                // instance are removed.
                if (warn.Type == type && object.ReferenceEquals(warn.Table, renderer.CurrentTable) && warn.PageNumber == renderer.RealCurrentPageNr + 1) {
                    // Decrementing i offsets RemoveAt shifting the next warning into slot i, so no
                    // entry is skipped.
                    _warnings.RemoveAt(i--);
                }
            }
        }

        public void RemoveWarning(RenderWarning warning) {
            _warnings.Remove(warning);
        }

        public List<RenderWarning> GetDistinctWarnings() {
            return _warnings.Distinct(new RenderWarnigComparer()).ToList();
        }

    }
}
