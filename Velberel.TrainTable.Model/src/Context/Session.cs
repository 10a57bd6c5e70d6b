/*
 * Holds process-wide state behind one lazily created instance: the current Fascicolo, a
 * compression flag, two folder paths and a font name read from settings, and two caches.
 * GetSessionMapping builds a property mapping once for each concrete entity type through
 * Entity.GenerateMapping and returns the cached one after that. Renderer activators must be
 * registered with RegisterActivator before GetActivator can return them.
 */
namespace Velberel.TrainTable.Model.Context
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Velberel.TrainTable.Model.Activators;
    using Velberel.Utils.Configuration;
    using Velberel.Utils.Collections;

    /// <summary>
    /// Provides an access to session variables
    /// </summary>
    public sealed class Session
    {
        #region Constants

        /// <summary>
        /// Settings key for the image folder. Its value is combined with the assembly directory,
        /// and FOLDER_IMAGES is passed as the fallback.
        /// </summary>
        private const string FOLDER_APPKEY = "ImageFolder";
        private const string FOLDER_IMAGES = "Images";

        private const string COMMERCIAL_SERVICES_FONT_APPKEY = "CommercialServicesFont";

        #endregion

        /// <summary>
        /// Keyed by assembly name. Only the first activator registered under a name is ever stored.
        /// </summary>
        private Dictionary<string, Velberel.TrainTable.Model.Activators.IRendererActivator> _activatorsCache = new Dictionary<string, Velberel.TrainTable.Model.Activators.IRendererActivator>();
        private Fascicolo _fascicle;
        /// <summary>
        /// Keyed by the runtime type, so each subclass of Entity gets its own entry even when it
        /// shares a base class.
        /// </summary>
        private Dictionary<Type, Velberel.Utils.Collections.NameOjectCollection> _mappingCache = new Dictionary<Type, NameOjectCollection>();

        private bool _compressionEnable = false;

        /// <summary>
        /// Searches and returns the mapping definition for a specialized type.
        /// If no mapping definition is found, a new mapping definition is generated and saved in an internal dictionary
        /// </summary>
        /// <param name="entity">specialized entity</param>
        public Velberel.Utils.Collections.NameOjectCollection GetSessionMapping( Entity entity )
        {
            // Because the cache is keyed by type, a second instance of the same type gets the
            // first instance's mapping, and its own Mapping property is never generated.
            Type t = entity.GetType();
            if( _mappingCache.Keys.Contains( t ) )
                return _mappingCache[t];

            // Only the first entity of each type has GenerateMapping run on it. Later instances
            // keep a null Mapping unless they call it themselves.
            entity.GenerateMapping();
            _mappingCache.Add( t, entity.Mapping );
            return entity.Mapping;
        }

        #region Singleton

        public Session()
        {
        }

        /// <summary>
        /// Returns the unique instance of <see cref="Session"/> type
        /// </summary>
        public static Session Instance
        {
            get
            {
                return Nested.instance;
            }
        }
        class Nested
        {
            /// <summary>
            /// The explicit static constructor delays creating the instance until Instance is first
            /// read, instead of at an earlier type initialization.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly Session instance = new Session();
        }

        #endregion

        /// <summary>
        /// Returns or set an instance of <see cref="Fascicolo"/> type.
        /// <para></para>
        /// If no fascicle activation has been done, a get operation always returns an empty instance of <see cref="Fascicolo"/>, 
        /// and a set operation takes the value given silently (because some operation that was better not being silent are made by fascicle service internally) 
        /// </summary>
        public Fascicolo CurrentFascicle
        {
            get
            {
                // The getter never returns null. Setting null makes the next get create a new
                // empty Fascicolo.
                if (_fascicle == null)
                {
                    _fascicle = new Fascicolo();
                }

                return _fascicle;
            }
            set
            {
                _fascicle = value;
            }
        }

        public bool IsCompressionEnable
        {
            get
            {
                return _compressionEnable;
            }
            set
            {
                _compressionEnable = value;
            }
        }

        public string ApplicationFolder
        {
            get
            {
                // Uses the directory of the assembly that defines Session, not the process working
                // directory.
                return Path.GetDirectoryName(typeof(Session).Assembly.Location);
            }
        }

        public string ImageFolder
        {
            get
            {
                string folder = ConfigurationUtil.GetConfigurationSetting(FOLDER_APPKEY, FOLDER_IMAGES);
                // Path.Combine returns the setting alone when it is rooted. For example, a setting
                // of "D:\\Img" ignores ApplicationFolder, while "Images" gives "<app
                // dir>\\Images".
                return Path.Combine(ApplicationFolder, folder);
            }
        }              

        public string CommercialServicesFont
        {
            get
            {
                // Read on every access with no caching; "infotra1" is passed as the fallback.
                return ConfigurationUtil.GetConfigurationSetting(COMMERCIAL_SERVICES_FONT_APPKEY, "infotra1");
            }
        }

        public IRendererActivator GetActivator(string assemblyName)
        {
            // Unknown names return null, so callers must check the result before using it.
            if (_activatorsCache.Keys.Contains(assemblyName))
            {
                return _activatorsCache[assemblyName];
            }
            return null;
        }


        public void RegisterActivator(string assemblyName, IRendererActivator activator)
        {
            // A duplicate registration is silently ignored, and the activator registered first
            // stays in place.
            if (!_activatorsCache.Keys.Contains(assemblyName))
            {
                _activatorsCache.Add(assemblyName, activator);
            }
        }
    }

}
