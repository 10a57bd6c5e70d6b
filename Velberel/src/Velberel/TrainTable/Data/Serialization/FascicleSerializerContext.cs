/*
 * Holds the state shared by all record serializers: fixed code tables for fonts, cultures and time
 * markers, and lists of notes, parameters, localities, table finders and strings that serializers
 * fill or replace. When constructed it reads the application settings to decide the data folder
 * and whether the data sits in a zip file. Readers then ask it for a file path or an in-memory
 * stream, taken from the zip or from the folder. Static helpers compare file write times with a
 * configured update date to tell whether a stored table is stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.IO;
using Velberel.Utils.Serialization;
using Velberel.Zip;
using Velberel.TrainTable.Data.Serialization.Infos;

namespace Velberel.TrainTable.Data.Serialization
{
    public class FascicleSerializerContext
    {
        #region Protected_fields
        /// <summary>
        /// Token that may appear in the configured folder; InitializeFolder replaces it with the
        /// assembly's directory, so a setting of "{APP_FOLDER}\Data" becomes the Data subfolder
        /// next to the assembly.
        /// </summary>
        protected const string APPLICATION_FOLDER = "{APP_FOLDER}";
        public const string FASCICLEDATAFILE_KEY = "FascicleDataFile";
        public const string FASCICLEDATAFOLDER_KEY = "FascicleDataFolder";
        public const string LAST_UPDATE_DATA_KEY = "LastUpdateData";
        #endregion

        #region Private_fields
        private string _folder;
        private string _zipFileName;
        private DateTime _lastUpdateData;
        /// <summary>
        /// Fixed code tables filled in the constructor: small byte codes map to font and culture
        /// names, and the negative short codes -1 and -2 map to the display strings of the time
        /// value table.
        /// </summary>
        private Dictionary<byte, string> _fontTable;
        private Dictionary<byte, string> _cultureTable;
        private Dictionary<short, string> _timeValueTable;
        private List<DataRecordStructure.NoteInfo> _noteTable;
        private List<DataRecordStructure.ParamInfo> _paramTable;
        private List<DataRecordStructure.LocalityInfo> _localityTable;
		private List<TableFinderInfo> _tableFinderInfoTable;
		private List<string> _stringTable;
        #endregion

        #region Constructor
        public FascicleSerializerContext()
        {
            _fontTable = new Dictionary<byte, string>();
            _fontTable.Add(1, "infotra1");
            _fontTable.Add(2, "infotra2");
            _fontTable.Add(3, "LogoFS");

            _cultureTable = new Dictionary<byte, string>();
            _cultureTable.Add(1, "it-IT");
            _cultureTable.Add(2, "de-DE");

            _timeValueTable = new Dictionary<short, string>();
            _timeValueTable.Add(-1, "|");
            _timeValueTable.Add(-2, "·");

            _noteTable = new List<DataRecordStructure.NoteInfo>();
            _paramTable = new List<DataRecordStructure.ParamInfo>();
            _localityTable = new List<DataRecordStructure.LocalityInfo>();
			_tableFinderInfoTable = new List<TableFinderInfo>();
			_stringTable = new List<string>();
        
            // Both settings are read only here, so later changes to the configuration are not seen
            // by an existing context.
            InitializeFolder();
            InitializeDataFile();
        }
        #endregion

        #region Public_properties
        /// <summary>
        /// True only when the settings gave a non-empty data file name; it decides whether paths
        /// and streams come from the zip or straight from Folder.
        /// </summary>
        public bool IsDataZipFile { get { return !String.IsNullOrEmpty(ZipFileName); } }

        public string ZipFileName { get { return _zipFileName; } set { _zipFileName = value; } }

        /// <summary>
        /// Path.Combine returns ZipFileName alone when it is an absolute path, so the setting may
        /// hold either a name relative to Folder or a full path.
        /// </summary>
        public string ZipFullFileName { get { return Path.Combine(Folder, ZipFileName); } }

        public string Folder { get { return _folder; } set { _folder = value; } }

        public Dictionary<byte, string> FontTable { get { return _fontTable; } }
        
        public Dictionary<byte, string> CultureTable { get { return _cultureTable; } }

        public Dictionary<short, string> TimeValueTable { get { return _timeValueTable; } }

        public List<DataRecordStructure.NoteInfo> NoteTable { get { return _noteTable; } set { _noteTable = value; } }

        public List<DataRecordStructure.ParamInfo> ParametersTable { get { return _paramTable; } set { _paramTable = value; } }

        public List<DataRecordStructure.LocalityInfo> LocalityTable { get { return _localityTable; } set { _localityTable = value; } }
		
		public List<TableFinderInfo> TableFinderInfoTable { get { return _tableFinderInfoTable; } set { _tableFinderInfoTable = value; } }

        public List<string> StringTable { get { return _stringTable; } set { _stringTable = value; } }
        #endregion

		#region Private_methods
        /// <summary>
        /// When the key is missing ZipFileName stays null, and an empty value gives an empty name;
        /// either way IsDataZipFile is false.
        /// </summary>
        private void InitializeDataFile()
        {
            if (ConfigurationManager.AppSettings.AllKeys.Contains(FASCICLEDATAFILE_KEY))
            {
                ZipFileName = ConfigurationManager.AppSettings[FASCICLEDATAFILE_KEY];
            }
        }

        /// <summary>
        /// Three cases: no key uses the assembly's directory, an empty value uses the common
        /// application data folder, and any other value is used after the APP_FOLDER token is
        /// replaced.
        /// </summary>
        private void InitializeFolder()
        {
            if (ConfigurationManager.AppSettings.AllKeys.Contains(FASCICLEDATAFOLDER_KEY))
            {
                if (ConfigurationManager.AppSettings[FASCICLEDATAFOLDER_KEY] == "")
                {
                    Folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                else
                {
                    this.Folder = ConfigurationManager.AppSettings[FASCICLEDATAFOLDER_KEY];
                    this.Folder = this.Folder.Replace(APPLICATION_FOLDER, Path.GetDirectoryName(typeof(FascicleSerializerContext).Assembly.Location));
                }
            }
            else
            {
                this.Folder = Path.GetDirectoryName(typeof(FascicleSerializerContext).Assembly.Location);
            }
        }
		#endregion
		
        #region Public_methods
        /// <summary>
        /// Single throws when no locality, or more than one, has this id, so the table must already
        /// be loaded and free of duplicate ids.
        /// </summary>
        public DataRecordStructure.LocalityInfo GetLocality(int id)
        {
            return LocalityTable.Single(x => x.idLocality == id);
        }
        
        public DataRecordStructure.NoteInfo GetNote(int id)
        {
            return NoteTable.Single(x => x.idNote == id);
        }

        
        /// <summary>
        /// From a zip, the file is extracted into the temp folder and that temp path is returned,
        /// or an empty string if extraction fails; without a zip the path under Folder is returned
        /// and is not checked for existence.
        /// </summary>
        public string GetFullFilePathForDeserialize(string fileName)
        {
            if (this.IsDataZipFile)
            {
                if (ZipCompressionManager.Instance.ExtractFileContainedInZip(
                    fileName, ZipFullFileName, System.IO.Path.GetTempPath())) 
                {
                    return System.IO.Path.Combine(Path.GetTempPath(), fileName);
                }
                else 
                {
                    return String.Empty;
                }
            }
            else
            { return Path.Combine(this.Folder, fileName); }
        }

        /// <summary>
        /// Either way the caller gets a stream positioned at its start; a null from the zip
        /// extraction is passed through unchanged.
        /// </summary>
        public MemoryStream GetStreamForDeserialize(string fileName)
        {
            MemoryStream ms = null;
            if (this.IsDataZipFile)
            {
                ms = ZipCompressionManager.Instance.ExtractFileStreamContainedZip(fileName, ZipFullFileName);
            }
            else
            {
                string fullPath = System.IO.Path.Combine(this.Folder, fileName);
                FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
                ms = new MemoryStream();
                // SetLength sizes the stream's internal buffer to the file length, so GetBuffer
                // returns an array big enough for the file to be read straight into it.
                ms.SetLength(fs.Length);
                fs.Read(ms.GetBuffer(), 0, (Int32)fs.Length);
                ms.Flush();
                fs.Close();
            }
            // Rewinds after the write, so callers read from the first byte.
            if (ms != null) { ms.Seek(0, SeekOrigin.Begin); }
            return ms;
        }
        #endregion

        #region NeedUpdate methods

        /// <summary>
        /// Falls back to a built-in date when the key is absent; the text is read as four digits of
        /// year, two of month and two of day, and a shorter or non-numeric value throws.
        /// </summary>
        private static DateTime GetLastUpdateDate()
        {
            string lud = "20100101";
            if (ConfigurationManager.AppSettings.AllKeys.Contains(FascicleSerializerContext.LAST_UPDATE_DATA_KEY))
            {
                lud = ConfigurationManager.AppSettings[FascicleSerializerContext.LAST_UPDATE_DATA_KEY];
            }
                int year = int.Parse(lud.Substring(0, 4));
                int month = int.Parse(lud.Substring(4, 2));
                int day = int.Parse(lud.Substring(6, 2));
               return new DateTime(year, month, day , 0, 0, 0);

        }

        /// <summary>
        /// A file last written at or after midnight of the configured date counts as current.
        /// </summary>
        public static bool NeedUpdate(string filePath)
        {
            DateTime lastWriteDate = System.IO.File.GetLastWriteTime(filePath);
            return GetLastUpdateDate() > lastWriteDate;
        }

        /// <summary>
        /// Looks in the temp folder, where zipped tables are extracted; a table not found there
        /// always needs an update.
        /// </summary>
        public static bool TableNeedUpdate(string tableName)
        {
            string tablePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), tableName);
            if (System.IO.File.Exists(tablePath))
            {
                DateTime lastWriteDate = System.IO.File.GetLastWriteTime(tablePath);
                return GetLastUpdateDate() > lastWriteDate;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Output always goes under Folder, even when reading is set up to use a zip file.
        /// </summary>
        public string GetFullFilePathForSerialize(string fileName)
        {
            return System.IO.Path.Combine(this.Folder, fileName);
        }

        #endregion
    }
}
