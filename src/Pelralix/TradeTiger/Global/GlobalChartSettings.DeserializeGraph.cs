using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalChartSettings
    {
        public static ChartSettings DeSerializeGraphData()
        {
            ChartSettings chartsetting = null;
            try
            {
                string configFilePath = TTPath.CurrentSettingFilesPath() + @"\GraphSettings.sc";

                string oldConfigFilePath = TTPath.ChartBasePath + @"\GraphSettings.sc";
                if (File.Exists(oldConfigFilePath))
                {

                    FileStream fs = new FileStream(oldConfigFilePath, FileMode.Open);
                    chartsetting = (ChartSettings)new BinaryFormatter().Deserialize(fs);
                    fs.Close();
                    if (chartSettingValues != null)
                    {
                        chartsetting.lstLastViewd10Charts = chartSettingValues.lstLastViewd10Charts;
                    }
                    var userDirectory = TTPath.ChartBasePath + TTPath.UserDataPath;                    
                    if (!String.IsNullOrEmpty(userDirectory))
                    {
                        var userViewDirectory = new DirectoryInfo(userDirectory);
                    }
                    var userProfilePath = TTPath.ChartBasePath + TTPath.UserDataPath + TTPath.UserId;                    
                    if (!String.IsNullOrEmpty(userProfilePath))
                    {
                        var setfilepath = new DirectoryInfo(userProfilePath);
                    }
                    configFilePath = userProfilePath + @"\GraphSettings.sc";

                    if (File.Exists(configFilePath))
                    {
                        File.Delete(configFilePath);
                        File.Move(oldConfigFilePath, configFilePath);
                    }
                    else
                    {
                        File.Move(oldConfigFilePath, configFilePath);
                    }
                    return SetChartSettingValues(chartsetting);
                }
                else if (File.Exists(configFilePath))
                {
                    FileStream fs = new FileStream(configFilePath, FileMode.Open);
                    chartsetting = (ChartSettings)new BinaryFormatter().Deserialize(fs);
                    fs.Close();
                    if (chartSettingValues != null)
                    {
                        chartsetting.lstLastViewd10Charts = chartSettingValues.lstLastViewd10Charts;
                    }
                    return SetChartSettingValues(chartsetting);
                }
                else
                {
                    chartsetting = CSSettings.Set();
                    if (chartSettingValues != null && chartSettingValues.lstLastViewd10Charts != null)
                    {
                        chartsetting.lstLastViewd10Charts = chartSettingValues.lstLastViewd10Charts;
                    }
                    return chartsetting;
                }
            }
            catch (SerializationException ex)
            {
                ExceptionLogHandler.Log(GeneralEvents.Reference, null, "Exception : " + ex.StackTrace);
                return CSSettings.Set();
            }
            catch (Exception ex)
            {
                ExceptionLogHandler.Log(GeneralEvents.Reference, null, "Exception : " + ex.StackTrace);
                return CSSettings.Set();
            }
        }
    }
}
