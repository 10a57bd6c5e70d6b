/*
 * Detaches every handler of a control's events and attaches them again later, so that changes made
 * in between raise nothing. The handlers live in the control's Events list under static key
 * objects of the control's classes; the keys are found by reflection on those static fields, by
 * type rather than by name, since the names differ between the .NET and Mono class libraries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Velberel.UI.Utils
{
    public class EventSuppressor
    {
        private readonly Control control;
        private EventHandlerList events;
        private List<KeyValuePair<object, Delegate>> suppressed;

        public EventSuppressor(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// A second call before Resume does nothing.
        /// </summary>
        public void Suppress()
        {
            if (suppressed != null)
                return;

            events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control, null);
            suppressed = new List<KeyValuePair<object, Delegate>>();

            for (Type type = control.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType != typeof(object))
                        continue;

                    object key = field.GetValue(null);
                    Delegate handler = key == null ? null : events[key];
                    if (handler != null)
                    {
                        suppressed.Add(new KeyValuePair<object, Delegate>(key, handler));
                        events.RemoveHandler(key, handler);
                    }
                }
            }
        }

        public void Resume()
        {
            if (suppressed == null)
                return;

            foreach (KeyValuePair<object, Delegate> entry in suppressed)
            {
                events.AddHandler(entry.Key, entry.Value);
            }
            suppressed = null;
        }
    }
}
