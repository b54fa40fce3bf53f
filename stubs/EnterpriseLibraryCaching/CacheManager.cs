// Stand-in for Microsoft.Practices.EnterpriseLibrary.Caching.CacheManager (Enterprise Library Caching Application
// Block, not served by any package registry): a small working in-memory cache with only the members the code calls.
// Items never expire; Flush empties the cache; it is safe to use from several threads.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheManager : IDisposable
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// Adds the item, replacing any item already stored under the key.
        /// </summary>
        public void Add(string key, object value)
        {
            lock (items)
            {
                items[key] = value;
            }
        }

        /// <summary>
        /// The item stored under the key, or null.
        /// </summary>
        public object GetData(string key)
        {
            lock (items)
            {
                object value;
                return items.TryGetValue(key, out value) ? value : null;
            }
        }

        public void Flush()
        {
            lock (items)
            {
                items.Clear();
            }
        }

        public void Dispose()
        {
            Flush();
        }
    }
}
