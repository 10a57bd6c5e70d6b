using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Velberel.Tests.UI
{
    /// <summary>
    /// Runs WinForms code on its own STA thread, as a program's main thread, and answers the modal
    /// dialogs it opens from a timer on that thread, so that no test waits for a user.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }

    internal static class Ui
    {
        private static Exception failure;

        public static void Run(Action action)
        {
            failure = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { failure = failure ?? ex; }
                finally { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose(); }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the UI thread did not finish");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Once a form of type T is shown, hands it to the answer, which closes it; a failing answer
        /// closes it too and fails the test.
        /// </summary>
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.InvokeRequired);
                if (form == null)
                    return;
                timer.Dispose();
                try { answer(form); }
                catch (Exception ex) { failure = failure ?? ex; form.Close(); }
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A tool strip item, or an item of its drop-downs, of any tool strip inside the control.
        /// </summary>
        public static ToolStripItem Item(Control parent, string name)
        {
            return FindItem(All(parent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()), name);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static ToolStripItem FindItem(IEnumerable<ToolStripItem> items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                ToolStripItem found = dropDown == null ? null : FindItem(dropDown.DropDownItems.Cast<ToolStripItem>(), name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
