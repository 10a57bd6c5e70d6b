/*
 * Makes activator fonts follow the session's current fascicle. The family, size, font and colour
 * getters all read the AllTableFont and AllTableFontColor of the fascicle captured in the
 * constructor, while GetFontFromConfigurationFile still reaches the appSettings values of the base
 * class.
 */
using System;
using System.Drawing;
using System.Resources;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Mapper;
using Velberel.Utils;
using Velberel.Utils.Fonts;

namespace Velberel.TrainTable.Model.Activators
{
    public abstract class EntityFascicleActivator : EntityConfigActivator
    {
        private Fascicolo _currentFascicle;
        public EntityFascicleActivator(object entity)
            : base(entity)
        {
            // Only the fascicle reference is stored and its font is read on every call, so later
            // changes to that fascicle's AllTableFont are picked up.
            _currentFascicle = Session.Instance.CurrentFascicle;
        }

        public abstract override void Activate();

        protected override Font GetFont()
        {
            return _currentFascicle.AllTableFont;
        }

        protected override String GetFontFamily()
        {
            return _currentFascicle.AllTableFont.FontFamily.Name;
        }

        protected override float GetFontSize()
        {
            return _currentFascicle.AllTableFont.Size;
        }

        protected override Color GetFontColor()
        {
            return _currentFascicle.AllTableFontColor;
        }

        /// <summary>
        /// Calls base.GetFontFamily and base.GetFontSize directly rather than base.GetFont. The
        /// base GetFont calls those getters virtually, which would land on the fascicle overrides
        /// above.
        /// </summary>
        protected Font GetFontFromConfigurationFile()
        {
            return FontManager.Instance.GetFont(base.GetFontFamily(), base.GetFontSize(), FontStyle.Regular);
        }
    }
}
