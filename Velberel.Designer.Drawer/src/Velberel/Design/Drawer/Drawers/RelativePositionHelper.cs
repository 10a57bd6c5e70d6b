/*
 * Helpers for text formulas of relative positions. They split a formula into operand and operator
 * tokens, recognize numbers and the four operators, convert numeric tokens between millimeters and
 * pixels, and take the part after a dot. Separator and ItemSeparator are the joining strings used
 * by the format expression and by converted token lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;

namespace Velberel.Design.Drawer.Drawers
{
    public static class RelativePositionHelper
    {
        /// <summary>
        /// Decimal places kept when pixels are converted to millimeters.
        /// </summary>
        public const int roundDecimalForMM = 2;

        public static string GetFormatExpression()
        {
            // Yields "{0} ; {1}", two placeholders around the separator.
            return "{0} " + Separator + " {1}";
        }

        public static string Separator
        {
            get { return ";"; }
        }

        public static string ItemSeparator
        {
            get { return " "; }
        }

        /// <summary>
        /// True only for a token that is exactly one of + - * /; surrounding spaces make it false.
        /// </summary>
        public static bool IsOperatorFormula(string formula)
        {
            switch (formula)
            {
                case "+":
                case "-":
                case "*":
                case "/":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Commas become dots before invariant parsing, so "1,5" gives 1.5; a token such as "1,000"
        /// likewise becomes "1.000" and gives 1.
        /// </summary>
        public static bool IsNumericFormula(string formula, out float valueN)
        {
            var result = false;
            formula = formula.Replace(',', '.');
            if (float.TryParse(formula, NumberStyles.Any, CultureInfo.InvariantCulture, out valueN))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// With equal units the input list itself is returned untouched. Otherwise each token is
        /// copied with ItemSeparator appended, and numeric tokens are converted and written in
        /// invariant format, so "10" in mm becomes the pixel value for 10 mm followed by a space.
        /// </summary>
        public static List<string> ConvertFormula(List<string> formula, RelativePosition.PositionUnit fromUnit, RelativePosition.PositionUnit toUnit)
        {
            if (fromUnit == toUnit)
                return formula;

            var list = new List<string>();
            float valueNumeric;
            foreach (var item in formula)
            {
                if (IsNumericFormula(item, out valueNumeric) && fromUnit != toUnit)
                {
                    valueNumeric = ConvertValueByUnit(valueNumeric, fromUnit, toUnit);
                    list.Add(valueNumeric.ToString(CultureInfo.InvariantCulture) + ItemSeparator);
                }
                else
                    list.Add(item + ItemSeparator);
            }
            return list;
        }

        /// <summary>
        /// Only mm to Pixel and any other unit to mm change the value; the millimeter result is
        /// rounded to two decimals, the pixel result is not. Equal units or other pairs return the
        /// value unchanged.
        /// </summary>
        public static float ConvertValueByUnit(float value, RelativePosition.PositionUnit fromUnit, RelativePosition.PositionUnit toUnit)
        {
            if (fromUnit != toUnit)
            {
                switch (fromUnit)
                {
                    case RelativePosition.PositionUnit.mm:
                        if (toUnit == RelativePosition.PositionUnit.Pixel)
                        {
                            value = UnitConverter.MillimetersToPixel(value);
                        }
                        break;
                    default:
                        if (toUnit == RelativePosition.PositionUnit.mm)
                        {
                            value = (float)Math.Round(UnitConverter.PixelsToMillimeterF(value), roundDecimalForMM);
                        }

                        break;
                }

            }
            return value;
        }

        /// <summary>
        /// Splits at every + - * / character in order of appearance, trimming tokens and removing
        /// spaces, so "A.x + 10 - 5" yields A.x, +, 10, -, 5. A minus in a negative number is split
        /// off as well, and a leading operator produces an empty first token.
        /// </summary>
        public static List<string> ExtractFormula(string value)
        {
            var formula = new List<string>();

            char[] baseOperators = { '+', '-', '*', '/' };
            var currentFormula = value;
            var operators = currentFormula.ToCharArray().Where(x => baseOperators.Contains(x)).ToList();
            //look for operator
            var id = 0;

            while (!string.IsNullOrEmpty(currentFormula))
            {
                if (operators.Count() > 0)
                {
                    id = currentFormula.IndexOf(operators[0]);
                    formula.Add(currentFormula.Substring(0, id).Trim().Replace(ItemSeparator, ""));
                    formula.Add(operators[0] + "");
                    currentFormula = currentFormula.Substring(id + 1, currentFormula.Length - (id + 1));
                    operators.RemoveAt(0);
                }
                else
                {
                    formula.Add(currentFormula.Trim().Replace(ItemSeparator, ""));
                    currentFormula = string.Empty;
                }
            }

            return formula;
        }

        /// <summary>
        /// Returns the text after the first dot, so "Box.Top" gives "Top"; without a dot the input
        /// is returned as is.
        /// </summary>
        public static string ExtractRelativeValuePart(string formulaComponent)
        {
            var value = formulaComponent;

            var indexSeparator = formulaComponent.IndexOf(".");
            if (indexSeparator >= 0)
            {
                value = formulaComponent.Substring(indexSeparator + 1, formulaComponent.Length - indexSeparator - 1);
            }

            return value;
        }
    }
}
