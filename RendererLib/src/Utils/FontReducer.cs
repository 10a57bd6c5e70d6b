/*
 * Shrinks every Font-typed property of an object graph by a fixed step, finding the properties by
 * reflection and getting each new font from FontManager with the same family and style. Reduce
 * walks the graph, descending into public IList properties and their items. When the property
 * cache has entries and UseCache is on, it reduces only the cached properties instead. CanReduce
 * turns false once any font would fall below size 1.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using Velberel.Utils.Fonts;

namespace RendererLib.Utils
{
    public class FontReducer
    {
        private List<KeyValuePair<PropertyInfo, object>> _fontPropertiesCache;

        /// <summary>
        /// Subtracted from Font.Size on each call, in each font's own unit.
        /// </summary>
        private float _reduceStep = 0.1f;
        private bool _useCache = true;
        /// <summary>
        /// Set only from true to false, in ReduceObject; nothing here resets it, so it stays false
        /// for the life of the instance.
        /// </summary>
        private bool _canReduce = true;

        public bool CanReduce { get { return _canReduce; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public FontReducer(float reduceStep)
        {
            _reduceStep = reduceStep;

            _fontPropertiesCache = new List<KeyValuePair<PropertyInfo, object>>();
        }

        /// <summary>
        /// Destructor for cleaning cache reference
        /// </summary>
        ~FontReducer()
        {
            _fontPropertiesCache = null;
        }

        public void Reduce(object rootObj)
        {
            // The cache branch needs a non-empty cache; ClearCache or setting UseCache to false
            // sends the next call through the full reflection walk.
            if (_fontPropertiesCache.Count > 0 && _useCache)
                ReduceCache();
            else
                ReduceObject(rootObj);
        }

        /// <summary>
        /// Clear cache allocated for optimizing
        /// </summary>
        public void ClearCache()
        {
            _fontPropertiesCache.Clear();
        }

        public bool UseCache { get { return _useCache; } set { _useCache = value; } }

        /// <summary>
        /// For each cached pair, reads the owner's current Font through the property and sets a
        /// font one step smaller; a null font is left as it is.
        /// </summary>
        private void ReduceCache()
        {
            var parallel = new ReportFramework.Utils.Parallel<KeyValuePair<PropertyInfo, object>>(true);

            parallel.Foreach(_fontPropertiesCache, kvp =>
                {
                    var property = kvp.Key;
                    var propertyParentObj = kvp.Value;

                    var oldFont = (Font)property.GetValue(propertyParentObj, null);

                    if (oldFont != null)
                    {
                        var newFont = FontManager.Instance.GetFont(oldFont.FontFamily, oldFont.Size - _reduceStep, oldFont.Style);
                        property.SetValue(propertyParentObj, newFont, null);
                    }
                });
        }

        private void ReduceObject(object rootObj)
        {
            // CanWrite is checked below so that read-only Font properties are skipped.
            var properties = rootObj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);

            var parallel = new ReportFramework.Utils.Parallel<PropertyInfo>(false);

            parallel.Foreach(properties, property =>
                {
                    if (property.CanWrite && property.PropertyType == typeof(Font))
                    {
                        var oldFont = (Font)property.GetValue(rootObj, null);

                        if (oldFont != null)
                        {
                            // Size must be >= 1
                            var newSize = oldFont.Size - _reduceStep;

                            // Example: a size of 1.5 with a step of 0.6 would become 0.9, so that
                            // font keeps its size and CanReduce becomes false. A size of 8 with a
                            // step of 0.1 becomes 7.9 and is applied.
                            if (newSize >= 1)
                            {
                                var newFont = FontManager.Instance.GetFont(oldFont.FontFamily, newSize, oldFont.Style);
                                property.SetValue(rootObj, newFont, null);
                            }
                            else
                            {
                                _canReduce = false;
                            }
                        }
                    }
                    else if (typeof(System.Collections.IList).IsAssignableFrom(property.PropertyType))
                    {
                        var container = (System.Collections.IList)property.GetValue(rootObj, null);

                        if (container != null && container.Count > 0)
                        {
                            ReportFramework.Utils.Parallel<object> iteratorParallel = new ReportFramework.Utils.Parallel<object>(false);
                            iteratorParallel.Foreach(container, item =>
                                {
                                    ReduceObject(item);
                                });
                        }
                    }
                });
        }

        /// <summary>
        /// Add font property to cache. 
        /// The cache need for heavy optimization; 
        /// once building a cache, we need not to loop on whole object for searching fonts everytime.
        /// </summary>
        private void AddToCache(PropertyInfo property, object obj)
        {
            // The lock serialises adds to the shared list, which List<T> does not do by itself.
            lock (_fontPropertiesCache)
            {
                _fontPropertiesCache.Add(new KeyValuePair<PropertyInfo, object>(property, obj));
            }
        }
    }
}
