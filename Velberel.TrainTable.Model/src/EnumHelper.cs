/*
 * Turns the model's layout and table enums into Italian display labels, and builds ArrayList
 * collections of those labels for selection controls. Each Get...Description method is a switch
 * from one enum to its label. Each list builder wraps label and value pairs by calling the
 * matching description method, so a label changed in a switch also changes in the list. Values a
 * switch does not name fall back either to an empty string or to a fixed label ("Verticale",
 * "Sinistra", "Automatico"), depending on the method. The order in which a builder adds pairs is
 * the order callers receive them.
 */
using System.Collections;
using System.Collections.Generic;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    public class EnumHelper
    {
        /// <summary>
        /// Only Left and Top have labels; any other BindingPosition value yields an empty string
        /// rather than an exception.
        /// </summary>
        public static string GetBindigDescription(BindingPosition position)
        {
            switch (position)
            {
                case BindingPosition.Left:
                    return "Sinistro";
                case BindingPosition.Top:
                    return "Superiore";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Roman and Arabic are the two labelled kinds; any other value gives an empty string.
        /// </summary>
        public static string GetPageNumberTypeDescription(PageNumberType type)
        {
            switch (type)
            {
                case PageNumberType.Roman:
                    return "Numeri Romani";
                case PageNumberType.Arabic:
                    return "Numeri Arabi";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The default repeats the Vertical label, so a value outside the two named cases displays
        /// as "Verticale" rather than blank.
        /// </summary>
        public static string GetOrientationDescription(Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Vertical:
                    return "Verticale";
                case Orientation.Horizontal:
                    return "Orizzontale";
                default:
                    return "Verticale";
            }
        }

        /// <summary>
        /// Six labels, one for each corner or centre of the top and bottom edges; unnamed values
        /// give an empty string.
        /// </summary>
        public static string GetPageNumberAlignDescription(PageNumberAlignment align)
        {
            switch (align)
            {
                case PageNumberAlignment.TopRight:
                    return "Alto a destra";
                case PageNumberAlignment.TopCenter:
                    return "Alto centro";
                case PageNumberAlignment.TopLeft:
                    return "Alto a sinsitra";
                case PageNumberAlignment.BottomRight:
                    return "Basso a destra";
                case PageNumberAlignment.BottomCenter:
                    return "Basso centro";
                case PageNumberAlignment.BottomLeft:
                    return "Basso a sinistra";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Directions not named here give an empty string.
        /// </summary>
        public static string GetTableDirectionDescription(TableDirection direction)
        {
            switch (direction)
            {
                case TableDirection.Going:
                    return "Andata";
                case TableDirection.Return:
                    return "Ritorno";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to the Left label, so any value other than Right displays as "Sinistra".
        /// </summary>
        public static string GetPagePositionDescription(PagePosition position)
        {
            switch (position)
            {
                case PagePosition.Left:
                    return "Sinistra";
                case PagePosition.Right:
                    return "Destra";
                default:
                    return "Sinistra";
            }
        }

        /// <summary>
        /// Falls back to the Auto label, so any value other than Manual displays as "Automatico".
        /// </summary>
        public static string GetLocalityColumnSizeModeDescription(LocalityColumnSizeMode mode)
        {
            switch (mode)
            {
                case LocalityColumnSizeMode.Auto:
                    return "Automatico";
                case LocalityColumnSizeMode.Manual:
                    return "Manuale";
                default:
                    return "Automatico";
            }
        }

        /// <summary>
        /// Each entry is a KeyValuePair&lt;string, object&gt; whose key is the label and whose
        /// value is the enum boxed as object; callers read Value and cast it back to PagePosition.
        /// Left comes first.
        /// </summary>
        public static ArrayList GetListPagePosition()
        {
            ArrayList result = new ArrayList();
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPagePositionDescription(PagePosition.Left), PagePosition.Left));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPagePositionDescription(PagePosition.Right), PagePosition.Right));
            return result;
        }

        /// <summary>
        /// Same pair layout as GetListPagePosition, with Left before Top.
        /// </summary>
        public static ArrayList GetListBinding()
        {
            ArrayList result = new ArrayList();
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetBindigDescription(BindingPosition.Left), BindingPosition.Left));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetBindigDescription(BindingPosition.Top), BindingPosition.Top));
            return result;
        }

        /// <summary>
        /// Roman is listed before Arabic.
        /// </summary>
        public static ArrayList GetListPageNumberType()
        {
            ArrayList result = new ArrayList();
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberTypeDescription(PageNumberType.Roman), PageNumberType.Roman));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberTypeDescription(PageNumberType.Arabic), PageNumberType.Arabic));
            return result;
        }

        /// <summary>
        /// Horizontal is added before Vertical, the reverse of the case order in
        /// GetOrientationDescription.
        /// </summary>
        public static ArrayList GetListOrientation()
        {
            ArrayList orientations = new ArrayList();
            orientations.Add(new KeyValuePair<string, object>(EnumHelper.GetOrientationDescription(Orientation.Horizontal), Orientation.Horizontal));
            orientations.Add(new KeyValuePair<string, object>(EnumHelper.GetOrientationDescription(Orientation.Vertical), Orientation.Vertical));
            return orientations;
        }

        /// <summary>
        /// Lists the top row left to right, then the bottom row left to right, six entries in all.
        /// </summary>
        public static ArrayList GetListPageNumberAlign()
        {
            ArrayList result = new ArrayList();
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.TopLeft), PageNumberAlignment.TopLeft));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.TopCenter), PageNumberAlignment.TopCenter));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.TopRight), PageNumberAlignment.TopRight));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.BottomLeft), PageNumberAlignment.BottomLeft));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.BottomCenter), PageNumberAlignment.BottomCenter));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetPageNumberAlignDescription(PageNumberAlignment.BottomRight), PageNumberAlignment.BottomRight));
            return result;
        }

        /// <summary>
        /// Auto first, then Manual, as label and boxed value pairs.
        /// </summary>
        public static ArrayList GetLisLocalityColumnSizeMode()
        {
            ArrayList result = new ArrayList();
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetLocalityColumnSizeModeDescription(LocalityColumnSizeMode.Auto), LocalityColumnSizeMode.Auto));
            result.Add(new KeyValuePair<string, object>(EnumHelper.GetLocalityColumnSizeModeDescription(LocalityColumnSizeMode.Manual), LocalityColumnSizeMode.Manual));
            return result;
        }

        /// <summary>
        /// Five entries in the order Left, Right, Top, Bottom, Center, each with its label as key.
        /// </summary>
        public static ArrayList GetAlignments()
        {
            ArrayList list = new ArrayList();
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(Alignment.Left), Alignment.Left));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(Alignment.Right), Alignment.Right));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(Alignment.Top), Alignment.Top));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(Alignment.Bottom), Alignment.Bottom));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(Alignment.Center), Alignment.Center));
            return list;
        }

        /// <summary>
        /// Builds a single pair in the same shape as the entries of GetAlignments, for use where
        /// one alignment is needed rather than the whole list.
        /// </summary>
        public static KeyValuePair<string,object> GetAlignment(Alignment alignment)
        {
            return new KeyValuePair<string, object>(EnumHelper.GetAlignmentDescription(alignment),alignment);
        }

        /// <summary>
        /// Any unnamed Alignment value falls back to "Sinistra", the same label as Left.
        /// </summary>
        public static string GetAlignmentDescription(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Left:
                    return "Sinistra";
                case Alignment.Right:
                    return "Destra";
                case Alignment.Top:
                    return "In Alto";
                case Alignment.Bottom:
                    return "In Basso";
                case Alignment.Center:
                    return "Centrato";
                default:
                    return "Sinistra";
            }
        }

        /// <summary>
        /// TextAlign.Auto has no case of its own: it reaches the default and so gets "Automatico",
        /// as does any other unnamed value.
        /// </summary>
        public static string GetTextAlignmentDescription(TextAlign alignment)
        {
            switch (alignment)
            {
                case TextAlign.Center:
                    return "Centrato";
                case TextAlign.Justify:
                    return "Giustificato";
                case TextAlign.Left:
                    return "Sinistra";
                case TextAlign.Right:
                    return "Destra";
                default:
                    return "Automatico";
            }
        }

        /// <summary>
        /// Auto is listed first; its label comes from the default branch of
        /// GetTextAlignmentDescription, not from a dedicated case.
        /// </summary>
        public static ArrayList GetTextAlignment()
        {
            ArrayList list = new ArrayList();
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetTextAlignmentDescription(TextAlign.Auto), TextAlign.Auto));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetTextAlignmentDescription(TextAlign.Center), TextAlign.Center));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetTextAlignmentDescription(TextAlign.Justify), TextAlign.Justify));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetTextAlignmentDescription(TextAlign.Left), TextAlign.Left));
            list.Add(new KeyValuePair<string, object>(EnumHelper.GetTextAlignmentDescription(TextAlign.Right), TextAlign.Right));
            return list;
        }
    }
}
