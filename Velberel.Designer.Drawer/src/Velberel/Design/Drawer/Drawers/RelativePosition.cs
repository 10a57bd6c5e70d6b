/*
 * Position of a shape as two formulas, X and Y, in a unit (pixel or mm): plain numbers, or tokens
 * such as "Box1.X + 10" on the bounds of the shape it is placed relative to. Evaluate gives the
 * position in pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using RendererLib.Template.ExprEvaluator;

namespace Velberel.Design.Drawer.Drawers
{
    public class RelativePosition : IRelativePosition
    {
        public enum PositionUnit
        {
            mm,
            Pixel
        }

        #region fields
        private PositionUnit _unit = PositionUnit.Pixel;
        #endregion

        #region Properties

        public List<string> FormulaX { get; set; } = new List<string>();

        public List<string> FormulaY { get; set; } = new List<string>();

        /// <summary>
        /// Formulas as last given to SetXY, in the unit given there.
        /// </summary>
        public List<string> OriginalFormulaX { get; private set; } = new List<string>();

        public List<string> OriginalFormulaY { get; private set; } = new List<string>();

        public PositionUnit CurrentPositionUnit
        {
            get { return _unit; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Changes the unit and converts the numbers of both formulas to it.
        /// </summary>
        public void SetPositionUnit(string unit)
        {
            var newUnit = (PositionUnit)Enum.Parse(typeof(PositionUnit), unit, true);
            FormulaX = RelativePositionHelper.ConvertFormula(FormulaX, _unit, newUnit);
            FormulaY = RelativePositionHelper.ConvertFormula(FormulaY, _unit, newUnit);
            _unit = newUnit;
        }

        public string GetX()
        {
            return string.Join(RelativePositionHelper.ItemSeparator, FormulaX.Select(x => x.Trim()));
        }

        public string GetY()
        {
            return string.Join(RelativePositionHelper.ItemSeparator, FormulaY.Select(x => x.Trim()));
        }

        /// <summary>
        /// Reads "X ; Y" written in formulaUnit, e.g. "Box1.X + 10 ; Box1.Y".
        /// </summary>
        public void SetXY(string formulaXY, string formulaUnit)
        {
            var parts = formulaXY.Split(new[] { RelativePositionHelper.Separator }, StringSplitOptions.None);
            var unit = (PositionUnit)Enum.Parse(typeof(PositionUnit), formulaUnit, true);
            OriginalFormulaX = RelativePositionHelper.ExtractFormula(parts[0]);
            OriginalFormulaY = RelativePositionHelper.ExtractFormula(parts.Length > 1 ? parts[1] : string.Empty);
            FormulaX = RelativePositionHelper.ConvertFormula(OriginalFormulaX, unit, _unit);
            FormulaY = RelativePositionHelper.ConvertFormula(OriginalFormulaY, unit, _unit);
        }

        /// <summary>
        /// Sets both formulas to the numbers of a position given in pixels.
        /// </summary>
        internal void SetLocation(PointF point)
        {
            FormulaX = new List<string> { RelativePositionHelper.ConvertValueByUnit(point.X, PositionUnit.Pixel, _unit).ToString(CultureInfo.InvariantCulture) };
            FormulaY = new List<string> { RelativePositionHelper.ConvertValueByUnit(point.Y, PositionUnit.Pixel, _unit).ToString(CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// The position in pixels, the references taking their values from parentBounds (pixels).
        /// </summary>
        internal PointF Evaluate(RectangleF parentBounds)
        {
            return new PointF(Evaluate(FormulaX, parentBounds), Evaluate(FormulaY, parentBounds));
        }

        private float Evaluate(List<string> formula, RectangleF parentBounds)
        {
            var expression = string.Empty;
            float value;
            foreach (var item in formula.Select(x => x.Trim()))
            {
                if (RelativePositionHelper.IsOperatorFormula(item) || RelativePositionHelper.IsNumericFormula(item, out value))
                {
                    expression += item.Replace(',', '.');
                    continue;
                }
                switch (RelativePositionHelper.ExtractRelativeValuePart(item).ToLower())
                {
                    case "x":
                        value = parentBounds.X;
                        break;
                    case "y":
                        value = parentBounds.Y;
                        break;
                    case "width":
                        value = parentBounds.Width;
                        break;
                    case "height":
                        value = parentBounds.Height;
                        break;
                    default:
                        value = 0;
                        break;
                }
                value = RelativePositionHelper.ConvertValueByUnit(value, PositionUnit.Pixel, _unit);
                expression += value.ToString(CultureInfo.InvariantCulture);
            }
            var result = float.Parse(new Evaluator().Evaluate(expression), CultureInfo.InvariantCulture);
            return RelativePositionHelper.ConvertValueByUnit(result, _unit, PositionUnit.Pixel);
        }

        #endregion
    }
}
