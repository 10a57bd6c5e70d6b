using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Velberel.Utils.Collections
{
    /// <summary>
    /// A collection of values by name, in which one name can collect several values.
    /// </summary>
    [Serializable]
    public class NameOjectCollection : NameObjectCollectionBase
    {
        public NameOjectCollection()
        {
        }

        protected NameOjectCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string[] AllKeys
        {
            get { return BaseGetAllKeys(); }
        }

        /// <summary>
        /// The values collected under the name, null when the name is absent.
        /// </summary>
        public object[] this[string key]
        {
            get
            {
                ArrayList values = (ArrayList)BaseGet(key);
                return values == null ? null : values.ToArray();
            }
        }

        public void Add(string key, object value)
        {
            ArrayList values = (ArrayList)BaseGet(key);
            if (values == null)
            {
                values = new ArrayList();
                BaseAdd(key, values);
            }
            values.Add(value);
        }
    }
}
