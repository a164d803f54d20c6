/*
 * Keeps the static dicRecentlyOpenedMW and persists it with BinaryFormatter, either to
 * RecentlyOpenedMW.dat under Constants.SpecificUserPath\Global or to a given path.
 * SerializeUserDetails overwrites the file with the whole dictionary. DeserializeUserDetails
 * clears the dictionary, then reloads it through a binder that admits only the expected types.
 * Both methods report failures instead of throwing, so callers get no signal that a save or load
 * failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class UserData
    {
        public UserData() { }

        /// <summary>
        /// DeserializeUserDetails may assign a new instance here, so references to the old
        /// dictionary held elsewhere stop seeing updates.
        /// </summary>
        public static Dictionary<string, Object> dicRecentlyOpenedMW = new Dictionary<string, Object>();

        public static void SerializeUserDetails(string infoPath)
        {
            try
            {
                // Only a negative SessionID skips saving; zero still saves.
                if (Constants.SessionID < 0)
                    return;
                // Directories are created only for the default path; a caller-supplied infoPath
                // must already have its folder.
                if(infoPath == null)
                {
                    string userDirPath = Constants.SpecificUserPath;
                    if (!Directory.Exists(userDirPath))
                        Directory.CreateDirectory(userDirPath);
                    infoPath = userDirPath + @"\Global\";
                    if (!Directory.Exists(infoPath))
                        Directory.CreateDirectory(infoPath);
                    infoPath = infoPath + @"\RecentlyOpenedMW.dat";
                }
                using (Stream stream = new FileStream(infoPath, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, dicRecentlyOpenedMW);
                }
            }
            catch(Exception ex)
            {
                GeneralExceptions.SendExceptionMsg(GeneralEvents.Reference, dicRecentlyOpenedMW,ex.StackTrace);
            }
        }

        public static void DeserializeUserDetails(string filePath)
        {
            try
            {
                // Cleared first, so a missing, empty or rejected file leaves the dictionary empty
                // rather than holding stale entries.
                dicRecentlyOpenedMW.Clear();
                if (filePath == null)
                {
                    string pExeDir = Constants.SpecificUserPath;
                    // Unlike saving, loading neither checks SessionID nor creates directories; a
                    // missing file is simply skipped.
                    filePath = pExeDir + @"\Global\RecentlyOpenedMW.dat";
                }
                if (File.Exists(filePath))
                {
                    using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var formatter = new BinaryFormatter();
                        formatter.Binder = new RecentlyOpenedMWBinder();
                        // A zero-length file is skipped, since deserializing an empty stream would
                        // throw.
                        if (stream.Length > 0)
                            dicRecentlyOpenedMW = (Dictionary<string, object>)formatter.Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralExceptions.SendExceptionMsg(GeneralEvents.Reference, dicRecentlyOpenedMW,ex.StackTrace);
            }
        }

        /// <summary>
        /// Binds only the types SerializeUserDetails writes: the dictionary with its comparer and
        /// entries, and its values (GlobalMW, AddUserData and lists of names); any other type
        /// stops the load.
        /// </summary>
        private sealed class RecentlyOpenedMWBinder : SerializationBinder
        {
            private static readonly Type[] AllowedTypes =
            {
                typeof(Dictionary<string, object>), EqualityComparer<string>.Default.GetType(), typeof(KeyValuePair<string, object>),
                typeof(GlobalMW), typeof(AddUserData), typeof(List<string>)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Names that cannot be resolved give null and are rejected below.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                // For array types the element type is checked, so arrays of allowed types, such as
                // the entry array stored inside a serialized dictionary, also pass.
                if (type == null || Array.IndexOf(AllowedTypes, type.IsArray ? type.GetElementType() : type) < 0)
                {
                    // This aborts Deserialize; the catch in DeserializeUserDetails reports it, and
                    // the dictionary stays empty.
                    throw new SerializationException("Unexpected type in recently opened windows file: " + typeName);
                }
                return type;
            }
        }
    }
}
