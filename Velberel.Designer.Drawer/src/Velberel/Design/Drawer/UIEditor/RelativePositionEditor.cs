/*
 * Lets the property grid edit a drawn object's relative position through a modal dialog. EditValue
 * gathers the other shapes in the same container and loads the current parent's bounds into the
 * dialog, converting them to millimetres when that is the position unit. It also loads the stored
 * offsets, then shows the dialog. A save handler relinks the object to the chosen parent and
 * rebuilds the property string, which EditValue returns once the dialog closes. If the dialog
 * closes without a save, the original value comes back.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

using Velberel.Design.Drawer.Drawers;
using ReportFramework.Engine.Abstraction.Utils;
using System.Security.Permissions;

namespace Velberel.Design.Drawer.UIEditor
{
    /// <summary>
    /// Every caller on the stack must hold full trust, or the demand throws a SecurityException
    /// before the editor runs.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class RelativePositionEditor : UITypeEditor
    {
        #region costruttore

        public RelativePositionEditor()
            : base()
        {
        }
        #endregion

        #region override methods

        /// <summary>
        /// Modal makes the grid show an ellipsis button whose click calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            // Only a DrawObject instance with a string value is edited; anything else is handed
            // back unchanged.
            if (!(context.Instance is DrawObject))
                return value;

            if (value.GetType() != typeof(string))
                return value ;

            DrawObject destinationShape = (DrawObject)context.Instance;

            // Without the editor service no dialog can be shown, and the value passes through
            // untouched.
            IWindowsFormsEditorService editorSvc =
                (IWindowsFormsEditorService)provider.GetService
                (typeof(IWindowsFormsEditorService));
            if (editorSvc != null)
            {
                TemplateDesigner.frmRelativePosition frmRelativePosition =
                    new TemplateDesigner.frmRelativePosition();


                // Maps sibling names to ids for the dialog's parent list and leaves out the edited
                // object itself. Sibling names must be unique, because Dictionary.Add throws
                // ArgumentException on a repeated key.
                Dictionary<string, int> vl1 = new Dictionary<string, int>();

                foreach (DrawObject dItem in destinationShape.ParentContainer.GraphicsList.GetItemList())
                    if (dItem.Id != destinationShape.Id)
                        vl1.Add(dItem.Name, dItem.Id);

                if (destinationShape.RelativePositionParent != null)
                {
                    frmRelativePosition.SourceItemKey = destinationShape.RelativePositionParent.Name; 
                    // Parent bounds are filled in only when the parent is a DrawRectangle; for
                    // other parent types this method leaves those dialog fields unset.
                    if (destinationShape.RelativePositionParent is DrawRectangle)
                    {
                        DrawRectangle _rect = (DrawRectangle)destinationShape.RelativePositionParent;
                        frmRelativePosition.ParentX = _rect.Rect.X;
                        frmRelativePosition.ParentY = _rect.Rect.Y;
                        frmRelativePosition.ParentHEIGHT = _rect.Rect.Height;
                        frmRelativePosition.ParentWIDTH = _rect.Rect.Width;



                        switch (destinationShape.CurrentRelativePosition.CurrentPositionUnit)
                        {
                            case RelativePosition.PositionUnit.Pixel:
                                break;
                            // The rectangle is held in pixels, so in mm mode each bound is
                            // converted for display; in pixel mode the values pass through as they
                            // are.
                            case RelativePosition.PositionUnit.mm:

                                frmRelativePosition.ParentX =   UnitConverter.PixelsToMillimeterF(frmRelativePosition.ParentX);
                                frmRelativePosition.ParentY = UnitConverter.PixelsToMillimeterF(frmRelativePosition.ParentY);
                                frmRelativePosition.ParentHEIGHT =UnitConverter.PixelsToMillimeterF(frmRelativePosition.ParentHEIGHT);
                                frmRelativePosition.ParentWIDTH =UnitConverter.PixelsToMillimeterF(frmRelativePosition.ParentWIDTH);

                                break;
                        }

                    }
                }


                frmRelativePosition.SourceItems = vl1;
                frmRelativePosition.DestinationName = destinationShape.Name;
                frmRelativePosition.IsRelativePosition = destinationShape.HasRelativePosition;

                // The stored value has the form "X ; Y", as the save handler writes it. Splitting
                // at the semicolon yields the two offsets.
                if (!String.IsNullOrEmpty(((string)value)))
                {
                    string[] vl = ((string)value).Split(';');

                    frmRelativePosition.PositionX = vl[0].Trim();
                    frmRelativePosition.PositionY = vl[1].Trim();
                }

                // The anonymous handler captures value, so the string it builds becomes
                // EditValue's return value after ShowDialog returns.
                frmRelativePosition.OnSave += new System.EventHandler<EventArgs>(
                    delegate(object s, EventArgs e)
                    {
                        // The link is cleared first, so it stays empty when no item matches the
                        // chosen key or the link is refused. Names are compared trimmed and
                        // lower-cased, and the first match ends the search.
                        destinationShape.RelativePositionParent = null;
                        foreach (DrawObject dItem in destinationShape.ParentContainer.GraphicsList.GetItemList())
                        {
                            if (dItem.Name.Trim().ToLower() == frmRelativePosition.SourceItemKey.Trim().ToLower())
                            {
                                // CanLinkTo decides whether the link is allowed; when it refuses,
                                // the user only sees a warning and the parent stays null.
                                if (destinationShape.CanLinkTo(dItem))
                                    destinationShape.RelativePositionParent = dItem;
                                else
                                    MessageBox.Show("Impossibile effettuare un collegamento, rilevato un riferimento circolare.", "Attezione", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                break;
                            }
                        }


                        // The offsets are rejoined as, for example, "10 ; 20", the same form that
                        // is split above on the next edit.
                        value = frmRelativePosition.PositionX + " ; " + frmRelativePosition.PositionY;

                    });

                // Blocks until the dialog closes, so any OnSave update to value has already
                // happened when the method returns.
                editorSvc.ShowDialog(frmRelativePosition);

            }
            return value;
        }
        /// <summary>
        /// No small preview is painted beside the value in the grid.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
       #endregion

    }
}
