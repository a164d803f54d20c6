/*
 * Holds chat archive settings: whether messages are recorded, which chat services are archived, a
 * day value per service kept as text, and a select-all flag. One shared instance is created at
 * type load and handed out by GetRef. SaveConfiguration always writes that shared instance to an
 * XML file. LoadConfiguration reads a file into a temporary object and copies each value onto the
 * instance it is called on. So calling it through GetRef is what lets a later save write the
 * loaded values back.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Pelralix.Chat
{
    [Serializable]
    public class ArchiveSetting
    {
        /// <summary>
        /// Created at type load, so GetRef never returns null.
        /// </summary>
        private static ArchiveSetting arcSetting = new ArchiveSetting();
        /// <summary>
        /// Recording is on by default and every service flag is off, until a loaded file replaces
        /// them.
        /// </summary>
        private bool isRecordMsg = true;
        private bool isPelraLix = false;
        private bool isGTalk = false;
        private bool isYahoo = false;
        private bool isMSN = false;
        /// <summary>
        /// The day values are plain strings with no parsing or range check here, and they stay null
        /// until set or loaded.
        /// </summary>
        private string yahDays;
        private string sskiDays;
        private string jabDays;
        private string msnDays;
        private bool isSelectAllIM = false;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build the object during
        /// Deserialize.
        /// </summary>
        public ArchiveSetting()
        {
        }

        public bool IsRecordMsg
        {
            get { return isRecordMsg; }
            set { isRecordMsg = value; }
        }

        public bool IsPelralix
        {
            get { return isPelraLix; }
            set { isPelraLix = value; }
        }

        public bool IsGTalk
        {
            get { return isGTalk; }
            set { isGTalk = value; }
        }

        public bool IsYahoo
        {
            get { return isYahoo; }
            set { isYahoo = value; }
        }

        public bool IsMSN
        {
            get { return isMSN; }
            set { isMSN = value; }
        }

        public string YahDays
        {
            get { return yahDays; }
            set { yahDays = value; }
        }

        public string SSKIDays
        {
            get { return sskiDays; }
            set { sskiDays = value; }
        }

        public string JabDays
        {
            get { return jabDays; }
            set { jabDays = value; }
        }

        public string MsnDays
        {
            get { return msnDays; }
            set { msnDays = value; }
        }

        public bool IsSelectAllIM
        {
            get { return isSelectAllIM; }
            set { isSelectAllIM = value; }
        }

        public static ArchiveSetting GetRef()
        {
            return arcSetting;
        }

        public static void SaveConfiguration(string ArchivePath)
        {
            FileStream configStream = null;
            try
            {
                // FileMode.Create truncates an existing file, so a failure partway through can
                // leave it incomplete.
                configStream = new FileStream(ArchivePath, FileMode.Create);
                XmlSerializer cFormatter = new XmlSerializer(typeof(ArchiveSetting));
                cFormatter.Serialize(configStream, arcSetting);
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and the caller is not told that the save
                // failed.
                Console.WriteLine(ex);
            }
            finally
            {
                // The stream is still null when the FileStream constructor threw, so there is
                // nothing to close.
                if (configStream != null)
                    configStream.Close();
            }
        }

        public void LoadConfiguration(String ArchivePath)
        {
            FileStream configStream = null;
            try
            {
                // If the file is missing, the current values are left unchanged.
                if (File.Exists(ArchivePath) == true)
                {
                    configStream = new FileStream(ArchivePath, FileMode.Open);
                    XmlSerializer cFormatter = new XmlSerializer(typeof(ArchiveSetting));
                    // Deserialize builds cf through the constructor, so an element absent from the
                    // file keeps its default. For example, a missing IsRecordMsg element copies
                    // true over the current value.
                    ArchiveSetting cf = (ArchiveSetting)cFormatter.Deserialize(configStream);
                    this.IsRecordMsg = cf.IsRecordMsg;
                    this.IsPelralix = cf.IsPelralix;
                    this.IsGTalk = cf.IsGTalk;
                    this.IsYahoo = cf.IsYahoo;
                    this.IsMSN = cf.IsMSN;
                    this.YahDays = cf.YahDays;
                    this.SSKIDays = cf.SSKIDays;
                    this.JabDays = cf.JabDays;
                    this.MsnDays = cf.MsnDays;
                    this.IsSelectAllIM = cf.IsSelectAllIM;
                }
            }
            catch (System.Runtime.Serialization.SerializationException se)
            {
                Console.WriteLine(se);
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine(ex);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                if (configStream != null)
                    configStream.Close();
            }

        }
    }

}
