/*
 * Represents one confirmation row as a WPF DependencyObject, with each field a registered
 * dependency property so bindings see changes. A shared static collection, col, is available for
 * holding such rows. Setting ScripCode triggers a callback that looks up the scrip under the
 * current Exchange through MarketData.FetchScrip and copies its name into ScripName. Exchange
 * should therefore be set before ScripCode. The other properties are plain wrappers over GetValue
 * and SetValue. As with any DependencyObject, instances belong to the thread that created them.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public partial class ResponseATViewConfirmation : DependencyObject
    {
        public ResponseATViewConfirmation()
        {

        }
        /// <summary>
        /// One static ObservableCollection shared by all code in the process. It raises
        /// CollectionChanged on add and remove and has no locking of its own.
        /// </summary>
        public static ObservableCollection<ResponseATViewConfirmation> col = new ObservableCollection<ResponseATViewConfirmation>();

        /// <summary>
        /// DependencyProperty.Register throws if a name is registered twice for the same owner
        /// type, so every name constant used below must be distinct. This nullable DateTime
        /// defaults to null, so an unset time reads as null rather than DateTime.MinValue.
        /// </summary>
        public static readonly DependencyProperty InitiatedDateTimeProperty =
        DependencyProperty.Register(TxChartIndicator.DATE_TIME,
                                    typeof(DateTime?),
                                    typeof(ResponseATViewConfirmation), new PropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so its default is null. The other string properties here
        /// default to string.Empty.
        /// </summary>
        public static readonly DependencyProperty GraphNameProperty =
       DependencyProperty.Register(A.G05696, typeof(string),
                                   typeof(ResponseATViewConfirmation));

        /// <summary>
        /// The only property with a change callback. OnScripCodeChanged runs when the effective
        /// value changes, not when the same code is set again.
        /// </summary>
        public static readonly DependencyProperty ScripCodeProperty =
           DependencyProperty.Register(A.G110, typeof(string),
                                       typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty, OnScripCodeChanged));

        public static readonly DependencyProperty ExchangeProperty =
       DependencyProperty.Register(A.G60, typeof(string),
                                   typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ScripNameProperty =
     DependencyProperty.Register(A.G58, typeof(string),
                                 typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ConditionNameProperty =
            DependencyProperty.Register(A.G231, typeof(string),
                                        typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ToolNameProperty =
    DependencyProperty.Register(A.G114, typeof(string),
                                typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty GroupNameProperty =
        DependencyProperty.Register(A.G662, typeof(string),
                                    typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TimeFrameProperty =
      DependencyProperty.Register(A.G663, typeof(string),
                                  typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsGeneratedProperty =
      DependencyProperty.Register(A.G2068, typeof(string),
                                  typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Also a nullable DateTime defaulting to null, kept separate from InitiatedDateTime.
        /// </summary>
        public static readonly DependencyProperty TriggeredDateTimeProperty =
        DependencyProperty.Register(TxChartIndicator.TIME_STAMP,
                                    typeof(DateTime?),
                                    typeof(ResponseATViewConfirmation), new PropertyMetadata(null));

        public static readonly DependencyProperty UniqueIDProperty =
      DependencyProperty.Register(A.G21950, typeof(string),
                                  typeof(ResponseATViewConfirmation), new PropertyMetadata(string.Empty));


        public DateTime? InitiatedDateTime
        {
            get { return (DateTime?)GetValue(InitiatedDateTimeProperty); }
            set { SetValue(InitiatedDateTimeProperty, value); }
        }
        public string GraphName
        {
            get { return (string)GetValue(GraphNameProperty); }
            set { SetValue(GraphNameProperty, value); }
        }
        public  string ScripCode
        {
            get
            {
                return (string)GetValue(ScripCodeProperty);
            }
            set
            {
                SetValue(ScripCodeProperty, value);
            }
        }

        /// <summary>
        /// Derives ScripName from the new code and the current Exchange. For Exchange "X" and new
        /// code "Y", FetchScrip("X", "Y") is consulted. A non-null result is cast to ScripMaster
        /// and its ScripName is stored, while a null result stores string.Empty and clears any
        /// earlier name.
        /// </summary>
        static void OnScripCodeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ResponseATViewConfirmation resATViewConfirmation = (sender as ResponseATViewConfirmation);
            if (resATViewConfirmation != null)
            {
                // Exchange is read at this moment, so setting ScripCode first makes the lookup use
                // Exchange's default, string.Empty. Changing Exchange later does not rerun the
                // lookup. A null Exchange here, or a null new code below, makes ToString throw.
                string tempExchange = resATViewConfirmation.GetValue(ExchangeProperty).ToString();
                // The cast assumes every non-null FetchScrip result is a ScripMaster. Any other
                // type throws InvalidCastException.
                string tempScripName = MarketData.FetchScrip(tempExchange, e.NewValue.ToString()) != null ? ((ScripMaster)MarketData.FetchScrip(tempExchange, e.NewValue.ToString())).ScripName : string.Empty;
                // Written through SetValue, so a ScripName assigned by hand is replaced on the
                // next ScripCode change.
                resATViewConfirmation.SetValue(ScripNameProperty, tempScripName);
            }
        }
        public  string Exchange
        {
            get
            {
                return (string)GetValue(ExchangeProperty);
            }
            set
            {
                SetValue(ExchangeProperty, value);
            }
        }
        public string ScripName
        {
            get
            {
                return (string)GetValue(ScripNameProperty);
            }
            set
            {
                SetValue(ScripNameProperty, value);
            }
        }

        public string ConditionName
        {
            get
            {
                return (string)GetValue(ConditionNameProperty);
            }
            set
            {
                SetValue(ConditionNameProperty, value);
            }
        }

        public string ToolName
        {
            get
            {
                return (string)GetValue(ToolNameProperty);
            }
            set
            {
                SetValue(ToolNameProperty, value);
            }
        }

        public string GroupName
        {
            get
            {
                return (string)GetValue(GroupNameProperty);
            }
            set
            {
                SetValue(GroupNameProperty, value);
            }
        }

        public string TimeFrame
        {
            get
            {
                return (string)GetValue(TimeFrameProperty);
            }
            set
            {
                SetValue(TimeFrameProperty, value);
            }
        }

        /// <summary>
        /// Held as a string that defaults to string.Empty, not as a bool, so callers compare text.
        /// </summary>
        public string IsGenerated
        {
            get
            {
                return (string)GetValue(IsGeneratedProperty);
            }
            set
            {
                SetValue(IsGeneratedProperty, value);
            }
        }

        /// <summary>
        /// Read straight from the dependency property. It is null until set, and nothing here fills
        /// it from other properties.
        /// </summary>
        public DateTime? TriggeredDateTime
        {
            get { return (DateTime?)GetValue(TriggeredDateTimeProperty); }
            set { SetValue(TriggeredDateTimeProperty, value); }
        }

        public string UniqueID
        {
            get
            {
                return (string)GetValue(UniqueIDProperty);
            }
            set
            {
                SetValue(UniqueIDProperty, value);
            }
        }
    }
}
