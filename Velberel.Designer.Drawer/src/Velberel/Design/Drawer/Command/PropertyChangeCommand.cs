/*
 * Records a property changed in the property grid on the selected shapes: undo sets the old
 * value back on each of them, redo the value each had after the change.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velberel.Design.Drawer.Command
{
    internal class PropertyChangeCommand : ICommand
    {
        private readonly ArrayList _objects;
        private readonly PropertyDescriptor _property;
        private readonly object _oldValue;
        private readonly ArrayList _newValues = new ArrayList();

        public PropertyChangeCommand(ArrayList objects, GridItem itemChanged, object oldValue)
        {
            _objects = objects;
            _property = itemChanged.PropertyDescriptor;
            _oldValue = oldValue;
            foreach (var obj in objects)
            {
                _newValues.Add(_property.GetValue(obj));
            }
        }

        #region ICommand Members

        public void Execute()
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                _property.SetValue(_objects[i], _newValues[i]);
            }
        }

        public void UnExecute()
        {
            foreach (var obj in _objects)
            {
                _property.SetValue(obj, _oldValue);
            }
        }

        #endregion
    }
}
