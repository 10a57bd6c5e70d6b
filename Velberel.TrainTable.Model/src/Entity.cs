/*
 * Base class for model entities. It holds identity (Id, PUUID), audit fields and a
 * reflection-built map from column or parameter names to properties. Saving graphic parameters is
 * delegated to a ParameterBaseGateway, with EntityHelper.GetParameters producing the list sent.
 * Refresh loads the row by Id into a new instance of the same runtime type and copies every
 * writable public property back onto this object.
 */
namespace Velberel.TrainTable.Model
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using Velberel.Data;
    using Velberel.TrainTable.Data;
    using Velberel.TrainTable.Model.Attributes;
    using Velberel.TrainTable.Model.Mapper;
    using Velberel.Utils.Collections;
    using Velberel.Utils.Entity;
    using Velberel.TrainTable.Model.Activators;


    /// <summary>
    /// Generic entity
    /// </summary>
    [Serializable]
    public abstract class Entity : GenericEntity, IGraphicEntity
    {
        private decimal _id;
        /// <summary>
        /// Holds the PUUID value, which EntityHelper reads from the "PUUID" column to fetch this
        /// entity's parameters.
        /// </summary>
        private byte[] _param;
              
        private string _user;
        private DateTime _modifiedDate;

        /// <summary>
        /// Stays null until GenerateMapping runs on this instance.
        /// </summary>
        private NameOjectCollection _paramsMapping;

        /// <summary>
        /// Create a new empty instace of <see cref="Entity"/> type.
        /// </summary>
        public Entity()
        {         
        }

        #region Properties

        /// <summary>
        /// Id attribute.
        /// <para></para>
        /// </summary>
        public virtual decimal Id
        {
            get
            {
                return _id; 
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Unique identifier of Parameters of a specialized entity
        /// </summary>
        public virtual byte[] PUUID
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
            }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set { _modifiedDate = value; }
        }

        #endregion

        #region Entity Methods

        /// <summary>
        /// The base implementation does nothing here.
        /// </summary>
        public virtual void Insert(ParameterBaseGateway gateway)
        {
        }

        public virtual int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            // Collects the parameters of every family and returns the count reported by the
            // gateway.
            List<Parameter> parameters = EntityHelper.GetParameters(this);
            return gateway.Update(this, parameters, graphVersion);           
        }

        public virtual int DeleteParameters(ParameterBaseGateway gateway, decimal graphVersion)
        {
            return gateway.DeleteParameters(this, graphVersion);
        }

        public virtual int DeleteParameters(ParameterBaseGateway gateway, decimal graphVersion, string parameterFamily)
        {
            // Unlike the overload above, this passes only the named family's parameters to the
            // gateway.
            List<Parameter> parameters = EntityHelper.GetParameters(this, parameterFamily);
            return gateway.DeleteParameters(this, parameters, graphVersion);
        }

        public virtual void Refresh(ParameterBaseGateway gateway, decimal graphicVersion)
        {
            GatewayResult result = gateway.GetById(this.Id);
            RefreshObjectInternal(gateway, result, graphicVersion);
        }

        protected void RefreshObjectInternal(BaseGateway gateway, GatewayResult result, decimal graphicVersion)
        {
            // When no row comes back, the object is left untouched and nothing signals it.
            if (result.MoveNext())
            {
                // An instance of the runtime type is created, so the properties of derived types
                // are filled as well.
                Entity dbEnt = (Entity)(Velberel.TrainTable.Model.Activators.ObjectActivator.CreateInstance(this.GetType()));
                EntityHelper.FillSingleEntity(result, gateway.Manager, dbEnt, graphicVersion);

                foreach (PropertyInfo currentProperty in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty))
                {
                    // Read-only properties such as Mapping are skipped and keep their current
                    // values.
                    if (currentProperty.CanWrite)
                    {
                        PropertyInfo property = dbEnt.GetType().GetProperty(currentProperty.Name);

                        if (property != null)
                        {
                            // Reference values such as the PUUID array are shared with dbEnt, not
                            // copied.
                            currentProperty.SetValue(this, property.GetValue(dbEnt, null), null);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Generate the md5 hash of a given string, encoded to base64
        /// </summary>
        /// <param name="inputString">input string</param>
        /// <returns>base64 string</returns>
        public static string MD5GenerateHash(string inputString)
        {
            System.Security.Cryptography.MD5 hashAlgorithm = System.Security.Cryptography.MD5.Create();
            // Encoding.Default is the system ANSI code page on .NET Framework, so the hash of
            // non-ASCII text depends on the machine.
            byte[] data = hashAlgorithm.ComputeHash(System.Text.Encoding.Default.GetBytes(inputString));
            // The 16-byte MD5 digest always encodes to 24 Base64 characters.
            string retValue = Convert.ToBase64String(data);
            return retValue;
        }

        /// <summary>
        /// Helps to deal with empty strings
        /// </summary>
        /// <param name="str">string to test</param>
        /// <returns>the original string if it is not empty, an empty string in case the original string is null</returns>
        protected string EmptyString(string str)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return str;
        }

        protected string GetConfigurationSetting(string appKey, object defaultValue)
        {
            // A present key returns its value even when empty. Only a missing key falls back to
            // defaultValue.ToString().
            if (ConfigurationManager.AppSettings.AllKeys.Contains(appKey))
            {
                return ConfigurationManager.AppSettings[appKey];
            }
            return defaultValue.ToString();
        }

        #region Mapping

        public NameOjectCollection Mapping
        {
            get
            {
                return _paramsMapping;
            }
        }

        public void GenerateMapping()
        {
            // Rebuilt from scratch on each call, replacing any earlier map.
            _paramsMapping = new NameOjectCollection();
            PropertyInfo[] properties = this.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                object[] customAtts = property.GetCustomAttributes(true);

                for (int i = 0; i < customAtts.Length; i++)
                {
                    if (customAtts[i] is ISetter)
                    {
                        // Any ISetter attribute is cast to MappingParameterProperty, so it must
                        // derive from that type or the cast throws.
                        MappingParameterProperty mpp = (MappingParameterProperty)customAtts[i];
                        // A key can collect several properties, because the collection's indexer
                        // returns an array per key.
                        _paramsMapping.Add((string)mpp.DBCompareValue, property);
                    }
                    else if (typeof(MappingParameterProperty).Equals(customAtts[i].GetType()))
                    {
                        MappingParameterProperty mppa = (MappingParameterProperty)customAtts[i];
                        _paramsMapping.Add((string)mppa.DBCompareValue, property);
                    }
                    else if (typeof(MappingProperty).Equals(customAtts[i].GetType()))
                    {
                        MappingProperty mpa = (MappingProperty)customAtts[i];
                        // Plain column mappings are keyed by DBField.
                        _paramsMapping.Add((string)mpa.DBField, property);
                    }
                }
            }
        }

        /// <summary>
        /// Get a list of property info whose "mapping names" are contained in the given list
        /// </summary>
        /// <param name="mappingNames">mapping names to look for</param>
        /// <returns></returns>
        public List<PropertyInfo> GetMappingProperties(List<string> mappingNames)
        {
            List<PropertyInfo> retValue = new List<PropertyInfo>();

            foreach (string name in mappingNames)
            {
                // Mapping must have been generated on this instance first. Otherwise this
                // dereferences null.
                if (this.Mapping.AllKeys.Contains(name))
                {
                    object[] mps = this.Mapping[name];
                    retValue.AddRange(mps.Select(x => (PropertyInfo)x).ToList());
                }
            }

            //some properties could not have a mapping name so there will not be a entry in the map
            //so we try to find them to don't delete them later
            List<string> noKeys = this.Mapping.AllKeys.Where(x => String.IsNullOrEmpty(x)).ToList();
            if (noKeys.Count == 1)
            {
                object[] mps = this.Mapping[noKeys[0]];
                retValue.AddRange(mps.Select(x => (PropertyInfo)x).ToList());
            }

            return retValue;
        }

        /// <summary>
        /// Ritorna il valore della proprietà di nome propertyName.
        /// </summary>
        public object GetValue(string propertyName)
        {
            return this.GetType().GetProperty(propertyName).GetValue(this, null);
        }
        #endregion
    }
}
