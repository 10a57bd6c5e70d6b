/*
 * Chooses a record serializer for each section type and drives it in one of two ways: per section,
 * through standalone files or byte lists, or through one shared master XML document that gathers
 * every section under a single root. For the master document, PrepareMasterXML must run first so a
 * root exists; each SerializeInMasterXML call then serializes a section into its own document and
 * copies it under that root. The document can then be saved, or loaded and read back one section
 * at a time. Every serializer gets the same context, so tables filled while one section is
 * processed are visible to the others.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization.Factory
{
	public enum SerializerType
	{
		Parameter,
		TableLocality,
		TableLocalitySymbol,
		TableNote,
		Time,
		TimeNote,
		TimeSymbol,
		Train,
		TrainNote,
		TrainSymbol,
        Table,
		Fascicle,
		// Names by which the model writes and reads the sections of a board
		TableRun = Time,
		TableTrain = Train,
		Locality = TableLocality,
		TableData = Table
	}

    public class SerializerFactory
    {
        #region Private_fields
        /// <summary>
        /// Handed to every serializer this factory creates, so they all share its lookup tables.
        /// </summary>
        private FascicleSerializerContext _context;
		private string _folder;
		private XmlDocument _masterDoc;
        #endregion

        #region Constructor
        public SerializerFactory(FascicleSerializerContext context)
        {
            _context = context;
			_masterDoc = new XmlDocument();
        }
        #endregion

		/// <summary>
		/// Must be called once before SerializeInMasterXML, which appends to DocumentElement; a
		/// second call throws, because an XmlDocument takes only one root element.
		/// </summary>
		public void PrepareMasterXML()
		{
			XmlNode rootNode = _masterDoc.CreateElement("ROOT");
			_masterDoc.AppendChild(rootNode);
		}

		/// <summary>
		/// The section is built in a separate document, so its root has to be imported into the
		/// master document before AppendChild will accept it; the deep import copies all of its
		/// child nodes.
		/// </summary>
		public void SerializeInMasterXML(SerializerType type, List<DataRecord> records)
		{
			XmlDocument tempdoc = SerializeXML(type, records);
			XmlNode importNode = _masterDoc.ImportNode(tempdoc.DocumentElement, true);
			_masterDoc.DocumentElement.AppendChild(importNode);
		}

		/// <summary>
		/// Decodes in two steps: the serializer first pulls its own byte records out of the master
		/// document, then turns those bytes into DataRecords.
		/// </summary>
		public List<DataRecord> DeSerializeFromMasterXML(SerializerType type)
		{
			DataRecordSerializer serializer = GetSerializer(type);
			List<byte[]> data = serializer.DeSerialize(_masterDoc);
			return serializer.DeSerialize(data);
		}

		public void SaveMasterXML(string fileName)
		{
			_masterDoc.Save(fileName);
		}

		public void LoadMasterXML(string fileName)
		{
			_masterDoc.Load(fileName);
		}

        /// <summary>
        /// Unlike the file overload, which reloads into the existing document, this replaces the
        /// master document with a new instance.
        /// </summary>
        public void LoadMasterXML(MemoryStream stream)
        {
            _masterDoc = SerializationHelper.XMLDeSerialize<XmlDocument>(stream);
        }

		public XmlDocument SerializeXML(SerializerType type, List<DataRecord> records)
		{
			DataRecordSerializer serializer = Serialize(type, records);
			return serializer.Serialize();
		}

        #region Public_methods
		/// <summary>
		/// Fascicle has no case here, so for it this returns null; alias members resolve through
		/// the case of the value they share.
		/// </summary>
		private DataRecordSerializer GetSerializer(SerializerType type)
		{
			switch (type)
			{
				case SerializerType.Parameter:
					return new ParameterSerializer(_context);
				case SerializerType.TableLocality:
					return new TableLocalitySerializer(_context);
				case SerializerType.TableLocalitySymbol:
					return new TableLocalitySymbolSerializer(_context);
				case SerializerType.TableNote:
					return new TableNoteSerializer(_context);
				case SerializerType.Time:
					return new TimeSerializer(_context);
				case SerializerType.TimeNote:
					return new TimeNoteSerializer(_context);
				case SerializerType.TimeSymbol:
					return new TimeSymbolSerializer(_context);
				case SerializerType.Train:
					return new TrainSerializer(_context);
				case SerializerType.TrainNote:
					return new TrainNoteSerializer(_context);
				case SerializerType.TrainSymbol:
					return new TrainSymbolSerializer(_context);
                case SerializerType.Table:
                    return new TableSerializer(_context);
			}
			return null;
		}

		/// <summary>
		/// Returns the filled serializer so the caller can go on to Save it or turn it into XML, as
		/// SerializeXML and the file overload do.
		/// </summary>
		public DataRecordSerializer Serialize(SerializerType type, List<DataRecord> records)
        {
			DataRecordSerializer serializer = GetSerializer(type);
			serializer.Serialize(records);
			return serializer;
        }

		public void Serialize(SerializerType type, List<DataRecord> records, string fileName)
        {
			DataRecordSerializer serializer = Serialize(type, records);
			serializer.Save(fileName);
        }

		public List<DataRecord> DeSerialize(SerializerType type, List<byte[]> data)
        {
			DataRecordSerializer serializer = GetSerializer(type);
			return serializer.DeSerialize(data);
        }

        /// <summary>
        /// Load fills the serializer's Data from the file, and that same list is then decoded into
        /// records.
        /// </summary>
        public List<DataRecord> DeSerialize(SerializerType type, string fileName)
        {
			DataRecordSerializer serializer = GetSerializer(type);
			serializer.Load(fileName);
			return serializer.DeSerialize(serializer.Data);
        }
		#endregion
    }

}
