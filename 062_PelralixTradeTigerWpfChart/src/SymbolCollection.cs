using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class SymbolCollection
    {
        public Dictionary<string, List<object>> DicSymbols;

        public SymbolCollection(string path)
        {
            DicSymbols = new Dictionary<string, List<object>>();
            DicSymbols = DeserializeSymbols(path);
        }

        public Dictionary<string, List<object>> DeserializeSymbols(string path)
        {
            string text = string.Concat(AppDomain.CurrentDomain.BaseDirectory, ObjectConstants2.StringTemplates12, path, ObjectConstants2.FileExtensions2);
            if (File.Exists(text))
            {
                Stream stream = File.Open(text, FileMode.Open, FileAccess.Read);
                try
                {
                    BinaryFormatter obj = new BinaryFormatter();
                    DicSymbols.Clear();
                    try
                    {
                        DicSymbols = ((SymbolCollection)obj.Deserialize(stream)).DicSymbols;
                    }
                    catch (Exception exception1)
                    {
                        GeneralEvents.TriggerGeneralError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exception1);
                        stream.Close();
                        File.Delete(text);
                    }
                    finally
                    {
                        stream.Close();
                        obj = null;
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            else if (DicSymbols != null)
            {
                DicSymbols.Clear();
            }
            else
            {
                DicSymbols = new Dictionary<string, List<object>>();
            }
            return DicSymbols;
        }

        public void SerializeSymbols(string path)
        {
            try
            {
                string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObjectConstants2.UriPath6);
                string directoryName = path;
                string path2 = string.Concat(text, ObjectConstants2.StringTemplates14, directoryName, ObjectConstants2.FileExtensions2);
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
                Stream stream = File.Open(path2, FileMode.Create, FileAccess.Write);
                try
                {
                    BinaryFormatter obj = new BinaryFormatter();
                    obj.Serialize(stream, this);
                    stream.Close();
                    obj = null;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            catch (Exception exception1)
            {
                GeneralEvents.TriggerGeneralError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), exception1);
            }
        }
    }
}
