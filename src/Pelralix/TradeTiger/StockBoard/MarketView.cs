/*
 * Holds one recommendation row for data binding, with each property backed by a private field.
 * Setters that call NotifyPropertyChanged raise an event under their own name so bound views
 * refresh. The ids, ScripName, RecoFirm and IsActive are stored without notification, so changing
 * them after binding leaves the screen stale. TextLink is worked out from ViewLink on every read,
 * which is why ViewLink's setter announces both names.
 */
using System;
using System.Linq.Expressions;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Row model for one analyst recommendation on a scrip, with its target and stop loss.
    /// </summary>
    [Serializable]
    public class MarketView : Notifier
    {
        private long marketViewId;
        public long MarketViewId
        {
            get { return marketViewId; }
            set { marketViewId = value; }
        }

        private int scripCode;
        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        private string scripName;
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        private string recoFirm;
        public string RecoFirm
        {
            get { return recoFirm; }
            set { recoFirm = value; }
        }

        private int recommendationId;
        public int RecommendationId
        {
            get { return recommendationId; }
            set { recommendationId = value; NotifyPropertyChanged("RecommendationId"); }
        }

        private string recoType;
        public string RecoType
        {
            get { return recoType; }
            set { recoType = value; NotifyPropertyChanged("RecoType"); }
        }

        /// <summary>
        /// Raises "Target", so a binding to Target itself is refreshed by this setter.
        /// </summary>
        private float target;
        public float Target
        {
            get { return target; }
            set { target = value; NotifyPropertyChanged("Target"); }
        }

        private float stopLoss;
        public float StopLoss
        {
            get { return stopLoss; }
            set { stopLoss = value; NotifyPropertyChanged("StopLoss"); }
        }

        /// <summary>
        /// A row that never sets this holds DateTime.MinValue, the default for the struct, and
        /// bindings show that value.
        /// </summary>
        private DateTime recoDate;
        public DateTime RecoDate
        {
            get { return recoDate; }
            set { recoDate = value; NotifyPropertyChanged("RecoDate"); }
        }

        /// <summary>
        /// Stored exactly as given; nothing in this class derives it from Target or StopLoss, so
        /// callers must keep the three consistent.
        /// </summary>
        private float potentialUpDown;
        public float PotentialUpDown
        {
            get { return potentialUpDown; }
            set { potentialUpDown = value; NotifyPropertyChanged("PotentialUpDown"); }
        }

        private string details;
        public string Details
        {
            get { return details; }
            set { details = value; NotifyPropertyChanged("Details"); }
        }

        /// <summary>
        /// Also raises TextLink because that getter is worked out from viewLink.
        /// </summary>
        private string viewLink;
        public string ViewLink
        {
            get { return viewLink; }
            set { viewLink = value; NotifyPropertyChanged("ViewLink"); NotifyPropertyChanged("TextLink"); }
        }

        private string textLink;
        /// <summary>
        /// The getter overwrites the field on every read, so a value set here is replaced by "" or
        /// "Click" depending on whether ViewLink is empty.
        /// </summary>
        public string TextLink
        {
            // A null ViewLink and an empty one both give ""; any other text, e.g. "x", gives
            // "Click". The assignment inside the getter makes the field track the last read.
            get { return textLink = String.IsNullOrEmpty(this.viewLink) ? "" : "Click"; }
            // Still raises TextLink, but anyone reading it back gets the derived text, not the
            // value just set.
            set { textLink = value; NotifyPropertyChanged("TextLink"); }
        }

        private DateTime updateDateTime;
        public DateTime UpdateDateTime
        {
            get { return updateDateTime; }
            set { updateDateTime = value; NotifyPropertyChanged("UpdateDateTime"); }
        }

        /// <summary>
        /// Unlike IndexView's IndexVersion, which is silent, this version number raises a change
        /// event when set.
        /// </summary>
        private long marketVersion;
        public long MarketVersion
        {
            get { return marketVersion; }
            set { marketVersion = value; NotifyPropertyChanged("MarketVersion"); }
        }

        /// <summary>
        /// Byte flag with no notification; any filtering on its value happens outside this class.
        /// </summary>
        private byte isActive;
        public byte IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
    }
}
