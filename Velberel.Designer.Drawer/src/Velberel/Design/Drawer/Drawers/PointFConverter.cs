/*
 * Shows a PointF in the property grid as "X; Y" and reads it back, the separator being the
 * culture's list separator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Velberel.Design.Drawer.Drawers
{
    public class PointFConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            culture = culture ?? CultureInfo.CurrentCulture;
            var parts = text.Split(culture.TextInfo.ListSeparator[0]);
            if (parts.Length != 2)
            {
                throw new ArgumentException("Formato atteso: X" + culture.TextInfo.ListSeparator + " Y");
            }
            return new PointF(float.Parse(parts[0].Trim(), culture), float.Parse(parts[1].Trim(), culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PointF)
            {
                culture = culture ?? CultureInfo.CurrentCulture;
                var point = (PointF)value;
                return point.X.ToString(culture) + culture.TextInfo.ListSeparator + " " + point.Y.ToString(culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
