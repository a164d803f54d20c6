using System;
using System.IO;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Pool
{
    /// <summary>
    /// The application's settings objects: each is read from its file (TypeName.xml) in the
    /// program's data folder when one is there, else it starts at its defaults.
    /// </summary>
    public static class AppSettingsRepo
    {
        public static IgniteSettings GIgniteSettings() { return Load<IgniteSettings>(); }

        public static NewsNEventsSettings GNewsNEventsSettings() { return Load<NewsNEventsSettings>(); }

        public static MKTSettings GMKTSettings() { return Load<MKTSettings>(); }

        public static OrderPopupMsgSetting GOrderPopupMsgSetting() { return Load<OrderPopupMsgSetting>(); }

        private static T Load<T>() where T : new()
        {
            string file = Path.Combine(Constants.AllUsersPath, typeof(T).Name + ".xml");
            try
            {
                if (File.Exists(file))
                    using (var stream = File.OpenRead(file))
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(typeof(AppSettingsRepo), ex);
            }
            return new T();
        }
    }
}
