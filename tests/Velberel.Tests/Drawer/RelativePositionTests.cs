using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Velberel.Design.Drawer.Drawers;
using Velberel.Design.Drawer.TemplateDesigner;
using Velberel.Design.Drawer.UIEditor;
using Xunit;

namespace Velberel.Tests.Drawer
{
    [Collection("WinForms")]
    public class RelativePositionTests
    {
        /// <summary>
        /// The property grid's side of RelativePositionEditor: the shape edited and the service
        /// that shows the dialog, on which onShown acts before the dialog is closed.
        /// </summary>
        private class GridContext : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly Action<frmRelativePosition> _onShown;

            public GridContext(object instance, Action<frmRelativePosition> onShown)
            {
                Instance = instance;
                _onShown = onShown;
            }

            public IContainer Container { get { return null; } }
            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(Instance)["Posizione"]; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }

            public DialogResult ShowDialog(Form dialog)
            {
                var failsafe = new Timer { Interval = 10000 };
                failsafe.Tick += (s, e) => { failsafe.Stop(); dialog.Close(); };
                dialog.Shown += (s, e) =>
                {
                    failsafe.Start();
                    _onShown((frmRelativePosition)dialog);
                };
                var result = dialog.ShowDialog();
                failsafe.Dispose();
                return result;
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static RelativePositionEditorControl Control(frmRelativePosition dialog)
        {
            return Field<RelativePositionEditorControl>(dialog, "relativePosition1");
        }

        [Fact]
        public void AShapeIsPlacedByAFormulaOnTheBoundsOfAnother()
        {
            var canvas = new Canvas();
            var rect = new DrawRectangle(canvas, 100, 50, 80, 40);
            var line = new DrawLine(canvas, 0, 0, 10, 5);
            canvas.GraphicsList.Add(rect);
            canvas.GraphicsList.Add(line);

            line.RelativePositionParent = rect;
            line.Posizione = rect.Name + ".X + " + rect.Name + ".Width + 10 ; " + rect.Name + ".Y + " + rect.Name + ".Height / 2";
            Assert.Equal(new[] { 190f, 70f, 200f, 75f }, line.GetLinePoints());
            Assert.Equal(rect.Name + ".X + " + rect.Name + ".Width + 10 ; " + rect.Name + ".Y + " + rect.Name + ".Height / 2", line.Posizione);
            Assert.False(rect.CanLinkTo(line));
            Assert.True(line.CanLinkTo(rect));

            // In millimetres, 25.4 mm being 96 pixels.
            rect.CurrentRelativePosition.SetPositionUnit("mm");
            Assert.Equal("26.46 ; 13.23", rect.Posizione);
            rect.Posizione = "25.4 ; 12.7";
            Assert.Equal(96f, rect.Rect.X, 3);
            Assert.Equal(48f, rect.Rect.Y, 3);
        }

        [Fact]
        public void TheEditorDialogGivesBackARelativeFormulaAndLinksTheShape()
        {
            var canvas = new Canvas();
            var rect = new DrawRectangle(canvas, 100, 50, 80, 40);
            var line = new DrawLine(canvas, 0, 0, 10, 5);
            canvas.GraphicsList.Add(rect);
            canvas.GraphicsList.Add(line);
            line.RelativePositionParent = rect;
            var formula = rect.Name + ".X + 10 ; " + rect.Name + ".Y";
            line.Posizione = formula;

            var context = new GridContext(line, dialog => Field<Button>(Control(dialog), "btnSave").PerformClick());
            var value = new RelativePositionEditor().EditValue(context, context, formula);
            Assert.Equal(formula, value);
            Assert.Same(rect, line.RelativePositionParent);
        }

        [Fact]
        public void TheEditorControlGoesOnFromTheFormulasItIsGiven()
        {
            using (var form = new Form())
            {
                var control = new RelativePositionEditorControl();
                control.SourceItems = new Dictionary<string, int> { { "Box1", 1 } };
                control.IsRelativePosition = true;
                control.RelativePositionX = "Box1.X + 10";
                control.RelativePositionY = "Box1.Y";
                control.InitializeLayout();
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();

                // Both formulas end with an operand, so both rows offer the operators.
                Assert.True(Field<Button>(control, "btnXAdd").Visible);
                Assert.False(Field<Button>(control, "btnXSetX").Visible);
                Assert.True(Field<Button>(control, "btnYAdd").Visible);
                Field<Button>(control, "btnYAdd").PerformClick();
                Field<Button>(control, "btnYSetH").PerformClick();
                Assert.Equal("Box1.X + 10", control.RelativePositionX);
                Assert.Equal("Box1.Y + Box1.Height", control.RelativePositionY);
            }
        }

        [Fact]
        public void TheDialogInAbsoluteModeEvaluatesTheFormulasOnTheParent()
        {
            var canvas = new Canvas();
            var rect = new DrawRectangle(canvas, 100, 50, 80, 40);
            var line = new DrawLine(canvas, 0, 0, 10, 5);
            canvas.GraphicsList.Add(rect);
            canvas.GraphicsList.Add(line);
            line.RelativePositionParent = rect;
            line.Posizione = rect.Name + ".X + " + rect.Name + ".Width * 2 ; " + rect.Name + ".Y - 5";

            var context = new GridContext(line, dialog =>
            {
                var control = Control(dialog);
                Field<RadioButton>(control, "rbAbs").Checked = true;
                Field<Button>(control, "btnSaveAbs").PerformClick();
            });
            var value = new RelativePositionEditor().EditValue(context, context, line.Posizione);

            Assert.Equal("260 ; 45", value);
            Assert.Null(line.RelativePositionParent);
            line.Posizione = (string)value;
            Assert.Equal(new PointF(260, 45), line.GetHandle(1));
        }
    }
}
