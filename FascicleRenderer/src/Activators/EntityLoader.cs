/*
 * Applies rendering settings to timetable model objects: fonts, colors, symbols, alignments and
 * layout limits for a fascicle and its tables, notes, localities, trains, times and symbols.
 * Fascicle-wide values come from appSettings keys, and each key has a built-in default. Whether
 * the fascicle is AV type decides which set of keys and defaults is used. ActivateFascicle should
 * run before the other Activate methods, because they copy the fascicle's AllTableFont through
 * GetFont, and that font is only assigned from configuration there. All members are virtual, so a
 * subclass can change any single setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using Enumerable = System.Linq.Enumerable;

namespace FascicleRenderer.Activators
{
	public class EntityLoader : IEntityLoader
	{
		/// <summary>
		/// The appSettings keys and defaults below are shared by both fascicle types; the AV and
		/// non-AV groups that follow differ only in their keys and defaults.
		/// </summary>
		private const string SECTION_MERGE_LOCALITY_NUMBER = "MergeLocalityNumber";
		private const string SECTION_COLUMN_MAX_WIDTH = "ColumnMaximumWidth";
		private const string SECTION_COLUMN_MIN_WIDTH = "ColumnMinimumWidth";
		private const int DEFAULT_MERGE_LOCALITY_NUMBER = 9;        
		private const float DEFAULT_COLUMN_MAX_WIDTH = 12.0f;
		private const float DEFAULT_COLUMN_MIN_WIDTH = 9.0f;

		/// <summary>
		/// Protected so that subclasses can read the same AV keys and defaults when they override
		/// the font lookups.
		/// </summary>
		protected const string SECTION_FONTFAMILY_AV = "FontFamilyAV";
		protected const string SECTION_FONTSIZE_AV = "FontSizeAV";
		protected const string DEFAULT_FONTFAMILY_AV = "Arial";
		protected const float DEFAULT_FONTSIZE_AV= 2.1f;
		private const string SECTION_COMPRESSION_MAX_TRAIN_AV = "CompressionMaxTrainAV";
		private const int DEFAULT_COMPRESSION_MAX_TRAIN_AV = 16;

		protected const string SECTION_FONTFAMILY_ITALIA = "FontFamilyItalia";
		protected const string SECTION_FONTSIZE_ITALIA = "FontSizeItalia";
		protected const string DEFAULT_FONTFAMILY_ITALIA = "Arial";
		protected const float DEFAULT_FONTSIZE_ITALIA = 1.8f;
		/// <summary>
		/// Compression key read for fascicles that are not AV type.
		/// </summary>
		private const string SECTION_COMPRESSION_MAX_TRAIN_ITALIA = "CompressionMaxTrainDefault";
		private const int DEFAULT_COMPRESSION_MAX_TRAIN_ITALIA = 12;


		/// <summary>
		/// Returns the fascicle-wide table font. Most Activate methods assign this same Font
		/// reference to many elements, so they all render with whatever ActivateFascicle
		/// configured.
		/// </summary>
		protected virtual System.Drawing.Font GetFont(Fascicolo fascicle)
		{
			return fascicle.AllTableFont;
		}

		/// <summary>
		/// The color is read from the fascicle as it is; this class never assigns
		/// AllTableFontColor.
		/// </summary>
		protected virtual System.Drawing.Color GetFontColor(Fascicolo fascicle)
		{
			return fascicle.AllTableFontColor;
		}

		/// <summary>
		/// Combines the configured family and size into a regular-style font obtained from
		/// FontManager.
		/// </summary>
		protected virtual System.Drawing.Font GetFontFromConfig(Fascicolo fascicle)
		{
		    return FontManager.Instance.GetFont(GetFontFamilyFromConfig(fascicle), GetFontSizeFromConfig(fascicle), System.Drawing.FontStyle.Regular);
		}

		/// <summary>
		/// The key is checked against AllKeys before it is read, so an absent key yields the Arial
		/// default instead of a null family name.
		/// </summary>
		protected virtual string GetFontFamilyFromConfig(Fascicolo fascicle)
		{
			if(fascicle.IsAVType)
			{
				if(Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys, SECTION_FONTFAMILY_AV))
				{
					return ConfigurationManager.AppSettings[SECTION_FONTFAMILY_AV];
				}
				return DEFAULT_FONTFAMILY_AV;
			}
			else
			{
				if(Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys, SECTION_FONTFAMILY_ITALIA))
				{
					return ConfigurationManager.AppSettings[SECTION_FONTFAMILY_ITALIA];
				}
				return DEFAULT_FONTFAMILY_ITALIA;
			}
		}

		/// <summary>
		/// Parsed with the invariant culture, so a setting of "2.5" means two and a half on any
		/// machine locale. A malformed value throws instead of falling back. With no key present
		/// the result is 2.1 for AV and 1.8 otherwise.
		/// </summary>
		protected virtual float GetFontSizeFromConfig(Fascicolo fascicle)
		{
			if(fascicle.IsAVType)
			{
				if(Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys, SECTION_FONTSIZE_AV))
				{
					return float.Parse(ConfigurationManager.AppSettings[SECTION_FONTSIZE_AV], CultureInfo.InvariantCulture);
				}
				return DEFAULT_FONTSIZE_AV;
			}
			else
			{
				if(Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys, SECTION_FONTSIZE_ITALIA))
				{
					return float.Parse(ConfigurationManager.AppSettings[SECTION_FONTSIZE_ITALIA], CultureInfo.InvariantCulture);
				}
				return DEFAULT_FONTSIZE_ITALIA;
			}
		}

		/// <summary>
		/// Returns the raw configured string, or the default converted with ToString (the int 9
		/// becomes "9"). The caller parses the result into the type it needs.
		/// </summary>
		protected string GetConfigurationSetting(string appKey, object defaultValue)
		{

			if(Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys, appKey))
			{
				return ConfigurationManager.AppSettings[appKey];
			}
			return defaultValue.ToString();
		}

		#region IEntityLoader Members
		/// <summary>
		/// The two branches differ only in the compression key and default: without a setting, an
		/// AV fascicle gets 16 and any other gets 12. MergeLocalityNumber defaults to 9, and the
		/// column widths default to 12 and 9.
		/// </summary>
		public virtual void ActivateFascicle(Fascicolo fascicle)
		{
			if(fascicle.IsAVType)
			{
				fascicle.AllTableFont = GetFontFromConfig(fascicle);
				fascicle.CompressionMaxTrain = int.Parse(GetConfigurationSetting(SECTION_COMPRESSION_MAX_TRAIN_AV, DEFAULT_COMPRESSION_MAX_TRAIN_AV));
				fascicle.MergeLocalityNumber = int.Parse(GetConfigurationSetting(SECTION_MERGE_LOCALITY_NUMBER, DEFAULT_MERGE_LOCALITY_NUMBER));
				fascicle.ColumnMaximumWidth = float.Parse(this.GetConfigurationSetting(SECTION_COLUMN_MAX_WIDTH, DEFAULT_COLUMN_MAX_WIDTH), System.Globalization.CultureInfo.InvariantCulture);
				fascicle.ColumnMinimumWidth = float.Parse(this.GetConfigurationSetting(SECTION_COLUMN_MIN_WIDTH, DEFAULT_COLUMN_MIN_WIDTH), System.Globalization.CultureInfo.InvariantCulture);
				// Set after AllTableFont, so the page number font picks up the font just loaded
				// from configuration.
				fascicle.PageNumberFont = GetFont(fascicle);	
			}
			else
			{
				fascicle.AllTableFont = GetFontFromConfig(fascicle);
				fascicle.CompressionMaxTrain = int.Parse(GetConfigurationSetting(SECTION_COMPRESSION_MAX_TRAIN_ITALIA, DEFAULT_COMPRESSION_MAX_TRAIN_ITALIA));
				fascicle.MergeLocalityNumber = int.Parse(GetConfigurationSetting(SECTION_MERGE_LOCALITY_NUMBER, DEFAULT_MERGE_LOCALITY_NUMBER));
				fascicle.ColumnMaximumWidth = float.Parse(this.GetConfigurationSetting(SECTION_COLUMN_MAX_WIDTH, DEFAULT_COLUMN_MAX_WIDTH), System.Globalization.CultureInfo.InvariantCulture);
				fascicle.ColumnMinimumWidth = float.Parse(this.GetConfigurationSetting(SECTION_COLUMN_MIN_WIDTH, DEFAULT_COLUMN_MIN_WIDTH), System.Globalization.CultureInfo.InvariantCulture);
				fascicle.PageNumberFont = GetFont(fascicle);	
			}

		}

		/// <summary>
		/// Header fonts are fixed Arial sizes that do not come from configuration. The AV branch
		/// leaves OriginFont unset and hides locality symbols, while the other branch sets an
		/// origin font and shows them.
		/// </summary>
		public virtual void ActivateTable(Fascicolo fascicle, Quadro table)
		{
			if(fascicle.IsAVType)
			{
				table.TableDirectionSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 5.0f, System.Drawing.FontStyle.Bold));
				table.TableDirectionSymbol.FontColor = GetFontColor(fascicle);
				table.TableSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 4.1f, System.Drawing.FontStyle.Regular));
				table.TitleFont = FontManager.Instance.GetFont("Arial", 3.1f, System.Drawing.FontStyle.Bold);
				table.NumberFont = FontManager.Instance.GetFont("Arial", 4.5f, System.Drawing.FontStyle.Bold);

				table.DestinationFont = GetFont(fascicle);
				table.DestinationFontColor = GetFontColor(fascicle);
				table.CompanyFont = GetFont(fascicle);
				table.CompanyFontColor = GetFontColor(fascicle);
				table.KmFont = GetFont(fascicle);
				table.KmFontColor = GetFontColor(fascicle);

				table.ShowLocalitySymbols = false;	
			}
			else
			{
				table.TableDirectionSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 5.0f, System.Drawing.FontStyle.Bold));
				table.TableDirectionSymbol.FontColor = GetFontColor(fascicle);
				table.TableSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 4.1f, System.Drawing.FontStyle.Regular));
				table.TitleFont = FontManager.Instance.GetFont("Arial", 3.1f, System.Drawing.FontStyle.Bold);
				table.NumberFont = FontManager.Instance.GetFont("Arial", 4.5f, System.Drawing.FontStyle.Bold);

				table.OriginFont = GetFont(fascicle);
				table.OriginFontColor = GetFontColor(fascicle);
				table.DestinationFont = GetFont(fascicle);
				table.DestinationFontColor = GetFontColor(fascicle);
				table.CompanyFont = GetFont(fascicle);
				table.CompanyFontColor = GetFontColor(fascicle);
				table.KmFont = GetFont(fascicle);
				table.KmFontColor = GetFontColor(fascicle);

				table.ShowLocalitySymbols = true;		
			}
		}

		/// <summary>
		/// The note symbol and note text both use the fascicle font and color.
		/// </summary>
		public virtual void ActivateNote(Fascicolo fascicle, Note note)
		{
			note.SymbolNote = new Simbolo(GetFont(fascicle));
			note.SymbolNote.FontColor = GetFontColor(fascicle);
			note.NoteFont = GetFont(fascicle);
			note.NoteColor = GetFontColor(fascicle);
		}

		public virtual void ActivateTableLocality(Fascicolo fascicle, TrenoLocalita locality)
		{
			locality.LocalityFont = GetFont(fascicle);
			locality.LocalityFontColor = GetFontColor(fascicle);
			locality.ApSymbol = new Simbolo(GetFont(fascicle));
			// The locality symbol starts from the fascicle font and is then given an italic
			// variant of it, built by FontManager.
			locality.ApSymbol.Font = FontManager.Instance.GetFont(GetFont(fascicle), System.Drawing.FontStyle.Italic);
			locality.ApSymbol.FontColor =GetFontColor(fascicle);
			locality.TableRefFont = GetFont(fascicle);
			locality.TableRefFontColor = GetFontColor(fascicle);
			locality.KmFont = GetFont(fascicle);
			locality.KmFontColor = GetFontColor(fascicle);
		}

		public virtual void ActivateTrainTable(Fascicolo fascicle, TrenoQuadro train)
		{
			train.SymbolTrain = new Simbolo(GetFont(fascicle));
			train.SymbolTrain.FontColor = GetFontColor(fascicle);
			train.TrainNumberFont = GetFont(fascicle);
			train.TrainNumberFontColor = GetFontColor(fascicle);
			// The services font size comes straight from configuration, not from the size of
			// AllTableFont.
			train.ServicesFontSize = GetFontSizeFromConfig(fascicle);
			train.NoteFont = GetFont(fascicle);
			train.NoteFontColor = GetFontColor(fascicle);
			train.OriginFont = GetFont(fascicle);
			train.OriginFontColor = GetFontColor(fascicle);
			train.DestinationFont = GetFont(fascicle);
			train.DestinationFontColor = GetFontColor(fascicle);
		}

		/// <summary>
		/// Puts the time in a blank state: no value, no notes or symbols, no intersection, and a
		/// periodicity symbol in the fascicle font. The time is centered and its notes are
		/// left-aligned.
		/// </summary>
		public virtual void ActivateTrainTime(Fascicolo fascicle, Orario time)
		{
			time.Notes = new List<Note>();
			time.Symbols = new List<Simbolo>();
			time.Value = string.Empty;
			time.Periodicity = new Simbolo(GetFont(fascicle));
			time.Intersection = false;
			time.TimeFont = GetFont(fascicle);
			time.TimeFontColor = GetFontColor(fascicle);
			time.TimeAlignment = Alignment.CENTER;
			time.NoteFont = GetFont(fascicle);
			time.NoteAlignment = Alignment.LEFT;            
		}

		public virtual void ActivateSymbol(Fascicolo fascicle, Simbolo symbol)
		{
			symbol.Font = GetFont(fascicle);
			symbol.FontColor = GetFontColor(fascicle);
		}
		#endregion
	}
}
