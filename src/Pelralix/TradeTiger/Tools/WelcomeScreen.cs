/*
 * Lets the user enter a CCB value and build a basket of scrips, then sends requests through
 * OnCCBRequest and saves the basket as XML. AddScrips picks the current scrip shown in the label.
 * btnAdd2Lst_Click turns that scrip, with the typed quantity and price, into a row at the top of
 * lstScripList, and the remove button takes selected rows out; TotalAmt is recomputed after each
 * change. btnStartTrading_Click raises a SimulatorAddCCB request, then a SimulatorUpdateDPSR
 * request when the basket yields entries, and writes the list to ScripList.bin, which the
 * constructor reads back.
 */
namespace Pelralix.TradeTiger.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;

    public partial class WelcomeScreen : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Bound as ItemsSource of lstScripLst, so inserts and removals show in the list at once;
        /// the constructor may replace it with the deserialized collection before binding.
        /// </summary>
        private ObservableCollection<ScripList> lstScripList;

        /// <summary>
        /// Current scrip picked by AddScrips; btnAdd2Lst_Click copies its Exchange and ScripCode
        /// into new rows.
        /// </summary>
        private MarketWatchItem scripItem;

        /// <summary>
        /// Running total filled by SumA and SumAA during a Sum pass; it must be reset to 0 before
        /// each pass or amounts from earlier passes are added again.
        /// </summary>
        private double CCBRequestAmt;

        private double totalAmt;

        public WelcomeScreen()
        {
            this.lstScripList = new ObservableCollection<ScripList>();
            MarketWatchItem scrip = new MarketWatchItem();
            this.scripItem = scrip;
            this.InitializeComponent();

            this.lblCashCCB.Text = Constants.CashCCB;

            // Pasting is cancelled in these three boxes so text arrives only by typing, where the
            // TextChanged handlers can check it.
            DataObject.AddPastingHandler(this.txtCCB, new DataObjectPastingEventHandler(this.OnPaste));
            DataObject.AddPastingHandler(this.txtPrice, new DataObjectPastingEventHandler(this.OnPaste));
            DataObject.AddPastingHandler(this.txtQuantity, new DataObjectPastingEventHandler(this.OnPaste));
            // A missing file leaves the empty list; a read or parse failure is reported through
            // FireError and the list stays empty.
            if (File.Exists(Constants.AllUsersPath + @"\ScripList.bin"))
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(Constants.AllUsersPath + @"\ScripList.bin", FileMode.Open);
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<ScripList>));

                    this.lstScripList = (ObservableCollection<ScripList>)serializer.Deserialize(fs);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireError(this, ex);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }

            // A nonzero Constants.CashCCB wins over the saved value; only when it is zero and rows
            // were loaded does the first row's CCB fill the box. Example: CashCCB "0" with a saved
            // first row holding CCB "5000" shows 5000.
            if (this.lstScripList.Count == 0 || Convert.ToDecimal(Constants.CashCCB) != decimal.Zero)
            {
                this.txtCCB.Text = Constants.CashCCB;
            }
            else if (this.lstScripList.Count > 0)
            {
                this.txtCCB.Text = this.lstScripList[0].CCB;
                if (this.lstScripList[0].delIndex == false)
                {
                    this.btnAdd2Lst.IsEnabled = false;
                    this.btnRemoveFrmLst.IsEnabled = true;
                }
            }

            // A delIndex placeholder carries CCB in the file only, so it is dropped before binding
            // and never shown in the list.
            if (this.lstScripList.Count > 0)
            {
                if (this.lstScripList[0].delIndex == true)
                {
                    this.lstScripList.RemoveAt(0);
                }
            }

            this.lstScripLst.ItemsSource = this.lstScripList;
            // With real rows present, Add stays off until AddScrips picks a scrip not already in
            // the list.
            if (this.lstScripList.Count > 0)
            {
                this.btnAdd2Lst.IsEnabled = false;
                this.btnRemoveFrmLst.IsEnabled = true;
            }
        }

        public delegate void OnCCBRequestHandler(Constants.TradeRequestTranCode sender, string e);

        public delegate void OnSimulatorAddScripWnd(object sender);

        /// <summary>
        /// Setting also writes the item's string form into the name label, which btnAdd2Lst_Click
        /// later uses as ScripName and as its blank-name check.
        /// </summary>
        public MarketWatchItem MKT
        {
            get
            {
                return this.scripItem;
            }

            set
            {
                this.scripItem = value;
                this.lblScripNameWithExch.Text = Convert.ToString(this.scripItem);
            }
        }

        /// <summary>
        /// Carries the transaction code and the string form of the request built in
        /// btnStartTrading_Click; nothing is sent when no handler is attached.
        /// </summary>
        public event OnCCBRequestHandler OnCCBRequest;

        public event PropertyChangedEventHandler PropertyChanged;

        public event OnSimulatorAddScripWnd OnSimulatorAddScrip;

        /// <summary>
        /// Raises PropertyChanged for the given property name; TotalAmt uses it so bindings to the
        /// total refresh.
        /// </summary>
        private void Log(string p)
        { if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(p)); }

        public double TotalAmt
        {
            get
            {
                return this.totalAmt;
            }

            set
            {
                this.totalAmt = value;
                this.Log("TotalAmt");
            }
        }

        /// <summary>
        /// With an empty basket, any item becomes current and both buttons are enabled. Otherwise,
        /// an item whose Exchange and ScripCode pair is already in the list is ignored, leaving the
        /// current scrip and the Add button as they were.
        /// </summary>
        public void AddScrips(MarketWatchItem MWItm)
        {
            if (this.lstScripList.Count == 0)
            {
                this.MKT = MWItm;
                this.btnAdd2Lst.IsEnabled = true;
                if (this.btnRemoveFrmLst.IsEnabled == false)
                {
                    this.btnRemoveFrmLst.IsEnabled = true;
                }
            }
            else
            {
                if ((from d in this.lstScripList where (d.Exchange == MWItm.Exchange) && (d.ScripCode == MWItm.ScripCode) select d).FirstOrDefault() == null)
                {
                    this.MKT = MWItm;
                    this.btnAdd2Lst.IsEnabled = true;
                }
            }
        }

        private void btnAdd2Lst_Click(object sender, RoutedEventArgs e)
        {
            // A row is added only when the name, price and quantity are all nonblank; otherwise
            // the code after this block builds a message for each blank field.
            if ((this.lblScripNameWithExch.Text != string.Empty) && (this.txtPrice.Text != string.Empty) && this.txtPrice.Text.Length > 0)
            {
                if ((this.txtQuantity.Text != string.Empty) && (this.txtQuantity.Text.Length > 0))
                {
                    try
                    {
                        // Newest rows go to index 0. A non-numeric quantity or price throws before
                        // Insert, so nothing is added and the error goes to FireError.
                        this.lstScripList.Insert(0, new ScripList { Exchange = this.MKT.Exchange, ScripCode = this.MKT.ScripCode, ScripName = this.lblScripNameWithExch.Text, Quantity = Convert.ToInt32(this.txtQuantity.Text), Price = Convert.ToDouble(this.txtPrice.Text) });
                        this.CCBRequestAmt = 0;
                        // The Sum result is not used; the total comes from SumAA adding each
                        // Amount into CCBRequestAmt. Example: rows of 50.0 and 20.0 leave 70.0,
                        // which TotalAmt then publishes.
                        double sumAmount = this.lstScripList.Sum(record => this.SumAA(record));
                        this.TotalAmt = this.CCBRequestAmt;
                        // Makes this control the source for its own bindings.
                        this.DataContext = this;
                        // Add stays off until AddScrips supplies a new scrip, so the same scrip
                        // cannot be added twice in a row.
                        this.btnAdd2Lst.IsEnabled = false;
                        return;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.FireError(this, ex);
                        return;
                    }
                }
            }

            // Each blank field adds its own line, so a blank quantity and a blank price give two
            // lines joined by Environment.NewLine.
            string Msg = string.Empty;
            if (this.lblScripNameWithExch.Text == string.Empty)
            {
                Msg = "Scrip Name should not be blank.";
            }

            if (this.txtQuantity.Text == string.Empty)
            {
                Msg = string.IsNullOrEmpty(Msg) ? "Quantity should be greater than Zero." : Msg + System.Environment.NewLine + "Quantity should be greater than Zero.";
            }

            if (this.txtPrice.Text == string.Empty)
            {
                Msg = string.IsNullOrEmpty(Msg) ? "Price should be greater than Zero." : Msg + System.Environment.NewLine + "Price should be greater than Zero.";
            }

            CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show(Msg, Constants.Title, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
        }

        private void btnRemoveFrmLst_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstScripLst.SelectedItems.Count > 0)
            {
                int i = 0;
                // Removing an item from the bound collection also drops it from SelectedItems, so
                // the loop always takes index 0 and ends once the selection is empty. The total is
                // recomputed after each removal.
                while (this.lstScripLst.SelectedItems.Count > 0)
                {
                    bool remove = this.lstScripList.Remove((ScripList)this.lstScripLst.SelectedItems[i]);
                    this.CCBRequestAmt = 0;
                    double sumAmount = this.lstScripList.Sum(record => this.SumA(record));
                    this.TotalAmt = this.CCBRequestAmt;
                    i = 0;
                }
            }

            // An empty basket leaves nothing to remove, so the button is disabled.
            if (this.lstScripList.Count == 0)
            {
                this.btnRemoveFrmLst.IsEnabled = false;
            }
        }

        private void btnStartTrading_Click(object sender, RoutedEventArgs e)
        {
            decimal ccb;
            // The requests and the save run only when the CCB box parses as a nonzero decimal;
            // blank, zero or unparsable text shows the prompt at the end instead.
            if (decimal.TryParse(this.txtCCB.Text, out ccb) && ccb != 0)
            {
                if (Convert.ToDecimal(this.txtCCB.Text) != decimal.Zero)
                {
                    // The header uses the session ID and the default client ID, with blank app,
                    // user and team IDs.
                    OrderReportHeader T = new OrderReportHeader();
                    T.SessionID = Constants.SessionID.ToString();
                    T.SequenceNo = "1144";
                    T.ClientID = Constants.DefaultClientID;
                    T.AppID = string.Empty;
                    T.UserID = string.Empty;
                    T.TeamID = string.Empty;
                    T.TraderID = Constants.DefaultClientID;

                    SimulatorAddCCBRequest cl = new SimulatorAddCCBRequest();
                    cl.Header = T;
                    // CCB takes Constants.CashCCB while CCBStatus takes the typed text, and DPSR
                    // comes from GetUser.
                    cl.CCB = Constants.CashCCB;
                    cl.CCBDate = Constants.ExchangeTime.ToString(Constants.DateTimeFormat);
                    cl.CCBTime = Constants.ExchangeTime.ToString(Constants.TimeFormat);
                    cl.CCBStatus = this.txtCCB.Text;
                    cl.DPSR = this.GetUser();
                    cl.Message = "Valid";

                    if (this.OnCCBRequest != null)
                    {
                        this.OnCCBRequest(Constants.TradeRequestTranCode.SimulatorAddCCB, cl.ToString());
                    }
                }
                else
                {
                    string str = " \n Please Enter the Cash Margin 0 to proceed.";
                    CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.Show(str, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
                    return;
                }

                if (this.lstScripList.Count > 0)
                {
                    string strBasket = string.Empty;
                    // Only rows whose Exchange equals Constants.DefaultClientID go into the
                    // basket, each as code|quantity followed by a colon. Example: rows A with 10
                    // and B with 5 give "A|10:B|5:".
                    for (int i = 0; i < this.lstScripList.Count; i++)
                    {
                        if (this.lstScripList[i].Exchange == Constants.DefaultClientID)
                        {
                            strBasket = strBasket == string.Empty ? this.lstScripList[i].ScripCode + "|" + this.lstScripList[i].Quantity.ToString() + ":" : strBasket + this.lstScripList[i].ScripCode + "|" + this.lstScripList[i].Quantity.ToString() + ":";
                        }
                    }

                    // When no rows match, no SimulatorUpdateDPSR request is sent.
                    if (strBasket != string.Empty)
                    {
                        OrderReportHeader T = new OrderReportHeader();
                        T.SessionID = Constants.SessionID.ToString();
                        T.SequenceNo = "1146";
                        T.ClientID = Constants.DefaultClientID;
                        T.AppID = string.Empty;
                        T.UserID = string.Empty;
                        T.TeamID = string.Empty;
                        T.TraderID = Constants.DefaultClientID;

                        SimulatorUpdateDPSR cl = new SimulatorUpdateDPSR();

                        cl.Header = T;
                        cl.Basket = strBasket;
                        // DPSR is chosen the same way as in GetUser; for any other user it is left
                        // unset.
                        switch (UserInfo.UserId)
                        {
                            case Constants.User.TradeTiger:
                                cl.DPSR = Constants.TTID;
                                break;
                            case Constants.User.PelralixUser:
                            case Constants.User.VendorUser:
                                cl.DPSR = Constants.Branch;
                                break;
                        }

                        cl.DPClientID = Constants.DefaultDPSRID;
                        if (this.OnCCBRequest != null)
                        {
                            this.OnCCBRequest(Constants.TradeRequestTranCode.SimulatorUpdateDPSR, cl.ToString());
                        }
                    }
                }

                FileStream fs = null;
                try
                {
                    // FileMode.Create replaces any earlier file, so the saved list reflects the
                    // current basket.
                    fs = new FileStream(Constants.AllUsersPath + @"\ScripList.bin", FileMode.Create);
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<ScripList>));
                    // The first row carries the CCB text. With an empty basket, a delIndex
                    // placeholder is inserted for that purpose and removed right after writing, so
                    // the visible list keeps only real rows.
                    if (this.lstScripList.Count == 0)
                    {
                        this.lstScripList.Insert(0, new ScripList { CCB = this.txtCCB.Text, delIndex = true });
                    }
                    else
                    {
                        this.lstScripList[0].CCB = this.txtCCB.Text;
                    }

                    serializer.Serialize(fs, this.lstScripList);
                    if (this.lstScripList[0].delIndex == true)
                    {
                        this.lstScripList.RemoveAt(0);
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireError(this, ex);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            else
            {
                CustomMessageBox.MessageBoxResult result3 = CustomMessageBox.Show("Enter Cash Margin.", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
            }
        }

        /// <summary>
        /// Cancelling the paste command and marking it handled stops pasted text from reaching the
        /// box.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
            e.Handled = true;
        }

        /// <summary>
        /// Maps the current user to Constants.TTID or Constants.Branch; any other user, or an
        /// exception, yields an empty string.
        /// </summary>
        private string GetUser()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.TradeTiger:
                        return Constants.TTID;
                    case Constants.User.PelralixUser:
                    case Constants.User.VendorUser:
                        return Constants.Branch;
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireError(this, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Text longer than 8 characters is cut back to its first 8, with the caret moved to the
        /// end. If that throws, the character before the caret is removed instead, and a failure
        /// there is reported through FireError.
        /// </summary>
        private void txtQuantity_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            try
            {
                if (tb.Text.Contains(string.Empty))
                {
                    if (tb.Text.Length > 8)
                    {
                        int start = tb.Text.IndexOf(string.Empty);
                        tb.Text = tb.Text.Remove(8);
                        tb.CaretIndex = tb.Text.Length;
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    int c = tb.CaretIndex - 1;
                    tb.Text = tb.Text.Remove(c, 1);
                    tb.SelectionStart = c;
                    tb.SelectionLength = 0;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireError(null, "Error While AddScrip-->txtQuantity_TextChanged " + ex.Message + " " + ex.Source);
                }
            }
        }

        /// <summary>
        /// Selecting everything on focus lets the next keystroke replace the whole quantity.
        /// </summary>
        private void txtQuantity_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }

        /// <summary>
        /// Text longer than 5 characters is cut back to its first 5, with the caret placed at the
        /// end. Example: typing 123456 leaves 12345.
        /// </summary>
        private void txtPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text.Contains(string.Empty))
            {
                if (tb.Text.Length > 5)
                {
                    int start = tb.Text.IndexOf(string.Empty);
                    tb.Text = tb.Text.Remove(5);
                    tb.CaretIndex = tb.Text.Length;
                }
            }

            if (!tb.Text.Contains(string.Empty))
            {
                try
                {
                    int c = tb.CaretIndex - 1;
                    tb.Text = tb.Text.Remove(c, 1);
                    tb.SelectionStart = c;
                    tb.SelectionLength = 0;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireError(null, "Error While AddScrip-->txtPrice_TextChanged " + ex.Message + " " + ex.Source);
                }
            }
        }

        /// <summary>
        /// Only raises OnSimulatorAddScrip with the handler's name as sender; nothing happens when
        /// no handler is attached.
        /// </summary>
        private void BtnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnSimulatorAddScrip != null)
            {
                this.OnSimulatorAddScrip("BtnAddScrip_Click");
            }
        }

        /// <summary>
        /// Empty text or text that parses as a decimal is kept. Otherwise the character just before
        /// the caret is removed and the caret is put back there. Example: "12.5x" becomes "12.5".
        /// With the caret at 0, Remove throws and the error goes to FireError.
        /// </summary>
        private void txtCCB_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            decimal value;
            if (tb.Text.Length == 0 || decimal.TryParse(tb.Text, out value))
            {
                return;
            }

            try
            {
                int c = tb.CaretIndex - 1;
                tb.Text = tb.Text.Remove(c, 1);
                tb.SelectionStart = c;
                tb.SelectionLength = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireError(null, "Error While AddScrip-->txtCCB_TextChanged " + ex.Message + " " + ex.Source);
            }
        }

        /// <summary>
        /// BeginInvoke moves the label update onto the label's UI thread, so this can be called
        /// from other threads. It returns before the text changes.
        /// </summary>
        public void UpdateCCB()
        {
            object value = this.lblCashCCB.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                this.lblCashCCB.Text = Constants.CashCCB;
            }));
        }

        /// <summary>
        /// Adds the row's Amount into CCBRequestAmt and returns the new running value, which is why
        /// callers reset the field first; SumA works the same way.
        /// </summary>
        private double SumAA(ScripList sl)
        {
            return this.CCBRequestAmt += sl.Amount;
        }

        private double SumA(ScripList sl)
        {
            return this.CCBRequestAmt += sl.Amount;
        }
    }
}
