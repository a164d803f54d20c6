/*
 * Holds the market-watch colour bands: each ColorSetting pairs an operator and threshold with a
 * background brush, a level tag and flags for which open, high, low and 52-week markers show. Two
 * static lists, a main one and one for RS, are shared across the program. Each list can be built
 * from defaults, written to a binary file in the settings folder and read back, or deep-copied for
 * editing. Brushes are not serialized, so every read and every clone rebuilds BGColor from the
 * ColDisplay text stored with each item, and the string and brush setters raise PropertyChanged so
 * bound views refresh.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MarketWatch
{
    [Serializable]
    public partial class ColorSetting : INotifyPropertyChanged
    {
        #region Declaration
        /// <summary>
        /// Half-width of the default band table: the loops run from -Range to Range, so each
        /// default list holds 2*5+1 = 11 entries, tagged L1 to L11.
        /// </summary>
        public const int Range = 5;
        private string operators;
        private string condition;
        private string conditionStr;
        private string colDispaly;
        private bool isOpenHighVisible;
        private bool isOpenLowVisible;
        private bool isHighOfTheDayVisible;
        private bool isLowOfTheDayVisible;
        private bool is52WeeksHighVisible;
        private bool is52WeeksLowVisible;
        private string level;
        /// <summary>
        /// The brush is skipped by the formatter; colDispaly carries the colour in the file, and
        /// every reader rebuilds the brush from that text.
        /// </summary>
        [NonSerialized]
        private Brush bgColor;
        /// <summary>
        /// Static, so a single value is shared by every caller rather than kept per instance.
        /// </summary>
        private static int selectedSetting = 0;

        /// <summary>
        /// For First time creating color settings.
        /// </summary>
        private static List<ColorSetting> colorSettings = new List<ColorSetting>();
        /// <summary>
        /// For First time creating color settings for RS.
        /// </summary>
        private static List<ColorSetting> colorSettingsForRs = new List<ColorSetting>();
        #endregion

        public static int SelectedSetting
        {
            get { return selectedSetting; }
            set { selectedSetting = value; }
        }
        /// <summary>
        /// These six visibility flags set their fields without raising PropertyChanged, unlike the
        /// string and brush properties further down.
        /// </summary>
        public bool IsOpenHighVisible
        {
            get { return isOpenHighVisible; }
            set { isOpenHighVisible = value; }
        }

        public bool IsOpenLowVisible
        {
            get { return isOpenLowVisible; }
            set { isOpenLowVisible = value; }
        }

        public bool IsHighOfTheDayVisible
        {
            get { return isHighOfTheDayVisible; }
            set { isHighOfTheDayVisible = value; }
        }

        public bool IsLowOfTheDayVisible
        {
            get { return isLowOfTheDayVisible; }
            set { isLowOfTheDayVisible = value; }
        }
        public bool Is52WeeksHighVisible
        {
            get { return is52WeeksHighVisible; }
            set { is52WeeksHighVisible = value; }
        }

        public bool Is52WeeksLowVisible
        {
            get { return is52WeeksLowVisible; }
            set { is52WeeksLowVisible = value; }
        }

        /// <summary>
        /// Getter and Setters;
        /// </summary>
        public static List<ColorSetting> ColorSettings
        {
            // The setter swaps the whole shared list, as the defaults and deserializers do, so
            // code holding the earlier reference keeps seeing the earlier list.
            get { return colorSettings; }
            set { colorSettings = value; }
        }
        public static List<ColorSetting> ColorSettingsForRs
        {
            get { return colorSettingsForRs; }
            set { colorSettingsForRs = value; }
        }
        /// <summary>
        /// Return Default color settings to use it first time.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> DefaultSettings()
        {
            List<ColorSetting> settings = new List<ColorSetting>();
            int level = 1;
            // Negative i become red "<" bands, i = 0 is the white middle band (L6), and positive i
            // become green ">" bands.
            for (int i = -Range; i <= Range; i++)
            {
                if (i == 0)
                {
                    // Both this band and the first green band read "> 0"; they differ only in
                    // colour and level.
                    ColorSetting col = new ColorSetting();
                    col.operators = "> ";
                    col.condition = i.ToString();
                    col.bgColor = Brushes.White;
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);

                    col.IsHighOfTheDayVisible = true;
                    col.IsLowOfTheDayVisible = true;
                    col.IsOpenHighVisible = true;
                    col.IsOpenLowVisible = true;
                    col.Is52WeeksHighVisible = true;
                    col.Is52WeeksLowVisible = true;
                    settings.Add(col);
                }
                else if(i < 0)
                {
                    ColorSetting col = new ColorSetting();
                    col.operators = "< ";
                    // The threshold is shifted one step toward zero: i = -5 gives "< -4" (L1) and
                    // i = -1 gives "< 0" (L5).
                    col.condition = (i + 1).ToString();
                    // Brightness is 20*(5+i+1) percent: L1 gets 20, so red 0xAE = 174 becomes 34
                    // and the 0x02 channels drop to 0, while L5 gets 100 and keeps the full red.
                    col.bgColor = GetBrush("#FFAE0202", 20 * (Range + (i + 1)));
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);

                    col.IsHighOfTheDayVisible = true;
                    col.IsLowOfTheDayVisible = true;
                    col.IsOpenHighVisible = true;
                    col.IsOpenLowVisible = true;
                    col.Is52WeeksHighVisible = true;
                    col.Is52WeeksLowVisible = true;
                    settings.Add(col);
                }
                else
                {
                    ColorSetting col = new ColorSetting();
                    col.operators = "> ";
                    // Shifted toward zero as well: i = 1 gives "> 0" (L7) and i = 5 gives "> 4"
                    // (L11).
                    col.condition = (i - 1).ToString();
                    // This mirrors the red side: 20*(5-(i-1)) gives 100 percent at L7 and 20
                    // percent at L11, so the green darkens outward.
                    col.bgColor = GetBrush("#FF158115", 20 * (Range - (i - 1)));
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);

                    col.IsHighOfTheDayVisible = true;
                    col.IsLowOfTheDayVisible = true;
                    col.IsOpenHighVisible = true;
                    col.IsOpenLowVisible = true;
                    col.Is52WeeksHighVisible = true;
                    col.Is52WeeksLowVisible = true;
                    settings.Add(col);
                }
                // Advanced once per pass, so each level tag follows the entry's position in the
                // list.
                level++;
            }
            return settings;
        }

        /// <summary>
        /// Return Default color settings for RS to use it first time.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> DefaultSettingsForRs()
        {
            List<ColorSetting> settings = new List<ColorSetting>();
            int level = 1;
            // Same 11-band layout and colours as DefaultSettings, but thresholds are scaled by 5
            // and the six visibility flags are left false.
            for (int i = -Range; i <= Range; i++)
            {
                if (i == 0)
                {
                    ColorSetting col = new ColorSetting();
                    col.operators = "> ";
                    col.condition = (i * 5).ToString();
                    col.bgColor = Brushes.White;
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);
                    settings.Add(col);
                }
                else if (i < 0)
                {
                    ColorSetting col = new ColorSetting();
                    col.operators = "< ";
                    // Scaled by 5 after the shift: i = -5 gives "< -20" and i = -1 gives "< 0".
                    col.condition = ((i + 1) * 5).ToString();
                    col.bgColor = GetBrush("#FFAE0202", 20 * (Range + (i + 1)));
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);
                    settings.Add(col);
                }
                else
                {
                    ColorSetting col = new ColorSetting();
                    col.operators = "> ";
                    // i = 1 gives "> 0" and i = 5 gives "> 20".
                    col.condition = ((i - 1) * 5).ToString();
                    col.bgColor = GetBrush("#FF158115", 20 * (Range - (i - 1)));
                    col.colDispaly = col.bgColor.ToString();
                    col.Level = ("L" + level.ToString());
                    col.ConditionStr = (col.Operators + col.Condition);
                    settings.Add(col);
                }
                level++;
            }
            return settings;
        }

        /// <summary>
        /// Save the color Settings to a file.
        /// </summary>
        public static void SerializeColorList()
        {
            FileStream fStream = null;
            try
            {
                // The settings folder is created first so the FileStream below has somewhere to
                // write.
                if (!Directory.Exists(FoldersPath.Reference.SettingsFolder))
                {
                    DirectoryInfo dInf = Directory.CreateDirectory(FoldersPath.Reference.SettingsFolder);
                }
                // FileMode.Create overwrites any earlier file, and the folder is joined by plain
                // concatenation, so SettingsFolder must already end with a path separator.
                fStream = new FileStream(FoldersPath.Reference.SettingsFolder + "ColorSettings.ts", FileMode.Create);
                // Writes the whole list; the brush and the event subscribers are skipped, so only
                // the strings and flags reach disk.
                new BinaryFormatter().Serialize(fStream, ColorSettings);
                GeneralEvents.Reference.InfoText(null, "Color Settings for Atm Changes, Serialized Successfully " + DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                // To catch the possible exceptions.  
                GeneralEvents.Reference.ErrorText(null, "while serializing the list of Default ColorSettings, Some Error Occurred:" + ex.ToString());
            }
            finally
            {
                // Closed in finally so the handle is released even when serializing throws.
                if (fStream != null)
                {
                    fStream.Close();
                }
            }
        }

        /// <summary>
        /// Return back the color Settings saved in a file.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> DeserializeColorList()
        {
            try
            {
                string desPath = FoldersPath.Reference.SettingsFolder + @"ColorSettings.ts";
                GeneralEvents.Reference.InfoText(null, "Deserializing from File:" + desPath);
                string homeDefaultFile = FoldersPath.Reference.SettingsFolder + @"Default-ColorSettings.ts";
                // Load order: the user's file first, then the shipped default file, then the
                // built-in defaults. If a file exists but fails to read, Deserialize logs the
                // error and falls back to the built-in defaults.
                if (File.Exists(desPath))
                {
                    Deserialize(desPath);
                }
                else if (File.Exists(homeDefaultFile))
                {
                    Deserialize(homeDefaultFile);
                }
                else
                {
                    GeneralEvents.Reference.InfoText(null, "Default ColorSettings file NOT exists, returning back defaults: " + desPath);
                    // Reached only when neither file exists; the defaults are kept in memory and
                    // not written to disk here.
                    ColorSettings = DefaultSettings();
                }
            }
            catch (Exception ex)
            {
                // To catch the possible exceptions.  
                GeneralEvents.Reference.ErrorText(null, "while serializing the list of Default ColorSettings, Some Error Occurred:" + ex.ToString());
            }
            // Returns the shared list itself, not a copy, so changes made through the result
            // change ColorSettings.
            return ColorSettings;
        }


        /// <summary>
        /// Reads one file into ColorSettings, restores each brush and upgrades entries that were
        /// saved without ConditionStr.
        /// </summary>
        private static void Deserialize(string desPath)
        {
            try
            {
                GeneralEvents.Reference.InfoText(null, "Deserializing from File:" + desPath);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder rejects any type other than ColorSetting or its list, which makes
                // Deserialize throw so that the inner catch falls back to defaults.
                binaryFormatter.Binder = new ColorSettingBinder();
                // If opening the file throws, only the outer catch runs and ColorSettings keeps
                // whatever it held before.
                Stream stream = new FileStream(desPath, FileMode.Open, FileAccess.Read);
                try
                {
                    // ColorSettings is replaced before the repair loop runs. If conversion throws
                    // partway through, the list is replaced with the built-in defaults.
                    ColorSettings = (List<ColorSetting>)binaryFormatter.Deserialize(stream);
                    int count = 0;
                    foreach (var setting in ColorSettings)
                    {
                        // Rebuilds the brush from the stored "#AARRGGBB" text; assigning BGColor
                        // also rewrites ColDisplay with the new brush's text.
                        Color color = (Color)ColorConverter.ConvertFromString(setting.ColDisplay);
                        setting.BGColor = GetBrush(color);
                        // A null conditionStr marks an entry saved without that field: it takes
                        // the old Condition, and Condition is then replaced by a tag and operator
                        // chosen by list position.
                        if (setting.conditionStr == null)
                        {
                            setting.conditionStr = setting.Condition;
                            // Only the first entry also has its six visibility flags switched on;
                            // the other entries keep the flag values read from the file.
                            if (count == 0)
                            {
                                setting.Condition = "L1";
                                setting.Operators = "< ";
                                ColorSettings[0].IsHighOfTheDayVisible = true;
                                ColorSettings[0].IsLowOfTheDayVisible = true;
                                ColorSettings[0].IsOpenHighVisible = true;
                                ColorSettings[0].IsOpenLowVisible = true;
                                ColorSettings[0].Is52WeeksHighVisible = true;
                                ColorSettings[0].Is52WeeksLowVisible = true;
                            }
                            if (count == 1)
                            {
                                setting.Condition = "L2";
                                setting.Operators = "< ";
                            }
                            if (count == 2)
                            {
                                setting.Condition = "L3";
                                setting.Operators = "< ";
                            }
                            if (count == 3)
                            {
                                setting.Condition = "L4";
                                setting.Operators = "< ";
                            }
                            if (count == 4)
                            {
                                setting.Condition = "L5";
                                setting.Operators = "< ";
                            }
                            if (count == 5)
                            {
                                setting.Condition = "L5";
                                setting.Operators = "> ";
                            }
                            if (count == 6)
                            {
                                setting.Condition = "L5";
                                setting.Operators = "> ";
                            }
                            if (count == 7)
                            {
                                setting.Operators = "> ";
                                setting.Condition = "L6";
                            }
                            if (count == 8)
                            {
                                setting.Condition = "L7";
                                setting.Operators = "> ";
                            }
                            if (count == 9)
                            {
                                setting.Condition = "L8";
                                setting.Operators = "> ";
                            }
                            if (count == 10)
                            {
                                setting.Condition = "L9";
                                setting.Operators = "> ";
                            }

                        }
                        // count is the zero-based position and advances for every entry, repaired
                        // or not, so entries past index 10 keep the copied condition unchanged.
                        count++;
                    }
                    GeneralEvents.Reference.InfoText(null, "Successfully Read deserialized file:" + desPath);
                }
                catch (Exception exe)
                {
                    GeneralEvents.Reference.ErrorText(null,
                    "while serializing the list of Default ColorSettings, Some Error Occurred:" + exe.ToString()
                    );
                    // Any failure, including a colour string the converter cannot parse, discards
                    // the partly repaired list in favour of the built-in defaults.
                    ColorSettings = DefaultSettings();
                }
                finally
                {
                    // Closing here runs before the outer try ends, whether reading succeeded or
                    // fell back.
                    if (stream != null) stream.Close();
                }
                binaryFormatter = null; 
            }
            catch (Exception ex)
            {
                // Catches failures outside the read itself, such as opening the file; these are
                // logged without resetting the list.
                GeneralEvents.Reference.ErrorText(null,
                    "while Deserializing the arrayInput, Some Error Occurred:" + ex.ToString());
            }
        }

        /// <summary>
        /// Save the color Settings for RS to a file.
        /// </summary>
        public static void SerializeColorListForRs()
        {
            FileStream fStream = null;
            try
            {
                // Same steps as SerializeColorList, but it writes ColorSettingsForRs to its own
                // file, ColorSettingsForRs.ts.
                if (!Directory.Exists(FoldersPath.Reference.SettingsFolder))
                {
                    DirectoryInfo dInf = Directory.CreateDirectory(FoldersPath.Reference.SettingsFolder);
                }
                fStream = new FileStream(FoldersPath.Reference.SettingsFolder + "ColorSettingsForRs.ts", FileMode.Create);
                new BinaryFormatter().Serialize(fStream, ColorSettingsForRs);
                GeneralEvents.Reference.InfoText(null, "Color Settings for Atm Changes, Serialized Successfully " + DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                // To catch the possible exceptions.  
                GeneralEvents.Reference.ErrorText(null, "while serializing the list of Default ColorSettings, Some Error Occurred:" + ex.ToString());
            }
            finally
            {
                if (fStream != null)
                {
                    fStream.Close();
                }
            }
        }

        /// <summary>
        /// Return back the color Settings for RS saved in a file.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> DeserializeColorListForRs()
        {
            try
            {
                string desPath = FoldersPath.Reference.SettingsFolder + @"ColorSettingsForRs.ts";
                // Unlike the main list, there is no default-file fallback and no repair of older
                // sets. A read failure resets ColorSettingsForRs to the built-in defaults.
                if (File.Exists(desPath))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // The same binder applies, so a file holding any other type fails the read and
                    // the catch below loads the RS defaults.
                    binaryFormatter.Binder = new ColorSettingBinder();
                    Stream stream = new FileStream(desPath, FileMode.Open, FileAccess.Read);
                    try
                    {
                        ColorSettingsForRs = (List<ColorSetting>)binaryFormatter.Deserialize(stream);
                        foreach (var setting in ColorSettingsForRs)
                        {
                            // The brush is rebuilt from ColDisplay because the brush field is not
                            // stored in the file.
                            Color color = (Color)ColorConverter.ConvertFromString(setting.ColDisplay);
                            setting.BGColor = GetBrush(color);
                        }
                    }
                    catch (Exception exe)
                    {
                        GeneralEvents.Reference.ErrorText(null,
                        "ColorSettingsForRs.ts, Some Error Occurred:" + exe.ToString()
                        );
                        ColorSettingsForRs = DefaultSettingsForRs();
                    }
                    finally
                    {
                        if (stream != null) stream.Close();
                    }
                    binaryFormatter = null;
                }
                else
                {
                    // With no saved file, the RS list is built fresh each time and not written
                    // back here.
                    ColorSettingsForRs = DefaultSettingsForRs();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorText(null,
                    "ColorSettingsForRs.ts, Some Error Occurred:" + ex.ToString());
            }
            // Returns the shared RS list itself, so edits through the result reach
            // ColorSettingsForRs.
            return ColorSettingsForRs;
        }

        /// <summary>
        /// With a percentage at or below zero, the text goes straight to ColorConverter; otherwise
        /// it must be "#AARRGGBB", read two hex digits at a time starting at index 1.
        /// </summary>
        private static Brush GetBrush(string color = null, float percenatge = 0)
        {
            SolidColorBrush colorRed = null;
            try
            {
                if (percenatge <= 0)
                {
                    colorRed = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                }
                else
                {
                    // Any percentage will work (for example 33.33333f).
                    byte A = (byte)byte.Parse(color.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                    // Alpha stays as read; only R, G and B are multiplied by percentage/100 and
                    // truncated, and the callers here pass 20 to 100, which keeps each result
                    // within a byte.
                    byte R = (byte)byte.Parse(color.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                    byte G = (byte)byte.Parse(color.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
                    byte B = (byte)byte.Parse(color.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);

                    // To darken it (the color value can't go below zero).
                    if (R > 0) { R = (byte)((percenatge / 100f) * R); }
                    if (G > 0) { G = (byte)((percenatge / 100f) * G); }
                    if (B > 0) { B = (byte)((percenatge / 100f) * B); }

                    // Build custom color
                    colorRed = new SolidColorBrush(Color.FromArgb(A, R, G, B));
                }
            }
            catch (Exception ex)
            {
                // On any parse error the message is logged and null is returned in place of a
                // brush.
                GeneralEvents.Reference.ErrorText(null, "while Converting the bytes, Exception:" + CharacterConversions.GetExceptionMessage(ex) + ", StackTrace:" + CharacterConversions.GetInnerMostMessage(ex));
            }
            return colorRed;
        }
        public string Operators
        {
            get { return this.operators; }
            set { this.operators = value; NotifyPropertyChanged("Operators"); }
        }
        public string Condition
        {
            get { return this.condition; }
            set { this.condition = value; NotifyPropertyChanged("Condition"); }
        }
        public string ConditionStr
        {
            get { return this.conditionStr; }
            set { this.conditionStr = value; NotifyPropertyChanged("ConditionStr"); }
        }
        public string ColDisplay
        {
            get { return this.colDispaly; }
            set { this.colDispaly = value; NotifyPropertyChanged("ColDisplay"); }
        }
        public string Level
        {
            get { return this.level; }
            set { this.level = value; NotifyPropertyChanged("Level"); }
        }
        public Brush BGColor
        {
            get { return this.bgColor; }
            set
            {
                // Keeps ColDisplay in step with the brush so the text saved to file matches it; a
                // null value throws at value.ToString() before either notification is raised.
                this.bgColor = value;
                this.colDispaly = value.ToString();
                NotifyPropertyChanged("BGColor"); NotifyPropertyChanged("ColDisplay");
            }
        }

        /// <summary>
        /// Clon the settings for changes.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> CloneColors()
        {
            // Deep-copies ColorSettings through a BinaryFormatter round trip in memory, so edits
            // to the copy leave the shared list alone until it is assigned back.
            try
            {
                IFormatter Formatter = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    Formatter.Serialize(stream, ColorSettings);
                    // Rewinds the stream so Deserialize reads from the start of the bytes just
                    // written.
                    long AOFPosition = stream.Seek(0, SeekOrigin.Begin);
                    List<ColorSetting> CustCol = (Formatter.Deserialize(stream)) as List<ColorSetting>;
                    int count = 1;
                    if (CustCol != null)
                    {
                        foreach (var setting in CustCol)
                        {
                            // The brush did not survive the round trip, so it is rebuilt from the
                            // copied ColDisplay text.
                            Color color = (Color)ColorConverter.ConvertFromString(setting.ColDisplay);
                            setting.BGColor = GetBrush(color);
                            // Levels are renumbered from L1 by position and ConditionStr is
                            // rebuilt, so "< " plus "-4" gives "< -4" even where stored values
                            // disagreed.
                            setting.Level = ("L" + count.ToString());
                            setting.ConditionStr = (setting.Operators + setting.Condition);
                            count++;
                        }
                        return CustCol;

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorText(null, string.Concat(new[] { "while Cloning the ColoredStrategy, Some Error Occurred:", CharacterConversions.GetExceptionMessage(ex), ", StackTrace:", CharacterConversions.GetInnerMostMessage(ex), "" }));
            }
            // Reached when the cast yields null or any step throws; callers get null instead of a
            // list.
            return null;
        }

        /// <summary>
        /// Clon the RS settings for changes.
        /// </summary>
        /// <returns></returns>
        public static List<ColorSetting> CloneColorsForRs()
        {
            try
            {
                // Same round trip as CloneColors, applied to ColorSettingsForRs, with the same
                // renumbering and ConditionStr rebuild.
                IFormatter Formatter = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    Formatter.Serialize(stream, ColorSettingsForRs);
                    long AOFPosition = stream.Seek(0, SeekOrigin.Begin);
                    List<ColorSetting> CustCol = (Formatter.Deserialize(stream)) as List<ColorSetting>;
                    int count = 1;
                    if (CustCol != null)
                    {
                        foreach (var setting in CustCol)
                        {
                            Color color = (Color)ColorConverter.ConvertFromString(setting.ColDisplay);
                            setting.BGColor = GetBrush(color);
                            setting.Level = ("L" + count.ToString());
                            setting.ConditionStr = (setting.Operators + setting.Condition);
                            count++;
                        }
                        return CustCol;

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorText(null, string.Concat(new[] { "while Cloning the ColoredStrategy, Some Error Occurred:", CharacterConversions.GetExceptionMessage(ex), ", StackTrace:", CharacterConversions.GetInnerMostMessage(ex), "" }));
            }
            // As with CloneColors, null means the copy could not be made.
            return null;
        }

        /// <summary>
        /// Builds a fresh SolidColorBrush from the colour's four channels, unchanged.
        /// </summary>
        private static Brush GetBrush(Color DRAW_ACTION_COLOR_BG)
        {
            return new SolidColorBrush(Color.FromArgb(DRAW_ACTION_COLOR_BG.A, DRAW_ACTION_COLOR_BG.R, DRAW_ACTION_COLOR_BG.G, DRAW_ACTION_COLOR_BG.B));
        }

        /// <summary>
        /// Subscribers are not serialized, so deserialized and cloned entries start with no
        /// listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Allows only the color settings list to be read back from a settings file.
        /// </summary>
        private sealed class ColorSettingBinder : SerializationBinder
        {
            /// <summary>
            /// Returning null leaves type resolution to the formatter's default; any other name,
            /// including null, throws and stops the read.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string settingName = typeof(ColorSetting).FullName;
                // The second test matches the generic list's full type name when its element type
                // is ColorSetting.
                if (typeName != null &&
                    (typeName.StartsWith(settingName, StringComparison.Ordinal) ||
                     typeName.StartsWith("System.Collections.Generic.List`1[[" + settingName, StringComparison.Ordinal)))
                {
                    return null;
                }
                throw new SerializationException("Unexpected type in color settings file: " + typeName);
            }
        }
    }
}
