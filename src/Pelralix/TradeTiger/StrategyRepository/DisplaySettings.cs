/*
 * Holds one set of display preferences: font settings, foreground and background color channels,
 * buy/sell flags, four alert-popup flags and a group of layout and color auto-properties, in a
 * serializable object that can be copied and compared. Writes to the font and flag properties go
 * through the inherited NotifyPropertyChanged, while the color channels are plain fields. The copy
 * constructor, Equals and GetHashCode all work on the same nineteen field-backed settings, so two
 * objects that match on those compare equal and hash alike. Only Clone carries the auto-properties
 * across to a copy.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    using System;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Binary serialization writes every field here, including the auto-property backing fields,
    /// and it needs Notifier to be serializable as well.
    /// </summary>
    [Serializable]
    public class DisplaySettings : Notifier, IEquatable<DisplaySettings>
    {
        /// <summary>
        /// The first eleven fields change only through NotifyPropertyChanged in their setters; the
        /// eight byte channels are assigned directly.
        /// </summary>
        private bool isbuy;
        private bool issell;
        private bool isEqAlertPopup;
        private bool isFutAlertPopup;
        private bool isCurrAlertPopup;
        private bool isCommAlertPopup;
        private double fontSize;
        private string fontFamily;
        private string fontStyle;
        private string fontWeight;
        private string fontStretch;
        /// <summary>
        /// Each color is kept as four separate byte channels, each 0–255, so copying, comparing and
        /// hashing all happen channel by channel.
        /// </summary>
        private byte foregroundA;
        private byte foregroundR;
        private byte foregroundG;
        private byte foregroundB;
        private byte backgroundA;
        private byte backgroundR;
        private byte backgroundG;
        private byte backgroundB;

        public DisplaySettings()
        {
        }

        /// <summary>
        /// Copies the nineteen field-backed settings through the public setters, so each font and
        /// flag assignment on the new object goes through NotifyPropertyChanged. Auto-properties
        /// such as StrikeSelection and FooterDiff are not copied and stay at their defaults, unlike
        /// with Clone. A null argument throws NullReferenceException on the first read.
        /// </summary>
        public DisplaySettings(DisplaySettings displaySettings)
        {
            BackgroundA =  displaySettings.BackgroundA;
            BackgroundR = displaySettings.BackgroundR;
            BackgroundG = displaySettings.BackgroundG;
            BackgroundB = displaySettings.BackgroundB;
            ForegroundA = displaySettings.ForegroundA;
            ForegroundR = displaySettings.ForegroundR;
            ForegroundG = displaySettings.ForegroundG;
            ForegroundB = displaySettings.ForegroundB;
            FontSize = displaySettings.FontSize;
            FontFamily = displaySettings.FontFamily;
            FontStyle = displaySettings.FontStyle;
            FontWeight = displaySettings.FontWeight;
            FontStretch = displaySettings.FontStretch;
            IsBuy = displaySettings.IsBuy;
            IsSell = displaySettings.IsSell;
            IsCommAlertPopup = displaySettings.IsCommAlertPopup;
            IsCurrAlertPopup = displaySettings.IsCurrAlertPopup;
            IsEqAlertPopup = displaySettings.IsEqAlertPopup;
            IsFutAlertPopup = displaySettings.IsFutAlertPopup;
        }

        public bool IsBuy
        {
            get
            {
                return this.isbuy;
            }

            set
            {
                // The setter makes no assignment of its own, so the field changes only through the
                // by-ref write in the base method; the name string has to be kept in step with the
                // property name by hand.
                this.NotifyPropertyChanged<bool>("IsBuy", ref this.isbuy, value);
            }
        }

        public bool IsSell
        {
            get
            {
                return this.issell;
            }

            set
            {
                this.NotifyPropertyChanged<bool>("IsSell", ref this.issell, value);
            }
        }

        public bool IsEqAlertPopup
        {
            get
            {
                return this.isEqAlertPopup;
            }

            set
            {
                this.NotifyPropertyChanged<bool>("IsEqAlertPopup", ref this.isEqAlertPopup, value);
            }
        }

        public bool IsFutAlertPopup
        {
            get
            {
                return this.isFutAlertPopup;
            }

            set
            {
                this.NotifyPropertyChanged<bool>("IsFutAlertPopup", ref this.isFutAlertPopup, value);
            }
        }

        public bool IsCurrAlertPopup
        {
            get
            {
                return this.isCurrAlertPopup;
            }

            set
            {
                this.NotifyPropertyChanged<bool>("IsCurrAlertPopup", ref this.isCurrAlertPopup, value);
            }
        }

        public bool IsCommAlertPopup
        {
            get
            {
                return this.isCommAlertPopup;
            }

            set
            {
                this.NotifyPropertyChanged<bool>("IsCommAlertPopup", ref this.isCommAlertPopup, value);
            }
        }

        public double FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                this.NotifyPropertyChanged<double>("FontSize", ref this.fontSize, value);
            }
        }

        public string FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                // Font strings may be null. Equals treats two nulls as equal, and GetHashCode maps
                // null to 0.
                this.NotifyPropertyChanged<string>("FontFamily", ref this.fontFamily, value);
            }
        }

        public string FontStyle
        {
            get
            {
                return this.fontStyle;
            }

            set
            {
                this.NotifyPropertyChanged<string>("FontStyle", ref this.fontStyle, value);
            }
        }

        public string FontWeight
        {
            get
            {
                return this.fontWeight;
            }

            set
            {
                this.NotifyPropertyChanged<string>("FontWeight", ref this.fontWeight, value);
            }
        }

        public string FontStretch
        {
            get
            {
                return this.fontStretch;
            }

            set
            {
                this.NotifyPropertyChanged<string>("FontStretch", ref this.fontStretch, value);
            }
        }

        public byte ForegroundA
        {
            get
            {
                return this.foregroundA;
            }

            set
            {
                // Unlike the font and flag setters, the color channel setters assign the field
                // directly and make no NotifyPropertyChanged call.
                this.foregroundA = value;
            }
        }

        public byte ForegroundR
        {
            get
            {
                return this.foregroundR;
            }

            set
            {
                this.foregroundR = value;
            }
        }

        public byte ForegroundG
        {
            get
            {
                return this.foregroundG;
            }

            set
            {
                this.foregroundG = value;
            }
        }

        public byte ForegroundB
        {
            get
            {
                return this.foregroundB;
            }

            set
            {
                this.foregroundB = value;
            }
        }

        public byte BackgroundA
        {
            get
            {
                return this.backgroundA;
            }

            set
            {
                this.backgroundA = value;
            }
        }

        public byte BackgroundR
        {
            get
            {
                return this.backgroundR;
            }

            set
            {
                this.backgroundR = value;
            }
        }

        public byte BackgroundG
        {
            get
            {
                return this.backgroundG;
            }

            set
            {
                this.backgroundG = value;
            }
        }

        public byte BackgroundB
        {
            get
            {
                return this.backgroundB;
            }

            set
            {
                this.backgroundB = value;
            }
        }

        /// <summary>
        /// Compares the same nineteen values the copy constructor copies and ignores the
        /// auto-properties further down, so two objects that differ only in FooterDiff are equal.
        /// Strings compare by value with ==. FontSize also uses ==, so a NaN size never matches,
        /// not even its own copy.
        /// </summary>
        public bool Equals(DisplaySettings other)
        {
            try
            {
                // The cast to object turns this into a plain reference test, so a null argument
                // gives false instead of throwing.
                if ((object)other == null)
                {
                    return false;
                }

                if (this.BackgroundA == other.BackgroundA && this.BackgroundR == other.BackgroundR
                                                          && this.BackgroundG == other.BackgroundG &&
                                                          this.BackgroundB == other.BackgroundB &&
                                                          this.ForegroundA == other.ForegroundA
                                                          && this.ForegroundR == other.ForegroundR &&
                                                          this.ForegroundG == other.ForegroundG
                                                          && this.ForegroundB == other.ForegroundB &&
                                                          this.FontFamily == other.FontFamily && this.FontSize == other.FontSize
                                                          && this.FontStretch == other.FontStretch && this.FontStyle == other.FontStyle &&
                                                          this.FontWeight == other.FontWeight && this.IsBuy == other.IsBuy && this.IsSell == other.IsSell 
                                                          && this.IsCommAlertPopup == other.IsCommAlertPopup && this.IsEqAlertPopup == other.IsEqAlertPopup 
                                                          && this.IsCurrAlertPopup == other.IsCurrAlertPopup && this.IsFutAlertPopup == other.IsFutAlertPopup && this.IsCommAlertPopup==other.IsCommAlertPopup)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // An exception raised while comparing is logged and reported as "not equal" rather
                // than passed to the caller.
                GeneralEvents.Reference.Log("DisplaySettings.Equals()", ex);
                return false;
            }
        }

        /// <summary>
        /// XORs the hashes of the nineteen values Equals compares, so equal objects get equal
        /// hashes; a null string adds 0. XOR cancels matching pairs: IsBuy and IsSell both true
        /// give 1 ^ 1 = 0, the same as both false, and a background channel equal to its foreground
        /// channel drops out too. Such collisions are allowed, since only equal objects must share
        /// a hash.
        /// </summary>
        public override int GetHashCode()
        {
            try
            {
                return this.BackgroundA.GetHashCode()
                    ^ this.BackgroundR.GetHashCode()
                    ^ this.BackgroundG.GetHashCode()
                    ^ this.BackgroundB.GetHashCode()
                    ^ this.ForegroundA.GetHashCode()
                    ^ this.ForegroundR.GetHashCode()
                    ^ this.ForegroundG.GetHashCode()
                    ^ this.ForegroundB.GetHashCode()
                    ^ this.FontSize.GetHashCode()
                    ^ (this.FontFamily != null ? this.FontFamily.GetHashCode() : 0)
                    ^ (this.FontStyle != null ? this.FontStyle.GetHashCode() : 0)
                    ^ (this.FontWeight != null ? this.FontWeight.GetHashCode() : 0)
                    ^ (this.FontStretch != null ? this.FontStretch.GetHashCode() : 0)
                    ^ this.IsBuy.GetHashCode()
                    ^ this.IsSell.GetHashCode()
                    ^ this.IsCommAlertPopup.GetHashCode()
                    ^ this.IsCurrAlertPopup.GetHashCode()
                    ^ this.IsEqAlertPopup.GetHashCode()
                    ^ this.IsFutAlertPopup.GetHashCode();
            }
            catch (Exception ex)
            {
                // On failure the error is logged and every object hashes to 0, which keeps hash
                // containers working, only slower.
                GeneralEvents.Reference.Log("DisplaySettings.GetHashCode()", ex);
                return 0;
            }
        }

        /// <summary>
        /// These auto-properties sit outside the copy constructor, Equals and GetHashCode, and make
        /// no NotifyPropertyChanged call; only Clone carries them to a copy.
        /// </summary>
        public string StrikeSelection { get; set; }
        public int StrategyFontSize { get; set; }
        public string PositiveColor { get; set; }
        public string NegativeColor { get; set; }
        public int FooterDiff { get; set; }
        public string FooterDiffOpenColor { get; set; }
        public string FooterDiffCloseColor { get; set; }
        public int FooterPer { get; set; }
        public int MessageBoxMaxRows { get; set; }
        public int BackGroundSubRed { get; set; }
        public int BackGroundEvenRed { get; set; }
        public int BackGroundOddRed { get; set; }
        public int BackGroundUPRed { get; set; }
        public int BackGroundDownRed { get; set; }
        public int BackGroundSubGreen { get; set; }
        public int BackGroundEvenGreen { get; set; }
        public int BackGroundOddGreen { get; set; }
        public bool IsMarketPriceShow { get; set; }
        public bool IsCurrentPriceShow { get; set; }
        public bool IsSpotPriceShow { get; set; }
        public bool IsIndexPriceShow { get; set; }
        public bool IsMessageShow { get; set; }
        public bool IsProfitExitShow { get; set; }

        /// <summary>
        /// A copy holding the same settings (kept as the baseline to revert to).
        /// </summary>
        public DisplaySettings Clone()
        {
            // MemberwiseClone copies every field of the instance in one shallow pass, including
            // the auto-property backing fields and the base-class fields. Reference fields such as
            // the font strings point at the same objects, and no setter runs, so nothing goes
            // through NotifyPropertyChanged.
            return (DisplaySettings)MemberwiseClone();
        }
    }
}
