/*
 * Supplies the default font family, size and colour for activators, choosing between the AV and
 * Italia appSettings keys by the IsAVType flag of the session's current fascicle. GetFont builds a
 * regular-style font from GetFontFamily and GetFontSize. Both of those read text through
 * GetConfigurationSetting, so a missing key falls back to the constants declared below. The font
 * getters are virtual, and EntityFascicleActivator overrides them.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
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
    public abstract class EntityConfigActivator : EntityActivator
    {
        private const string SECTION_FONTFAMILY_AV = "FontFamilyAV";
        private const string SECTION_FONTSIZE_AV = "FontSizeAV";
        private const string DEFAULT_FONTFAMILY_AV = "Arial";
        private const float DEFAULT_FONTSIZE_AV = 2.1f;

        private const string SECTION_FONTFAMILY_ITALIA = "FontFamilyItalia";
        private const string SECTION_FONTSIZE_ITALIA = "FontSizeItalia";
        private const string DEFAULT_FONTFAMILY_ITALIA = "Arial";
        private const float DEFAULT_FONTSIZE_ITALIA = 1.8f;

        /// <summary>
        /// Copied once in the constructor, so a later change of the session's current fascicle does
        /// not move an existing activator between the AV and Italia settings.
        /// </summary>
        protected bool IsAVType;

        public EntityConfigActivator(object entity)
            : base(entity)
        {
            IsAVType = Session.Instance.CurrentFascicle.IsAVType;
        }

        public abstract override void Activate();

        /// <summary>
        /// Calls GetFontFamily and GetFontSize virtually, so an override of either one also changes
        /// the font returned here.
        /// </summary>
        protected virtual Font GetFont()
        {
            return FontManager.Instance.GetFont(GetFontFamily(), GetFontSize(), FontStyle.Regular);
        }

        protected virtual String GetFontFamily()
        {
            return IsAVType ? GetConfigurationSetting(SECTION_FONTFAMILY_AV, DEFAULT_FONTFAMILY_AV)
                            : GetConfigurationSetting(SECTION_FONTFAMILY_ITALIA, DEFAULT_FONTFAMILY_ITALIA);
        }

        protected virtual float GetFontSize()
        {
            // The setting is text parsed with the invariant culture, so "2.1" gives 2.1 on any
            // machine locale. When the key is missing, the default 2.1f is first formatted to
            // "2.1" and then parsed back. A non-numeric setting makes float.Parse throw
            // FormatException.
            return IsAVType ? float.Parse(GetConfigurationSetting(SECTION_FONTSIZE_AV, DEFAULT_FONTSIZE_AV), CultureInfo.InvariantCulture)
                            : float.Parse(GetConfigurationSetting(SECTION_FONTSIZE_ITALIA, DEFAULT_FONTSIZE_ITALIA), CultureInfo.InvariantCulture);
        }

        protected virtual Color GetFontColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Returns the raw appSettings string when the key exists. Otherwise it formats
        /// defaultValue with the invariant culture, so float defaults come back as strings that
        /// GetFontSize can parse again.
        /// </summary>
        protected string GetConfigurationSetting(string appKey, object defaultValue)
        {
            if (!ConfigurationManager.AppSettings.AllKeys.Contains(appKey))
            {
                return Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
            }
            else return ConfigurationManager.AppSettings[appKey];
        }
    }
}
