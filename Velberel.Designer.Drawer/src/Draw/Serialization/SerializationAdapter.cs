/*
 * Converts a GraphicsList of drawn shapes into a storable SerializationObject and back again.
 * SerializeList tags each shape through GraphicSerializationObject.GetFromObject and copies only
 * the fields that kind needs into a flat record. It also stamps the table id and attaches empty
 * screen and print image holders. DeserializeList rebuilds the shapes inside a given container
 * from those records and returns the table id through its out parameter. Lock states travel as
 * booleans through the two private converters.
 */
using System;

#region using declaration

using System.Collections.Generic;
using Draw.Serialization;
using Velberel.Design.Drawer.Drawers;
using System.Drawing;

#endregion

namespace Draw.Serialization
{
    #region classe SerializationAdapter
    [System.Serializable]
    public class SerializationAdapter
    {
        #region metodo Serialize
        /// <summary>
        /// Builds a new SerializationObject and only reads the list. The two image holders are
        /// created with no image, so their Image stays null here.
        /// </summary>
        public static SerializationObject SerializeList(GraphicsList list, decimal idTable)
        {
            SerializationObject retStream = new SerializationObject();
            TableSerializationObject o = new TableSerializationObject();
            ImageSerializationObject screenImg = new ImageSerializationObject();
            ImageSerializationObject printImg = new ImageSerializationObject();

            o.IdTable = idTable;
            retStream.TableInfo = o;
            retStream.PrintImage = printImg;
            retStream.ScreenImage = screenImg;

            List<GraphicSerializationObject> myList = new List<GraphicSerializationObject>();
            for (int i = 0; i < list.Count; i++)
            {
                GraphicSerializationObject obj = new GraphicSerializationObject();
                // The tag chosen here picks the branch below, and each branch casts the shape back
                // to the concrete class that the tag names.
                obj.GraphicType = obj.GetFromObject(list[i]);
                switch (obj.GraphicType)
                {
                    case GraphicObjectType.DrawLine:
                        DrawLine lineToAdd = list[i] as DrawLine;
                        // GetLinePoints is read as X1, Y1, X2, Y2 at indexes 0 to 3, and it is
                        // called once for each coordinate.
                        obj.X1 = lineToAdd.GetLinePoints()[0];
                        obj.Y1 = lineToAdd.GetLinePoints()[1];
                        obj.X2 = lineToAdd.GetLinePoints()[2];
                        obj.Y2 = lineToAdd.GetLinePoints()[3];
                        obj.Spessore = lineToAdd.Spessore;
                        obj.Bloccato = LockToBoolType(lineToAdd.Bloccato);
                        myList.Add(obj);
                        break;

                    case GraphicObjectType.DrawArrow:
                        DrawArrow arrowToAdd = list[i] as DrawArrow;
                        // An arrow is stored as origin, direction and length, so X2 and Y2 keep
                        // their default of 0.
                        obj.Direction = arrowToAdd.Direzione;
                        obj.X1 = arrowToAdd.ArrowOrigin.X;
                        obj.Y1 = arrowToAdd.ArrowOrigin.Y;
                        obj.Spessore = arrowToAdd.Spessore;
                        obj.Lunghezza = arrowToAdd.Lunghezza;
                        obj.Bloccato = LockToBoolType(arrowToAdd.Bloccato);
                        myList.Add(obj);
                        break;

                    case GraphicObjectType.DrawRtfText:
                        DrawRtfText rtfToAdd = list[i] as DrawRtfText;
                        // Rich text keeps its RTF string, border side, bounds and background
                        // colour along with the line width.
                        obj.RtfText = rtfToAdd.Text;
                        obj.Border = rtfToAdd.Bordo;
                        obj.Rectangle = rtfToAdd.Rect;
                        obj.BackColor = rtfToAdd.Sfondo;
                        obj.Spessore = rtfToAdd.Spessore;
                        obj.Bloccato = LockToBoolType(rtfToAdd.Bloccato);
                        myList.Add(obj);
                        break;

                    case GraphicObjectType.DrawRectangle:
                        DrawRectangle rectToAdd = list[i] as DrawRectangle;
                        // The bounds are copied into a fresh RectangleF holding the same four
                        // values.
                        obj.Rectangle = new RectangleF(rectToAdd.Rect.X, rectToAdd.Rect.Y, rectToAdd.Rect.Width,
                            rectToAdd.Rect.Height);
                        obj.Spessore = rectToAdd.Spessore;
                        obj.Bloccato = LockToBoolType(rectToAdd.Bloccato);
                        myList.Add(obj);
                        break;

                    case GraphicObjectType.DrawImage:
                        DrawImage imageToAdd = list[i] as DrawImage;
                        // An image record gets a position and the picture but no Spessore, so that
                        // field stays 0.
                        obj.X1 = imageToAdd.ImagePosition.X;
                        obj.Y1 = imageToAdd.ImagePosition.Y;
                        obj.Image = imageToAdd.Image;

                        obj.Bloccato = LockToBoolType(imageToAdd.Bloccato);
                        myList.Add(obj);
                        break;
                    // Any other tag adds nothing to myList, so that shape is left out of the
                    // result.
                    default:
                        break;
                }
            }

            retStream.GraphicListInfos = myList;
            return retStream;
        }
        #endregion

        #region metodo LockToBoolType
        /// <summary>
        /// Every value other than Lock.No counts as locked. A round trip through BoolToLockType
        /// therefore turns any such value into Lock.Si.
        /// </summary>
        private static bool LockToBoolType(Lock locked)
        {
            return locked == Lock.No ? false : true;
        }
        #endregion

        #region metodo BoolToLockType
        private static Lock BoolToLockType(bool bLocked)
        {
            return bLocked ? Lock.Si : Lock.No;
        }
        #endregion

        #region metodo Deserialize

        /// <summary>
        /// Reads both obj.GraphicListInfos and obj.TableInfo. A freshly constructed
        /// SerializationObject has the list, but its TableInfo is null until it is assigned.
        /// </summary>
        public static GraphicsList DeserializeList(SerializationObject obj, IDrawObjectContainer container, out decimal idTable)
        {
            GraphicsList retList = new GraphicsList();
            List<GraphicSerializationObject> myList =
                obj.GraphicListInfos;

            idTable = obj.TableInfo.IdTable;

            // Records are visited from last to first, so retList.Add receives them in reverse of
            // their stored order. For example, records [line, arrow] are added as arrow, then
            // line.
            for (int i = myList.Count - 1; i >= 0; i--)
            {

                switch (myList[i].GraphicType)
                {
                    case GraphicObjectType.DrawLine:
                        DrawLine lineToAdd = new DrawLine(container, myList[i].X1, myList[i].Y1, myList[i].X2,
                            myList[i].Y2);
                        lineToAdd.Spessore = myList[i].Spessore;
                        lineToAdd.Bloccato = BoolToLockType(myList[i].Bloccato);
                        retList.Add(lineToAdd);
                        break;

                    case GraphicObjectType.DrawArrow:
                        // The arrow constructor takes a Point, so the stored floats are cast to
                        // int and any fraction is dropped: 12.7 becomes 12.
                        DrawArrow arrowToAdd = new DrawArrow(container, new Point((int)myList[i].X1,
                            (int)myList[i].Y1), myList[i].Direction, myList[i].Lunghezza);
                        arrowToAdd.Spessore = myList[i].Spessore;
                        arrowToAdd.Bloccato = BoolToLockType(myList[i].Bloccato);
                        retList.Add(arrowToAdd);
                        break;

                    case GraphicObjectType.DrawRtfText:
                        // Border and text go through the constructor, while width and background
                        // are set afterwards.
                        DrawRtfText rtfToAdd = new DrawRtfText(container, myList[i].Rectangle, myList[i].Border,
                            myList[i].RtfText);
                        rtfToAdd.Spessore = myList[i].Spessore;
                        rtfToAdd.Sfondo = myList[i].BackColor;
                        rtfToAdd.Bloccato = BoolToLockType(myList[i].Bloccato);
                        retList.Add(rtfToAdd);
                        break;

                    case GraphicObjectType.DrawRectangle:
                        DrawRectangle rectToAdd = new DrawRectangle(container,myList[i].Rectangle.X,myList[i].Rectangle.Y,myList[i].Rectangle.Width,myList[i].Rectangle.Height);
                        rectToAdd.Spessore = myList[i].Spessore;
                        rectToAdd.Bloccato = BoolToLockType(myList[i].Bloccato);
                        retList.Add(rectToAdd);
                        break;

                    case GraphicObjectType.DrawImage:
                        // Only position, picture and lock are restored; an image never gets a
                        // Spessore from its record.
                        DrawImage imageToAdd = new DrawImage(container, myList[i].X1, myList[i].Y1,
                            myList[i].Image);
                        imageToAdd.Bloccato = BoolToLockType(myList[i].Bloccato);
                        retList.Add(imageToAdd);
                        break;
                    default:
                        break;
                }

            }

            return retList;
        }
        #endregion
    }
    #endregion
}
