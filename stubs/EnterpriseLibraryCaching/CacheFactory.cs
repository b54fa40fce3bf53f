// Stand-in for Microsoft.Practices.EnterpriseLibrary.Caching (the Enterprise Library Caching Application Block), which
// no package registry serves. A small working in-memory replacement with only the members the code calls: one
// CacheManager per name, shared by every caller that asks for that name.
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public static class CacheFactory
    {
        private static readonly Dictionary<string, CacheManager> cacheManagers = new Dictionary<string, CacheManager>();

        public static CacheManager GetCacheManager(string cacheManagerName)
        {
            lock (cacheManagers)
            {
                CacheManager cacheManager;
                if (!cacheManagers.TryGetValue(cacheManagerName, out cacheManager))
                {
                    cacheManager = new CacheManager();
                    cacheManagers.Add(cacheManagerName, cacheManager);
                }
                return cacheManager;
            }
        }
    }
}
