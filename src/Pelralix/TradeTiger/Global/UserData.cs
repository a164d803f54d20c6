using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class UserData
    {
        public UserData() { }

        public static Dictionary<string, Object> dicRecentlyOpenedMW = new Dictionary<string, Object>();

        public static void SerializeUserDetails(string infoPath)
        {
            try
            {
                if (Constants.SessionID < 0)
                    return;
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
                dicRecentlyOpenedMW.Clear();
                if (filePath == null)
                {
                    string pExeDir = Constants.SpecificUserPath;
                    filePath = pExeDir + @"\Global\RecentlyOpenedMW.dat";
                }
                if (File.Exists(filePath))
                {
                    using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var formatter = new BinaryFormatter();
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
    }
}
