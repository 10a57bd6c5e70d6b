/*
 * Writes a fascicle and its tables to a folder of binary and XML files, optionally zipped, and
 * reads them back. A FascicleSerializerContext holds the folder and the shared lookup tables
 * (localities, notes, strings, table-finder entries) that the serialization steps fill. Export
 * runs OpenSerializer to load localities, SerializeNextTable or SerializeTable for each table,
 * then CloseSerializer to write the shared tables and build the zip; SerializeFascicle writes the
 * fascicle object itself. Database reads go through the DataAccessManager and FascicleLoader that
 * only the two-argument constructor sets. Reading back uses a TableDeserializer, and its errors
 * are rewrapped so the message names the failing table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Model.Loader;
using Velberel.TrainTable.Model.Mapper;
using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Model.Serialization
{
    public class FascicleSerializer
    {
        #region INTERNAL COSTS

        /// <summary>
        /// File names inside the export folder; those with {0} are string.Format patterns filled
        /// with a table name, e.g. "T1" gives "T1_data.xml", "T1_render.xml" or "T1_svg.xml".
        /// </summary>
        public const string FASCICLE_FILENAME = "fascicle.bin";
        public const string TABLE_FILENAME = "{0}_data.xml";
        public const string TABLERENDERERINFO_FILENAME = "{0}_render.xml";
        public const string NOTETABLE_FILENAME = "noteTable.xml";
        public const string LOCALITYTABLE_FILENAME = "localityTable.xml";
        public const string STRINGTABLE_FILENAME = "stringTable.xml";
        public const string TABLEFINDER_FILENAME = "tableFinder.xml";
        public const string SVGTABLE_FILENAME = "{0}_svg.xml";
                
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Names passed to the zip step in CloseSerializer; when null or empty, the zip overload
        /// without a file list is used.
        /// </summary>
        public string[] Files { get; set; }

        private DataAccessManager _dam;
        private FascicleLoader _loader;

        /// <summary>
        /// Shared by every step: serialization methods add to its tables and CloseSerializer writes
        /// them out.
        /// </summary>
        private Velberel.TrainTable.Data.Serialization.FascicleSerializerContext _serilizerContext;
        public Velberel.TrainTable.Data.Serialization.FascicleSerializerContext Context
        {
            get 
            {
                return _serilizerContext;
            }
        }

        public delegate void FascicleProgressEventHandler(object source, EventArgs e);

        #endregion

        #region CTORS

        /// <summary>
        /// Every constructor chains through this one, so the context and the shared deserializer
        /// always exist.
        /// </summary>
        public FascicleSerializer()
        {
            _serilizerContext = new FascicleSerializerContext();
            deserializer = new TableDeserializer();
        }

        public FascicleSerializer(string dir) : this()
        {
            _serilizerContext.Folder = dir;
        }

        /// <summary>
        /// Only this constructor sets _dam and _loader, which OpenSerializer, SerializeNextTable
        /// and SerializeTable use to read from the database.
        /// </summary>
        public FascicleSerializer(DataAccessManager dam, string dir)
            : this(dir)
        {
            _dam = dam;
            _loader = new FascicleLoader(dam);
        }
        /// <summary>
        /// Runs on the finalizer thread when the object is collected, closing the shared
        /// deserializer that DeSerializeTable opens.
        /// </summary>
        ~FascicleSerializer()
        {
            deserializer.CloseDeserializer();
            _serilizerContext = null;
            _loader = null;
        }
        #endregion

        #region SERIALIZATION
        /// <summary>
        /// Serializza le località del fascicolo
        /// </summary>
        /// <param name="fascicle">Fascicolo da esportare</param>
        public void OpenSerializer(Fascicolo fascicle)
        {
            // Reads the fascicle's localities for its Id and Version and adds them to the
            // context's locality table; AddTableFinderInfoEntry later looks names up through the
            // same context, so this call belongs before any table is serialized.
            FascicleGateway gw = new FascicleGateway(_dam);
            List<DataRecord> list = gw.GetLocalities(fascicle.Id, fascicle.Version).GetRecords();
            this.SerializeLocality(list);
        }

        public void CloseSerializer()
        {
            // Writes the four shared tables that earlier steps filled into the context folder,
            // each under its fixed file name.
            SerializationHelper.XMLSerialize<List<Data.Serialization.DataRecordStructure.NoteInfo>>(_serilizerContext.NoteTable, Path.Combine(_serilizerContext.Folder, NOTETABLE_FILENAME));
            SerializationHelper.XMLSerialize<List<Data.Serialization.DataRecordStructure.LocalityInfo>>(_serilizerContext.LocalityTable, Path.Combine(_serilizerContext.Folder, LOCALITYTABLE_FILENAME));
            SerializationHelper.XMLSerialize<List<string>>(_serilizerContext.StringTable, Path.Combine(_serilizerContext.Folder, STRINGTABLE_FILENAME));
            SerializationHelper.XMLSerialize<List<Data.Serialization.Infos.TableFinderInfo>>(_serilizerContext.TableFinderInfoTable, Path.Combine(_serilizerContext.Folder, TABLEFINDER_FILENAME));

            // Without the zip flag, the loose XML files are the final output.
            if (!_serilizerContext.IsDataZipFile)
            {
                return;
            }
            // A non-empty Files array limits the archive to those names; otherwise the overload
            // without a file list is called with the folder and ZipFullFileName.
            if (Files != null && Files.Length > 0)
            {
                Velberel.Zip.ZipCompressionManager.Instance.CreateZipFile(
                    _serilizerContext.Folder,
                                Files,
                                _serilizerContext.ZipFullFileName);
            }
            else
            {
                Velberel.Zip.ZipCompressionManager.Instance.CreateZipFile(
                    _serilizerContext.Folder,
                                _serilizerContext.ZipFullFileName);
            }
        }

        /// <summary>
        /// GetNexTable fills both out values; only when it returns true is the first record of
        /// tableRecord serialized, under the table's PDFTableName. The Quadro is returned in both
        /// cases.
        /// </summary>
        public Quadro SerializeNextTable(Fascicolo fascicle)
        {
            Quadro table = null;
            List<DataRecord> tableRecord;
            if (fascicle.GetNexTable(_dam, out table, out tableRecord, fascicle.GraphicVersion))
            {
                SerializeTable(tableRecord[0], table.PDFTableName, fascicle.GraphicVersion, fascicle.Version, fascicle.Id, fascicle.PrintTrainName);
            }
            return table;
        }

        public void SerializeFascicle(Fascicolo fascicle)
        {
            // The whole Fascicolo goes in binary form to fascicle.bin, at the path the context
            // chooses.
            SerializationHelper.BinaryFileSerialize<Fascicolo>(fascicle, _serilizerContext.GetFullFilePathForSerialize(
                FascicleSerializer.FASCICLE_FILENAME));
        }


        public Fascicolo DeSerializeFascicle()
        {
            // Reads fascicle.bin through a stream the context provides.
            Fascicolo fascicle = SerializationHelper.BinaryDeSerialize<Fascicolo>(_serilizerContext.GetStreamForDeserialize(
                FascicleSerializer.FASCICLE_FILENAME));

            // Normalize all style in all rtf
            fascicle.NormalizeFonts();

            return fascicle;
        }
        #endregion

        #region Table Serialization
        public void SerializeTable(DataRecord tableRecord, string saveName, decimal graphicVersion,decimal version,decimal idFasc, bool printName)
        {
            // IDTABLE keys the train-time, train and locality queries below.
            decimal idTable = tableRecord.GetField<decimal>("IDTABLE");

            TableGateway tableGateway = new TableGateway(_dam);
            // One factory per table: PrepareMasterXML runs before any section is added, each
            // SerializeInMasterXML call adds one section in the order Table, TableRun, TableTrain,
            // Locality, and SaveMasterXML writes the result.
            Velberel.TrainTable.Data.Serialization.Factory.SerializerFactory f = new Velberel.TrainTable.Data.Serialization.Factory.SerializerFactory(this._serilizerContext);
            f.PrepareMasterXML();

            #region SERIALIZE TABLE
            List<DataRecord> tableRecordList = new List<DataRecord>() { tableRecord };
            f.SerializeInMasterXML(Velberel.TrainTable.Data.Serialization.Factory.SerializerType.Table, tableRecordList);
            #endregion

            #region SERIALIZE TABLERUN
            // Train times for the table come from the loader rather than from the gateway.
            List<DataRecord> trainTimes = this._loader.LoadAllTrainTimesOfTable(idTable);
            f.SerializeInMasterXML(Velberel.TrainTable.Data.Serialization.Factory.SerializerType.TableRun, trainTimes);
            #endregion

            #region SERIALIZE TABLETRAIN
            // Trains are filtered by fascicle id, version, graphic version and table, with
            // printName passed through; the size of this list later decides whether a finder entry
            // is made.
            List<DataRecord> tableTrainList = tableGateway.GetTrains(idFasc, version, graphicVersion, idTable, printName).GetRecords();
            f.SerializeInMasterXML(Velberel.TrainTable.Data.Serialization.Factory.SerializerType.TableTrain, tableTrainList);
            #endregion

            #region SERIALIZE LOCALITY
            List<DataRecord> tableLocalityList = tableGateway.GetLocalities(idTable).GetRecords();
            f.SerializeInMasterXML(Velberel.TrainTable.Data.Serialization.Factory.SerializerType.Locality, tableLocalityList);
            #endregion

            // E.g. saveName "T12" writes "T12_data.xml" in the context folder.
            string fileName = string.Format(FascicleSerializer.TABLE_FILENAME, saveName);
            f.SaveMasterXML(this._serilizerContext.GetFullFilePathForSerialize(fileName));

            // Tables with no trains are still written to disk but left out of the table-finder
            // index.
            if (tableTrainList.Count > 0)
            {
                AddTableFinderInfoEntry(tableRecordList, tableLocalityList);
            }
        }

        /// <summary>
        /// Builds one TableFinderInfo from the first table record and the table's locality records,
        /// then appends it to the context's finder table, which CloseSerializer writes to
        /// tableFinder.xml.
        /// </summary>
        private void AddTableFinderInfoEntry(List<DataRecord> table, List<DataRecord> tableLocalityList)
        {
            Velberel.TrainTable.Data.Serialization.Infos.TableFinderInfo info = new Velberel.TrainTable.Data.Serialization.Infos.TableFinderInfo();
            info.TableNumber = table[0].GetField<string>("PRINTNUMBER");
            info.TableName = table[0].GetField<string>("PRINTNAME");
            // Direction is "A" only when DIRDESCRIPTION equals "Going" exactly; any other text
            // gives "R".
            info.TableDirection = (table[0].GetField<string>("DIRDESCRIPTION").Equals("Going")) ? "A" : "R";
            // Stamped with the local time at the moment the entry is built.
            info.ExportDate = DateTime.Now;
            // One name per locality record, in the same order as tableLocalityList.
            info.Localities = new string[tableLocalityList.Count];
            for (int i = 0; i < info.Localities.Length; i++)
            {
                // Extract locality name.
                int idLocality = (int)tableLocalityList[i].GetField<decimal>("IDLOCALITY");
                // IDLOCALITY arrives as decimal and is narrowed to int for the lookup through the
                // context.
                info.Localities[i] = this.Context.GetLocality(idLocality).Name;
            }
            this._serilizerContext.TableFinderInfoTable.Add(info);
        }

        /// <summary>
        /// Shared by DeSerializeTable and DeSerializeTableSVG and closed in the finalizer;
        /// GetTableTitle and the context overload of DeSerializeTable use their own instances
        /// instead.
        /// </summary>
        private TableDeserializer deserializer;

        public Quadro DeSerializeTable(string tableName)
        {
            try
            {
                // OpenDeSerializer runs on every call, before each table is read.
                deserializer.OpenDeSerializer();

                Quadro table = deserializer.DeSerializeTable(tableName);

                return table;
            }
            catch (System.Exception ex)
            {
                // Rewraps any failure with the table name in the message, keeping the original as
                // InnerException.
                throw new Exception(string.Format("Error during deserialization of table {0} caused by: {1}", tableName, ex.Message), ex);
            }
        }

        public List<string> DeSerializeTableSVG(string tableName)
        {
            try
            {
                // ToList runs inside the try, so errors raised while the sequence is enumerated
                // are also rewrapped with the table name.
                return deserializer.DeSerializeTableSVG(tableName).ToList();
            }
            catch (System.Exception ex)
            {
                throw new Exception(string.Format("Error during deserialization of svg table {0} caused by: {1}", tableName, ex.Message), ex);
            }
        }

        public string GetTableTitle(string tableName)
        {
            // A private deserializer, closed in finally, so reading a title leaves the shared
            // instance's state untouched.
            TableDeserializer d = new TableDeserializer();
            try
            {
                d.OpenDeSerializer();
                return d.GetTableTitle(tableName);
            }
            catch (System.Exception ex)
            {
                throw new Exception(string.Format("Error during deserialization of table {0} caused by: {1}", tableName, ex.Message), ex);
            }
            finally
            {
                d.CloseDeserializer();
            }
        }

        /// <summary>
        /// Permette la deserializzazione della tabella disponibile in un altra cartella utilizzando un diverso FascicleSerializerContext
        /// </summary>
        /// <param name="tableName">Nome della tabella XML da deserializzare</param>
        /// <param name="serializerContext">Il FascicleSerializerContext che specifica il path della cartella con la tabella da deserializzare</param>
        /// <returns>Ritorna il Quadro deserializzato da disco</returns>
        public Quadro DeSerializeTable(string tableName, FascicleSerializerContext serializerContext)
        {
            // The deserializer is built with this serializer's folder but opened with the passed
            // context, which names the folder that holds the table; it is closed in finally
            // whether reading succeeds or fails.
            TableDeserializer tableDeserializer = new TableDeserializer(this._serilizerContext.Folder);

            try
            {
                tableDeserializer.OpenDeSerializer(serializerContext);

                Quadro table = tableDeserializer.DeSerializeTable(tableName);

                return table;
            }
            catch (System.Exception ex)
            {
                throw new Exception(string.Format("Error during deserialization of table {0} caused by: {1}", tableName, ex.Message), ex);
            }
            finally
            {
                tableDeserializer.CloseDeserializer();
            }
        }


        public void SerializeTableInfo(string tableName, FascicleRenderer.Infos.TableRendererInfo info)
        {
            // Writes "{tableName}_render.xml" at the path the context gives for serialization.
            SerializationHelper.XMLSerialize<FascicleRenderer.Infos.TableRendererInfo>(info,
                _serilizerContext.GetFullFilePathForSerialize(string.Format(TABLERENDERERINFO_FILENAME, tableName)));
        }

        public FascicleRenderer.Infos.TableRendererInfo DeSerializeTableInfo(string tableName)
        {
            // Reads from this serializer's own context; the overload below takes a context that
            // points at another folder.
            return this.DeSerializeTableInfo(tableName, this._serilizerContext);
        }

        /// <summary>
        /// Permette la deserializzazione delle info grafiche della tabella disponibile in un altra cartella utilizzando un diverso FascicleSerializerContext
        /// </summary>
        /// <param name="tableName">Nome della tabella XML da cui andare a prendere le informazioni grafiche</param>
        /// <param name="serializerContext">Il FascicleSerializerContext che specifica il path della cartella con la tabella da deserializzare</param>
        /// <returns>Ritonra l'oggetto TableRendererInfo deserializzato</returns>
        public FascicleRenderer.Infos.TableRendererInfo DeSerializeTableInfo(string tableName, FascicleSerializerContext serializerContext)
        {
            // Reads the same "{0}_render.xml" name that SerializeTableInfo writes, through a
            // stream from the given context.
            return SerializationHelper.XMLDeSerialize<FascicleRenderer.Infos.TableRendererInfo>(
                serializerContext.GetStreamForDeserialize(string.Format(TABLERENDERERINFO_FILENAME, tableName)));
        }
        #endregion

        #region LOCALITY SERIALIZATION
        private void SerializeLocality(List<DataRecord> records)
        {
            #region LOCALITY SERIALIZATION
            Velberel.TrainTable.Data.Serialization.DataRecordStructure.LocalityInfo t = new Velberel.TrainTable.Data.Serialization.DataRecordStructure.LocalityInfo();
            foreach (var item in records)
            {
                // IDLOCALITY goes through Convert.ToInt32 rather than GetField, so any numeric
                // column type is accepted.
                t.idLocality = Convert.ToInt32(item["IDLOCALITY"]);
                t.Name = item.GetField<string>("NAME");
                t.odName = item.GetField<string>("ODNAME");
                string k = item.GetField<string>("TRAFFIC");
                // A null TRAFFIC value becomes '0'; otherwise only its first character is kept,
                // e.g. "AB" stores 'A'.
                if (k != null)
                {
                    t.traffic = k[0];
                }
                else
                {
                    t.traffic = '0';
                }
                // This table is written to localityTable.xml by CloseSerializer.
                this._serilizerContext.LocalityTable.Add(t);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Null and DBNull give 0; anything else goes through Convert.ToChar and the character code
        /// is narrowed to a byte, e.g. "A" gives 65.
        /// </summary>
        protected byte GetByte(object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return 0;
            }
            return (byte)(Convert.ToChar(obj));
        }

        /// <summary>
        /// Loads the table's existing "{0}_data.xml", copies the root of xmlToAppend into it and
        /// saves back to the same path, so SerializeTable must have written that file first.
        /// </summary>
        public void AppendXMLToTable(string tableName, System.Xml.XmlDocument xmlToAppend)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            string tablePath = this._serilizerContext.GetFullFilePathForSerialize(string.Format(TABLE_FILENAME, tableName));
            xmlDoc.Load(tablePath);
            // ImportNode with deep set to true copies the node and its whole subtree into xmlDoc;
            // a node owned by another XmlDocument cannot be appended directly.
            System.Xml.XmlNode node = xmlDoc.ImportNode(xmlToAppend.DocumentElement, true);
            // The copy becomes the last child of the root element.
            xmlDoc.DocumentElement.AppendChild(node);
            xmlDoc.Save(tablePath);
        }
    }
}
