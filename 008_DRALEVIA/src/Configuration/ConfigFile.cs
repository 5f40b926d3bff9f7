/*
 * Generic base for the XML config classes. Statics belong to each closed generic type, so every T
 * has its own lock, cached object and file time. Instance rereads the file whenever its UTC write
 * time differs from the time seen at the last read. Save writes under the same lock and then drops
 * the cache, so the next Instance reads the file back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DRALEVIA.Core;

namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 配置类的基类：T.Instance 读自站点的 config/{类名小写}.config（XML），文件修改后重新读取
    /// </summary>
    public abstract class ConfigFile<T> where T : ConfigFile<T>, new()
    {
        private static readonly object locker = new object();
        private static T instance;
        /// <summary>
        /// Write time of the file when instance was last read; only used for the inequality test
        /// below.
        /// </summary>
        private static DateTime fileTime;

        /// <summary>
        /// 配置文件的物理路径
        /// </summary>
        public static string FilePath
        {
            get { return Path.Combine(WebRoot.Path, "config", typeof(T).Name.ToLowerInvariant() + ".config"); }
        }

        /// <summary>
        /// 配置文件的内容
        /// </summary>
        public static T Instance
        {
            get
            {
                lock (locker)
                {
                    string path = FilePath;
                    // The test is inequality, not "newer", so a file replaced by an older copy is
                    // also reloaded.
                    DateTime time = File.GetLastWriteTimeUtc(path);
                    if (instance == null || time != fileTime)
                    {
                        // If the file is missing or its XML is invalid, the exception leaves the
                        // old instance and fileTime as they were, so the next call tries again.
                        using (FileStream stream = File.OpenRead(path))
                            instance = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                        fileTime = time;
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// 把 info 写入配置文件，此后 Instance 为新的内容
        /// </summary>
        public static void Save(T info)
        {
            lock (locker)
            {
                XmlSerializerNamespaces none = new XmlSerializerNamespaces();
                // An empty prefix for the empty namespace keeps the xsi and xsd declarations off
                // the root element.
                none.Add("", "");
                using (FileStream stream = File.Create(FilePath))
                    new XmlSerializer(typeof(T)).Serialize(stream, info, none);
                // The cache is cleared instead of set to info, so Instance returns an object read
                // from the file, not the caller's object.
                instance = null;
            }
        }
    }
}
