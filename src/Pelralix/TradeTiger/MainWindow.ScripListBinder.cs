using Microsoft.Windows.Controls.Ribbon;
using Newtonsoft.Json;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFOrderReport;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Policy;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Automation.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using System.Security;
#if BANKNIFTY
using System.Web.UI.WebControls;
using System.Windows.Ink;
#endif

namespace Pelralix.TradeTiger
{
	public partial class MainWindow
	{

        #region Extra method

        #endregion
        public List<MarketWatchItem> LoadScripList(string fileName, bool isSchemeLoad)
		{
			Stream stream = null;
            try
			{
				stream = File.Open(fileName, FileMode.Open, FileAccess.Read);
				var objfrmt = new BinaryFormatter();
				objfrmt.Binder = new ScripListBinder();
				var temp = (List<MarketWatchItem>) objfrmt.Deserialize(stream);
				return temp;
			}
			catch (Exception excepition)
			{
				Logger.Logger.LogError(excepition.ToString());
				return null;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
			}
		}

        private sealed class ScripListBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var simpleName = new AssemblyName(assemblyName).Name;
                if (simpleName == "mscorlib" || IsOwnAssembly(simpleName))
                {
                    var type = Type.GetType(typeName + ", " + assemblyName, false);
                    if (type != null && IsAllowed(type))
                    {
                        return type;
                    }
                }
                throw new SerializationException("Type not allowed in scrip list: " + typeName);
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    if (type.Namespace != "System.Collections.Generic" && !IsOwnAssembly(type.Assembly.GetName().Name))
                    {
                        return false;
                    }
                    return type.GetGenericArguments().All(IsAllowed);
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || IsOwnAssembly(type.Assembly.GetName().Name);
            }

            private static bool IsOwnAssembly(string simpleName)
            {
                return simpleName != null && simpleName.StartsWith("Pelralix.TradeTiger", StringComparison.Ordinal);
            }
        }


	}
}
