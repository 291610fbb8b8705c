using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DBUtility.WEBEditionName
{
    /// <summary>
    /// Caches one BaseWEBEditionName per version name, created by reflection from
    /// DBUtility.WEBEditionName types in this assembly.
    /// </summary>
    public class WEBEditionNameManger
    {
        /// <summary>
        /// 用于存储静态缓存对象
        /// </summary>
        public static Dictionary<string, object> operClassesDict = new Dictionary<string, object>();
        private static object objs = new object();

        public static BaseWEBEditionName GetPhoneInterfaceVersion(string Version)
        {
            bool exists;
            lock (objs)
                exists = operClassesDict.Keys.Contains(Version);
            if (!exists)
            {
                // Creation runs outside the lock, so two first callers may each build an instance.
                // Only the first is stored; the other caller returns its own instance.
                Assembly assembly = Assembly.GetExecutingAssembly();
                // A name with no matching type yields null, and that null is cached and returned
                // on later calls.
                var result = assembly.CreateInstance("DBUtility.WEBEditionName." + Version ?? "") as BaseWEBEditionName;
                lock (objs)
                {
                    if (!operClassesDict.Keys.Contains(Version))
                    {
                        operClassesDict.Add(Version, result);
                    }
                }
                return result;
            }
            else
            {
                object result = null;
                lock (objs)
                    operClassesDict.TryGetValue(Version, out result);
                return result as BaseWEBEditionName;
            }
        }
    }
}
