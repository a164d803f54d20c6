/*
 * Builds the whole settings screen in code: InitializeComponent creates every tab's elements into
 * the fields declared here, subscribes the control's handlers, then nests everything through Tab,
 * Group, Fill and Rows into vertical StackPanels and auto-height Grid rows under the single
 * TabControl tcSettings. A horizontal strip of three buttons goes under the tab control, and the
 * two are stacked as the control's Content. The layout fields stay null until InitializeComponent
 * runs, so it must be called before any member touches them, whereas the long block of initialized
 * fields exists as soon as the control is constructed. An element may pass through the helpers
 * only once, because WPF throws when an element that already has a parent is added to another
 * panel.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Links;
using System.Net.NetworkInformation;

namespace Pelralix.TradeTiger.UserSettings
{
    public partial class UserSettingsControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Root of the tab layout. InitializeComponent adds thirteen tabs to its Items in the order
        /// the code lists them, General first and Alert last, and stacks it above the shared button
        /// strip.
        /// </summary>
        internal TabControl tcSettings;
        /// <summary>
        /// Public, so code outside this class's assembly can reach it directly. Tab replaces its
        /// Content with one vertical StackPanel holding the General elements in the order they are
        /// listed.
        /// </summary>
        public TabItem TiGeneral;
        /// <summary>
        /// Subscribes to both PreviewMouseLeftButtonUp and PreviewMouseRightButtonUp. As tunnelling
        /// preview events, these reach the handlers before the bubbling mouse-up events are raised
        /// on the TextBox.
        /// </summary>
        internal TextBox txtInActiveMinutes;
        /// <summary>
        /// Checked goes to chkFocusonReport_click and Unchecked to chkFocusUch_click, the same pair
        /// that chkFocusOnReportWatch uses. Checked and Unchecked also fire when code assigns
        /// IsChecked, so loading a saved value into this box runs the handlers too, unlike the
        /// Click subscriptions used elsewhere in this control.
        /// </summary>
        internal CheckBox chkFocusOnReport;
        internal CheckBox chkGeneralOption1;
        /// <summary>
        /// Has its own Checked/Unchecked pair, chkFocusonMarketWatch_click and
        /// chkFocusUcMarketWatch_click. As with the report box, assigning IsChecked in code
        /// triggers them.
        /// </summary>
        internal CheckBox chkFocusOnMarketWatch;
        /// <summary>
        /// Sits directly after chkFocusOnMarketWatch in the General panel and is followed by
        /// txtTickQryItm. Tab keeps the argument order as the top-to-bottom order.
        /// </summary>
        internal TextBox txtActWtchItm;
        internal TextBox txtTickQryItm;
        /// <summary>
        /// chkGeneralOption2 through chkGeneralOption12 are created bare and placed in numeric
        /// order directly in the General tab's panel, between txtTickQryItm and chkDefLay.
        /// </summary>
        internal CheckBox chkGeneralOption2;
        internal CheckBox chkGeneralOption3;
        internal CheckBox chkGeneralOption4;
        internal CheckBox chkGeneralOption5;
        internal CheckBox chkGeneralOption6;
        internal CheckBox chkGeneralOption7;
        internal CheckBox chkGeneralOption8;
        internal CheckBox chkGeneralOption9;
        internal CheckBox chkGeneralOption10;
        internal CheckBox chkGeneralOption11;
        internal CheckBox chkGeneralOption12;
        /// <summary>
        /// Both Checked and Unchecked go to ChkDefLay_Checked, so that handler runs on every change
        /// of state and must read IsChecked itself to learn which way it went. The initialized
        /// ChkDefLay further down is a separate CheckBox: C# names are case-sensitive, so setting
        /// one leaves the other unchanged.
        /// </summary>
        internal CheckBox chkDefLay;
        /// <summary>
        /// Laid out between chkDefLay and btnDefLay, and a different element from the initialized
        /// txtDefaultLay field.
        /// </summary>
        internal TextBox txtDefLay;
        /// <summary>
        /// Its Click runs BtnDefLay_Click. The three default-layout elements appear one under
        /// another in the order chkDefLay, txtDefLay, btnDefLay.
        /// </summary>
        internal Button btnDefLay;
        internal CheckBox chkGeneralOption13;
        internal CheckBox chkGeneralOption14;
        /// <summary>
        /// Group gives it a new vertical StackPanel holding rbGeneral1 and rbGeneral2, so the two
        /// radio buttons share a parent panel. WPF groups RadioButtons that have no GroupName by
        /// their parent, so checking one clears the other.
        /// </summary>
        internal GroupBox grpGeneral1;
        internal RadioButton rbGeneral1;
        internal RadioButton rbGeneral2;
        /// <summary>
        /// Holds speGeneral1, rbGeneral3, rbGeneral4, chkFocusOnReportWatch, speGeneral2,
        /// chkGeneralOption15 and lbGeneral, in that order. Because rbGeneral3 and rbGeneral4 sit
        /// in this group's panel, they form their own exclusive pair, apart from rbGeneral1 and
        /// rbGeneral2.
        /// </summary>
        internal GroupBox grpGeneral2;
        internal SpinEdit speGeneral1;
        internal RadioButton rbGeneral3;
        internal RadioButton rbGeneral4;
        /// <summary>
        /// Shares chkFocusonReport_click and chkFocusUch_click with chkFocusOnReport, so inside
        /// those handlers the sender is the only way to tell the two boxes apart.
        /// </summary>
        internal CheckBox chkFocusOnReportWatch;
        internal SpinEdit speGeneral2;
        internal CheckBox chkGeneralOption15;
        internal ListBox lbGeneral;
        /// <summary>
        /// btnGeneralDef runs btnGeneralDef_Click and btnGeneralSave runs btnGeneralSave_Click.
        /// They are the last two entries of the General panel, so they render below every option.
        /// </summary>
        internal Button btnGeneralDef;
        internal Button btnGeneralSave;

        /// <summary>
        /// Public, as are TiGeneral, tabMarketWatch, tiShortcuts, tiMessenger, tiDynamicRep,
        /// tabIgnite, TiNewsEvents and tbAlert. tiMisc, tiResearch, tiInfo and tiAdmin are
        /// internal, so changing a tab's accessibility changes what other assemblies can reach.
        /// </summary>
        public TabItem tbLayoutColor;
        internal ListBox lbControlColors;
        internal TextBox txtColor1;
        internal TextBox txtColor2;
        internal TextBox txtColor3;
        /// <summary>
        /// Placed just before a horizontal strip of 24 Borders, each 16 by 16, that
        /// InitializeComponent builds in a local panel. Those swatches are not stored in fields, so
        /// other members reach them only through the tab's element tree.
        /// </summary>
        internal Border bdrSelectedColor;
        /// <summary>
        /// Click goes to layColDefault_Click, and btnLaySave's Click goes to btnLaySave_Click. Both
        /// come last in the colour tab's panel.
        /// </summary>
        internal Button btnLayColDefault;
        internal Button btnLaySave;

        public TabItem tabMarketWatch;
        /// <summary>
        /// Handles KeyUp through lbMarketWatchColumns_KeyUp, which is raised after a key is
        /// released while the list or one of its items has keyboard focus.
        /// </summary>
        internal ListBox lbMarketWatchColumns;
        internal Button btnDown;
        internal Button btnUP;
        /// <summary>
        /// bdrColor1 to bdrColor11 each come from a separate CreateColorBorder call. In the panel,
        /// each of bdrColor5 to bdrColor11 is preceded by its txbColor TextBlock, while bdrColor1
        /// to bdrColor4 are listed without one.
        /// </summary>
        internal Border bdrColor1;
        internal Border bdrColor2;
        internal Border bdrColor3;
        internal Border bdrColor4;
        internal TextBlock txbColor5;
        internal Border bdrColor5;
        internal TextBlock txbColor6;
        internal Border bdrColor6;
        internal TextBlock txbColor7;
        internal Border bdrColor7;
        internal TextBlock txbColor8;
        internal Border bdrColor8;
        internal TextBlock txbColor9;
        internal Border bdrColor9;
        internal TextBlock txbColor10;
        internal Border bdrColor10;
        internal TextBlock txbColor11;
        internal Border bdrColor11;
        internal Button btnFont;
        /// <summary>
        /// Its View is set to gridView before the columns are added. The thirteen colMarketWatch
        /// columns are then added in numeric order, so colMarketWatch1 sits at index 0 of Columns
        /// and colMarketWatch13 at index 12.
        /// </summary>
        internal GridControl gcMarketWatch;
        /// <summary>
        /// Public, and the very view instance that gcMarketWatch shows. If gcMarketWatch.View were
        /// replaced elsewhere, this field would keep pointing at a view that is no longer
        /// displayed.
        /// </summary>
        public TableView gridView;
        internal GridColumn colMarketWatch1;
        internal GridColumn colMarketWatch2;
        internal GridColumn colMarketWatch3;
        internal GridColumn colMarketWatch4;
        internal GridColumn colMarketWatch5;
        internal GridColumn colMarketWatch6;
        internal GridColumn colMarketWatch7;
        internal GridColumn colMarketWatch8;
        internal GridColumn colMarketWatch9;
        internal GridColumn colMarketWatch10;
        internal GridColumn colMarketWatch11;
        internal GridColumn colMarketWatch12;
        internal GridColumn colMarketWatch13;
        internal Button btnMktDefault;
        internal Button btnMktSave;

        public TabItem tiShortcuts;
        /// <summary>
        /// Gets one ColumnDefinition, cdShortcuts, and sixteen auto-height rows from Rows, one
        /// element per row in argument order. cmbModifier1 to cmbModifier3 take rows 0 to 2,
        /// txtKey1 to txtKey3 rows 3 to 5, txtQuantity1 to txtQuantity3 rows 6 to 8, and
        /// txbQuantity row 9. txtQuantity4 to txtQuantity6 take rows 10 to 12, then txbShortcut,
        /// cmbControlName and cmbHotKey take rows 13 to 15.
        /// </summary>
        internal System.Windows.Controls.Grid grdShortcuts;
        /// <summary>
        /// The grid's only column. Every child defaults to column 0, so resizing this definition
        /// resizes the column for all sixteen rows at once.
        /// </summary>
        internal ColumnDefinition cdShortcuts;
        internal ComboBox cmbModifier1;
        internal ComboBox cmbModifier2;
        internal ComboBox cmbModifier3;
        /// <summary>
        /// txtKey1, txtKey2 and txtKey3 each have their own PreviewKeyDown handler. The tunnelling
        /// event reaches the handler before the TextBox processes the key, so a handler that sets
        /// Handled keeps the key from being typed as text.
        /// </summary>
        internal TextBox txtKey1;
        internal TextBox txtKey2;
        internal TextBox txtKey3;
        internal TextBox txtQuantity1;
        internal TextBox txtQuantity2;
        internal TextBox txtQuantity3;
        internal TextBlock txbQuantity;
        internal TextBox txtQuantity4;
        internal TextBox txtQuantity5;
        internal TextBox txtQuantity6;
        internal TextBlock txbShortcut;
        internal ComboBox cmbControlName;
        internal ComboBox cmbHotKey;
        /// <summary>
        /// Follows grdShortcuts in the Shortcuts panel, below the sixteen rows and above the
        /// default and save buttons and the browse row.
        /// </summary>
        internal ListView lvShortCuts;
        /// <summary>
        /// btnDefaultShorCuts runs btnDefaultShorCuts_Click and btnShorcutSave runs
        /// btnShorcutSave_Click.
        /// </summary>
        internal Button btnDefaultShorCuts;
        internal Button btnShorcutSave;
        internal TextBox txtBrowsePath;
        internal Button btnBrowse;
        internal Button btnClear;

        /// <summary>
        /// One of the smallest tabs: this one holds only chkMessenger1 and chkMessenger2, and
        /// tiMisc holds only cmbMisc.
        /// </summary>
        public TabItem tiMessenger;
        internal CheckBox chkMessenger1;
        internal CheckBox chkMessenger2;

        public TabItem tiDynamicRep;
        /// <summary>
        /// The first element of the dynamic-report tab, placed above every group in that tab.
        /// </summary>
        internal CheckBox chkDynamicRepEnable;
        /// <summary>
        /// Its three CheckBoxes all route Click to chkLmtCash_Unchecked. Click fires on each user
        /// toggle in either direction but not when code assigns IsChecked, so loading saved values
        /// does not run the handler.
        /// </summary>
        internal GroupBox grpLmtCash;
        internal CheckBox chkLmtCash1;
        internal CheckBox chkLmtCash2;
        internal CheckBox chkLmtCash3;
        /// <summary>
        /// chkLmtComm1 to chkLmtComm3 all share chkLmtComm_Click, so the handler must use the
        /// sender to tell the three apart.
        /// </summary>
        internal GroupBox grpLmtComm;
        internal CheckBox chkLmtComm1;
        internal CheckBox chkLmtComm2;
        internal CheckBox chkLmtComm3;
        /// <summary>
        /// Filled through Fill rather than Group, so chkDynamicRep1 and chkDynamicRep2 sit in a
        /// plain vertical panel with no header or frame. spDynamicRep2 does the same for
        /// chkDynamicRep3 and chkDynamicRep4.
        /// </summary>
        internal StackPanel spDynamicRep1;
        internal CheckBox chkDynamicRep1;
        internal CheckBox chkDynamicRep2;
        internal StackPanel spDynamicRep2;
        internal CheckBox chkDynamicRep3;
        internal CheckBox chkDynamicRep4;
        /// <summary>
        /// chkBplFno1 and chkBplFno2 share chkBplFno_Click, and chkLmtCurr1 to chkLmtCurr3 in
        /// grpLmtCurr share chkLmtCurr_Click, following the same one-handler-per-group pattern as
        /// the cash and commodity groups.
        /// </summary>
        internal GroupBox grpBplFno;
        internal CheckBox chkBplFno1;
        internal CheckBox chkBplFno2;
        internal GroupBox grpLmtCurr;
        internal CheckBox chkLmtCurr1;
        internal CheckBox chkLmtCurr2;
        internal CheckBox chkLmtCurr3;
        /// <summary>
        /// Collects the column list, the two move buttons, the font-size button and two colour
        /// borders into one group. btnDynDown, btnDynUp and btnFontSize each have their own Click
        /// handler.
        /// </summary>
        internal GroupBox grpDynamicRepColumns;
        internal ListBox lbDynamicRepColumns;
        internal Button btnDynDown;
        internal Button btnDynUp;
        internal Button btnFontSize;
        /// <summary>
        /// Both dynamic colour borders send MouseLeftButtonDown to btnUpCol_Click. A Border has no
        /// Click event, so the mouse-down is what lets it act as a button, and the handler must
        /// check the sender to know which border was pressed.
        /// </summary>
        internal Border bdrDynColor1;
        internal Border bdrDynColor2;
        /// <summary>
        /// btnDynamicRepDefault runs btnDynamicRepDefault_Click and btnDynamicRepSave runs
        /// btnDynamicRepSave_Click. Both are the last two entries of the tab.
        /// </summary>
        internal Button btnDynamicRepDefault;
        internal Button btnDynamicRepSave;

        internal TabItem tiMisc;
        internal ComboBox cmbMisc;

        public TabItem tabIgnite;
        internal GroupBox grpIgAlert;
        internal CheckBox chkIgEnable;
        /// <summary>
        /// The alert group lists sldIg1, speIg1, lblIg, sldIg2 and speIg2 in that order, so each
        /// slider sits directly above a SpinEdit, and nothing here binds the two together. Nothing
        /// here sets a range either, so WPF's Slider defaults of Minimum 0 and Maximum 10 apply:
        /// assigning 30 is coerced to 10 until a range is set.
        /// </summary>
        internal Slider sldIg1;
        internal SpinEdit speIg1;
        internal Label lblIg;
        internal Slider sldIg2;
        internal SpinEdit speIg2;
        internal Button btnIgTest;
        internal GroupBox grpIgPopup;
        /// <summary>
        /// chkIgDisableAllPopup and chkXltDisableAllPopup each route Click to a handler of their
        /// own, while chkIgOption, which shares their group, has none attached here.
        /// </summary>
        internal CheckBox chkIgDisableAllPopup;
        internal CheckBox chkXltDisableAllPopup;
        internal CheckBox chkIgOption;
        /// <summary>
        /// btnIgnite runs btnIgnite_Click and btnIgniteSave runs btnIgniteSave_Click, below both
        /// Ignite groups.
        /// </summary>
        internal Button btnIgnite;
        internal Button btnIgniteSave;

        internal TabItem tiResearch;
        internal GroupBox grpResAlert;
        internal CheckBox chkResAlert;
        /// <summary>
        /// Laid out like the Ignite alert group: sldRes1, speRes1, lblRes, sldRes2 and speRes2,
        /// with the same default Slider range of 0 to 10 because nothing here sets one.
        /// </summary>
        internal Slider sldRes1;
        internal SpinEdit speRes1;
        internal Label lblRes;
        internal Slider sldRes2;
        internal SpinEdit speRes2;
        internal Button btnTest;
        internal GroupBox grpFundamental;
        internal Button btnUpdateFundamental;
        internal CheckBox chkFundamental;
        /// <summary>
        /// Placed inside grpFundamental after btnUpdateFundamental and chkFundamental, with Click
        /// going to chkEnableResearch_Click.
        /// </summary>
        internal CheckBox chkEnableResearch;
        internal GroupBox grpPopup;
        /// <summary>
        /// The only child of grpPopup, with Click going to chkDisableAllPopup_Click. The
        /// initialized chkDisableAllPopUp further down differs only in the case of one letter and
        /// is a separate element.
        /// </summary>
        internal CheckBox chkDisableAllPopup;
        internal GroupBox grpCall;
        /// <summary>
        /// Heads grpCall above grdCallWatch and has its own handler, chkCallMain_Click, while the
        /// twelve boxes below all share chkCallWatch_Click. The same main-box-plus-rows pattern
        /// repeats in grpDer, grpComm and grpCurr.
        /// </summary>
        internal CheckBox chkCallMain;
        /// <summary>
        /// Rows gives it twelve auto-height rows, with chkCallWatch1 in row 0 through
        /// chkCallWatch12 in row 11.
        /// </summary>
        internal System.Windows.Controls.Grid grdCallWatch;
        /// <summary>
        /// Each chkCallWatch box comes from CreateCheckBox, so it is subscribed to
        /// chkCallWatch_Click as it is created.
        /// </summary>
        internal CheckBox chkCallWatch1;
        internal CheckBox chkCallWatch2;
        internal CheckBox chkCallWatch3;
        internal CheckBox chkCallWatch4;
        internal CheckBox chkCallWatch5;
        internal CheckBox chkCallWatch6;
        internal CheckBox chkCallWatch7;
        internal CheckBox chkCallWatch8;
        internal CheckBox chkCallWatch9;
        internal CheckBox chkCallWatch10;
        internal CheckBox chkCallWatch11;
        internal CheckBox chkCallWatch12;
        /// <summary>
        /// Contains only grdScrip, whose two rows hold chkMWScrip in row 0 and chkRptScrip in row
        /// 1, each with its own Click handler.
        /// </summary>
        internal GroupBox grpScrip;
        internal System.Windows.Controls.Grid grdScrip;
        internal CheckBox chkMWScrip;
        internal CheckBox chkRptScrip;
        internal GroupBox grpDer;
        /// <summary>
        /// Built with CreateCheckBox like the boxes under it, while chkCallMain is created and
        /// subscribed inline; both end up with the same kind of Click subscription.
        /// </summary>
        internal CheckBox chkDerMain;
        /// <summary>
        /// Three rows, chkDerWatch1 to chkDerWatch3 in rows 0 to 2, all sharing chkDerWatch_Click.
        /// </summary>
        internal System.Windows.Controls.Grid grdDerWatch;
        internal CheckBox chkDerWatch1;
        internal CheckBox chkDerWatch2;
        internal CheckBox chkDerWatch3;
        internal GroupBox grpComm;
        internal CheckBox chkCommMain;
        /// <summary>
        /// Five rows, chkCommWatch1 to chkCommWatch5 in rows 0 to 4, all sharing
        /// chkCommWatch_Click.
        /// </summary>
        internal System.Windows.Controls.Grid grdCommWatch;
        internal CheckBox chkCommWatch1;
        internal CheckBox chkCommWatch2;
        internal CheckBox chkCommWatch3;
        internal CheckBox chkCommWatch4;
        internal CheckBox chkCommWatch5;
        internal GroupBox grpCurr;
        internal CheckBox chkCurrMain;
        /// <summary>
        /// Nine rows, chkCurrencyWatch1 to chkCurrencyWatch9 in rows 0 to 8, sharing
        /// chkCurrencyWatch_Click. It is a different Grid from the initialized grdCurrencyWatch.
        /// </summary>
        internal System.Windows.Controls.Grid grdCurrWatch;
        internal CheckBox chkCurrencyWatch1;
        internal CheckBox chkCurrencyWatch2;
        internal CheckBox chkCurrencyWatch3;
        internal CheckBox chkCurrencyWatch4;
        internal CheckBox chkCurrencyWatch5;
        internal CheckBox chkCurrencyWatch6;
        internal CheckBox chkCurrencyWatch7;
        internal CheckBox chkCurrencyWatch8;
        internal CheckBox chkCurrencyWatch9;
        /// <summary>
        /// btnResDefault and btnResSave close the Research tab, below all of its groups.
        /// </summary>
        internal Button btnResDefault;
        internal Button btnResSave;

        /// <summary>
        /// Holds a single group whose three grids are created empty, so inside the vertical panel
        /// they take no height until rows or children are added to them.
        /// </summary>
        internal TabItem tiInfo;
        internal GroupBox grpInfo;
        internal System.Windows.Controls.Grid grdInfo1;
        internal System.Windows.Controls.Grid grdInfo2;
        internal System.Windows.Controls.Grid grdInfo3;
        internal Button btnInfo;

        public TabItem TiNewsEvents;
        internal GroupBox grpNews;
        /// <summary>
        /// rbNews1 to rbNews4 share grpNews's panel and so form one exclusive set, separate from
        /// rbEvents1 to rbEvents4, which share grpEvents's panel.
        /// </summary>
        internal RadioButton rbNews1;
        internal RadioButton rbNews2;
        internal RadioButton rbNews3;
        internal RadioButton rbNews4;
        internal Border bdrNewsPreview;
        /// <summary>
        /// bdrANColor1 to bdrANColor4 all send MouseLeftButtonDown to btnANColor_Click, so the
        /// sender identifies which of the four colours was clicked.
        /// </summary>
        internal Border bdrANColor1;
        internal Border bdrANColor2;
        internal Border bdrANColor3;
        internal Border bdrANColor4;
        internal Button btnANFont;
        internal GroupBox grpEvents;
        internal RadioButton rbEvents1;
        internal RadioButton rbEvents2;
        internal RadioButton rbEvents3;
        internal RadioButton rbEvents4;
        /// <summary>
        /// btnNewNeventsDefault runs btnNewNeventsDefault_Click and btnNewNeventsSave runs
        /// btnNewNeventsSave_Click.
        /// </summary>
        internal Button btnNewNeventsDefault;
        internal Button btnNewNeventsSave;

        internal TabItem tiAdmin;
        /// <summary>
        /// Public, like gbCustomerSelection and gbUpdatePBClientLst, so other assemblies can reach
        /// these admin groups as a whole.
        /// </summary>
        public GroupBox grbAdvanceOrder;
        /// <summary>
        /// First in its group, above chkAdvanceOrder1 to chkAdvanceOrder5, with separate Checked
        /// and Unchecked handlers. Both also fire when code assigns IsChecked.
        /// </summary>
        internal CheckBox chkAdvanceOrder;
        internal CheckBox chkAdvanceOrder1;
        internal CheckBox chkAdvanceOrder2;
        internal CheckBox chkAdvanceOrder3;
        internal CheckBox chkAdvanceOrder4;
        internal CheckBox chkAdvanceOrder5;
        /// <summary>
        /// rbCustomer1 and rbCustomer2 share this group's panel, so WPF keeps only one of them
        /// checked.
        /// </summary>
        public GroupBox gbCustomerSelection;
        internal RadioButton rbCustomer1;
        internal RadioButton rbCustomer2;
        public GroupBox gbUpdatePBClientLst;
        /// <summary>
        /// Click runs btnUpdatePB_Click. The button also carries a ContextMenu whose single item,
        /// mnuGenerateList, runs mnuGenerateList_Click, and WPF opens that menu on a right-click,
        /// so one button offers both actions.
        /// </summary>
        internal Button btnUpdatePB;
        /// <summary>
        /// Parented by btnUpdatePB's ContextMenu rather than by any panel, which is why it appears
        /// in no Tab or Group call.
        /// </summary>
        internal MenuItem mnuGenerateList;
        internal Button btnAdmin;
        internal Button btnAdminSave;

        public TabItem tbAlert;
        internal CheckBox chkAlert1;
        internal CheckBox chkAlert2;
        internal CheckBox chkAlert3;
        internal TextBlock txbAlert1;
        internal TextBlock txbAlert2;
        internal TextBlock txbAlert3;
        internal TextBlock txbAlert4;
        /// <summary>
        /// Hosts hpUpdate as an inline. A Hyperlink is a text element rather than a UIElement, so
        /// it goes into the TextBlock's Inlines instead of a panel, and its Click runs
        /// HpUpdate_Click.
        /// </summary>
        internal TextBlock txbAlert5;
        internal Hyperlink hpUpdate;
        internal Button btnAlertDefault;
        internal Button btnAlertSave;

        /// <summary>
        /// btnDefault, btnSave and btnCancel sit in a horizontal StackPanel that follows tcSettings
        /// in the root vertical panel, so they stay visible whichever tab is selected. They are
        /// distinct from the per-tab default and save buttons.
        /// </summary>
        internal Button btnDefault;
        internal Button btnSave;
        internal Button btnCancel;

        /// <summary>
        /// The elements the control's other members read and write under their own names
        /// (loading, saving and defaulting the settings), each of the type its uses give. They
        /// are created with the control and hold the values those members load and save; the
        /// layout above does not place them.
        /// </summary>
        internal System.Windows.Controls.Border brdrTColor = new System.Windows.Controls.Border();
        /// <summary>
        /// Field initializers run before any constructor body, so these elements exist before
        /// InitializeComponent is called, unlike the fields declared above them, which stay null
        /// until it runs.
        /// </summary>
        internal System.Windows.Controls.Border brdrBColor = new System.Windows.Controls.Border();
        internal System.Windows.Controls.Border brdrDownPColor = new System.Windows.Controls.Border();
        internal System.Windows.Controls.Border brdrUpPColor = new System.Windows.Controls.Border();
        internal Pelralix.TradeTiger.Tools.ColorPicker set1 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set2 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set3 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set5 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set6 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set7 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker set8 = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker prBackground = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker prText = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker prDown = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker prUp = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker cpDynamicUpColor = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal Pelralix.TradeTiger.Tools.ColorPicker cpDynamicDownColor = new Pelralix.TradeTiger.Tools.ColorPicker();
        internal System.Windows.Controls.CheckBox GC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallALPHADELIVERY = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallBTST = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallDerivativeCall = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallIntraday = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallMID = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallMomentum = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallPositional = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallPremiumTechnicalView = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallSmartTrade = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallSmartTrade250 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallSmartTrade500 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCallSmartTradeMega = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommInterCommSpread = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerWatDerIdea = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerWatPairTrade = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// A separate CheckBox from chkDisableAllPopup, which InitializeComponent places in
        /// grpPopup; the names differ only in the case of one letter.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkDisableAllPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableResearchAllPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableTradeHunterPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableXltPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsBeepOnResAlert = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsEnableResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsShowResearchAlert = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkReportScrip = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.Slider sliderResAlertOpacity = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.Slider IgAlertDtn = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.Slider ResAlertDtn = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.Slider sliderIgAlertOpacity = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.CheckBox CD = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// Not the chkDefLay that InitializeComponent places in the General tab and subscribes to
        /// ChkDefLay_Checked. This separate CheckBox differs only in its first letter, so reading
        /// or setting it does not affect the box on screen.
        /// </summary>
        internal System.Windows.Controls.CheckBox ChkDefLay = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// Distinct from chkIsDynCashRptEnablePB further down; the two differ only in the case of
        /// the first letter and hold independent states.
        /// </summary>
        internal System.Windows.Controls.CheckBox ChkIsDynCashRptEnablePB = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// Distinct from chkShowAllTrades further down, which has a trailing s; each keeps its own
        /// IsChecked.
        /// </summary>
        internal System.Windows.Controls.CheckBox ChkShowAllTrade = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.StackPanel CommWatches = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel CurrWatches = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.CheckBox DD = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.StackPanel DerWatches = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.CheckBox ED = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.Grid GD = new System.Windows.Controls.Grid();
        internal System.Windows.Controls.CheckBox HC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox IB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox IC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox ID = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox JB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox JD = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox KB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox KD = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox MC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox SB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox SC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.StackPanel SmartTrade = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.CheckBox TB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.TextBox TxtboxClosedEnded = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxDebt = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxDiversified = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxEquity = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxEquityDebt = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxFMP = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxFnd = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxGlAndBon = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxIncomeDividend = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxIndex = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxMip = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxMny = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxOpenEnded = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxSector = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxShortTerm = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox TxtboxTaxplanning = new System.Windows.Controls.TextBox();
        internal DevExpress.Xpf.Grid.GridColumn askColumn = new DevExpress.Xpf.Grid.GridColumn();
        internal System.Windows.Controls.TextBox ax = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.CheckBox ay = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox az = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.TextBox bb = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox bc = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.CheckBox bd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox be = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bf = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bg = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bh = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bi = new System.Windows.Controls.CheckBox();
        internal DevExpress.Xpf.Grid.GridColumn bidColumn = new DevExpress.Xpf.Grid.GridColumn();
        internal System.Windows.Controls.CheckBox bj = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bk = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bl = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bn = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bo = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.TextBox bp = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.CheckBox br = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bs = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox bv = new System.Windows.Controls.CheckBox();
        internal DevExpress.Xpf.Editors.SpinEdit bx = new DevExpress.Xpf.Editors.SpinEdit();
        internal System.Windows.Controls.CheckBox bz = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox cb = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox cbGridHorzLines = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.ComboBox cbOptionChainSettings = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cboAlertDuration = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cboAlertOpc = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cboDuration = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cboIdle = new System.Windows.Controls.ComboBox();
        internal DevExpress.Xpf.Editors.SpinEdit cc = new DevExpress.Xpf.Editors.SpinEdit();
        internal System.Windows.Controls.CheckBox cd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox ch_IsDynamicCashOrdRptorPB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox ch_ShowFOTurnOverPosSummary = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkActiveRep = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAdvancePreOrder = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAlertEmail = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAllCommodityCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAllCurrencyCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAllDerivativeCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAllEquityCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAllResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAlphaDelivery = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAlwaysOnTop = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkAutoSign = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBTST = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBTSTCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBeepOnIgAlert = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBeepOnResAlert = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBeepOnResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBest5Bid = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBestCallOfDayCurrency = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBestCallOfDayPremium = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkBestCallofDayMega = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCashLmt = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCashMTM = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCashOps = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCashPL = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkClassicOptionChain = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommDTC = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommIntraday = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommLmt = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommMTM = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommMomentum = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommOps = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommPl = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommPositional = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCommodoityWatchAll = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrCross = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrCrossCurrency = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrDir = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrDirectional = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrIntraday = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrLmt = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrMTM = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrMomentum = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrOps = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrOption = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrOptions = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrOptionsStrategy = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrPl = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrPosi = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrPositional = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrSmartChart = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrSpecialResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrStrategy = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrTechnical = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrWatchAll = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCurrencyWatch = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// chkCustID and chkCustId differ only in the case of the final letter and are two
        /// independent CheckBoxes.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkCustID = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkCustId = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDODisableTHandler = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerIdea = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerIdeaLinear = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerWatDerIdeaLinear = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerWatchAll = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerivativeCall = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerivativeCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDerivativeIdeas = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisWhatsNew = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableAllIgnite = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableAllr = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDisableXLTWindow = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkDynRep = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkEnableChart = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkEnableConfWnd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkEnbResearch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkFnoMTM = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkFnoOps = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkFnoPl = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// Distinct from chkhideribbon further down, which is spelled entirely in lower case;
        /// setting one leaves the other unchanged.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkHideRibbon = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIndicesOnTop = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkInterComm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkInterCommoditySpread = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIntradayCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIntradayComm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIntradayFuture = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsAdminOrder = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsAdvanceOrderEnabled = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsBBOrderEnabled = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsBeepOnIgAlert = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// chkIsDefaultLay and chkIsDefultLay are two separate boxes whose names differ by one
        /// letter.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkIsDefaultLay = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsDefultLay = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsDynCashRptEnablePB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsMsgScrollToEnd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkIsPreOrderEnabled = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLiveRecommendations = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvBplFno1 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvBplFno2 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtCash1 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtCash2 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtCash3 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtComm1 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtComm2 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvLmtComm3 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvUseLmtCurr1 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvUseLmtCurr2 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkLvUseLmtCurr3 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMW = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMWCompare = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMWGridHrz = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMarketInsight = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMomentum = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMomentumCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMomtmComm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkMsgScrollToEnd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkNewOptionChain = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkNewOptionChainLayout = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkNews = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkNormalAsTradingSymbol = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkOptimisedConfirm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkOptimisedConfirmation = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkOrdBook = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPairTrade = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPopUpAlertState = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPosiCom = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPositional = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPositionalCalls = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPremiumTechView = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPremiumTechnicalViews = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkPrintOnBottomMsgBoard = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkRemindSMS = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkReportCompare = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkResCompany = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkResScrips = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkRptActive = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkRptMarketMen = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkRptMarketWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkS2kID = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkScrollMsgBoard = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowAllTrades = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowBest5Bid = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowChart = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowConfOrderMsgColor = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowCustId = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowDelPosWndCB = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowDisableUserCurrencyWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowDisclaimer = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// chkShowFOTurnOverSummary and chkShowFOTurnoverSummary differ only in the case of one
        /// letter and are independent elements.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkShowFOTurnOverSummary = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowFOTurnoverSummary = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowFn = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowIndicator = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowIndicatorsMW = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowMenu = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowMenuinMW = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowNews = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowOpenNLNPCurrencyWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowOrderCurrencyWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowReportWindow = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowResearchAlert = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowSepWindowForRepMW = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowTaskBar = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowTradeHunterPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowTradesCurrencyWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowUserLoginCurrencyWatch = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkShowXltPopUp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSkipOrderConfirm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSmartTrade = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSmartTrade250 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSmartTrade500 = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSmartTradeAll = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSmartTradeMega = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkStandardAsTradingSymbol = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkSyncColor = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkTradeConfirmWindowActive = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkTurnover = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkWatchlistIndicesonTop = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chk_IsAdvOdr = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chk_IsPreOrder = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chk_IsadminOrder = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox chkhideribbon = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.ListBox clGr = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.ComboBox cmbOrderKey1 = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cmbOrderKey2 = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ComboBox cmbOrderKey3 = new System.Windows.Controls.ComboBox();
        internal System.Windows.Controls.ListBox co = new System.Windows.Controls.ListBox();
        internal DevExpress.Xpf.Grid.GridControl dgShortCuts = new DevExpress.Xpf.Grid.GridControl();
        internal System.Windows.Controls.TextBox ed = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ee = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ef = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox eg = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox eh = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ei = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ej = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ek = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox el = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox en = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox eo = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox ep = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.ListBox et = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.CheckBox fb = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fd = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fe = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox ff = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fh = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fi = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fj = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fl = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fm = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fo = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fp = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fr = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.CheckBox fs = new System.Windows.Controls.CheckBox();
        internal System.Windows.Controls.ListBox fv = new System.Windows.Controls.ListBox();
        internal DevExpress.Xpf.Grid.GridColumn g_LTP = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn g_LTQ = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn g_RecentClose = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn g_TotalQty = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn g_perChange = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn g_seq = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridControl gc = new DevExpress.Xpf.Grid.GridControl();
        internal DevExpress.Xpf.Grid.GridControl gcLayoutColumns = new DevExpress.Xpf.Grid.GridControl();
        internal DevExpress.Xpf.Grid.GridControl gcMktColumns = new DevExpress.Xpf.Grid.GridControl();
        internal System.Windows.Controls.TextBox ge = new System.Windows.Controls.TextBox();
        /// <summary>
        /// A different Grid from grdCurrWatch, the one InitializeComponent fills with the nine
        /// currency-watch rows.
        /// </summary>
        internal System.Windows.Controls.Grid grdCurrencyWatch = new System.Windows.Controls.Grid();
        internal DevExpress.Xpf.Grid.GridControl gridMktWatch = new DevExpress.Xpf.Grid.GridControl();
        internal System.Windows.Controls.StackPanel hb = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel hf = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel hh = new System.Windows.Controls.StackPanel();
        internal DevExpress.Xpf.Grid.GridColumn ignoreAlert = new DevExpress.Xpf.Grid.GridColumn();
        internal DevExpress.Xpf.Grid.GridColumn ignoreMWAlert = new DevExpress.Xpf.Grid.GridColumn();
        internal System.Windows.Controls.Grid il = new System.Windows.Controls.Grid();
        internal System.Windows.Controls.ListBox itemsControl = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.ListBox lstBeeps = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.ListBox lstControlColors = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.ListBox lstMktWatchColHeader = new System.Windows.Controls.ListBox();
        internal System.Windows.Controls.ListBox lvSettingsItems = new System.Windows.Controls.ListBox();
        internal DevExpress.Xpf.Grid.GridColumn mwAlertColumn = new DevExpress.Xpf.Grid.GridColumn();
        /// <summary>
        /// Declared as Sliders, so their values are doubles in Value, coerced into the default
        /// range of 0 to 10 unless a range is set.
        /// </summary>
        internal System.Windows.Controls.Slider numIgAlertDuration = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.Slider numIgAlertOpacity = new System.Windows.Controls.Slider();
        internal DevExpress.Xpf.Editors.SpinEdit numOrderConfirmationTime = new DevExpress.Xpf.Editors.SpinEdit();
        internal DevExpress.Xpf.Editors.SpinEdit penOptionChainPrice = new DevExpress.Xpf.Editors.SpinEdit();
        internal System.Windows.Controls.StackPanel pnlCommodityCalls = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel pnlCurrencyCalls = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel pnlDerivativeCalls = new System.Windows.Controls.StackPanel();
        internal System.Windows.Controls.StackPanel pnlEquityCalls = new System.Windows.Controls.StackPanel();
        internal DevExpress.Xpf.Grid.GridColumn positionsColumn = new DevExpress.Xpf.Grid.GridColumn();
        internal System.Windows.Controls.RadioButton radioFNViewByTime = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioFnA_ViewbyPer = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioFnA_ViewbyTime = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioSortAsce = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioSortAscendornum = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioSortDesc = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioSortDescornum = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioViewbyPer = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton radioViewbyTime = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rbExpiryByExpiryType = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rbExpiryOnLimitted = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rbOldOptionChainLayout = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rdDecendOrd = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rdFNDecendOrd = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rdFNViewByPerc = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rdViewByPerc = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.RadioButton rdViewBytime = new System.Windows.Controls.RadioButton();
        internal System.Windows.Controls.CheckBox setwhatsnew = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// A TextBox, so its value is a string in Text that callers must parse, unlike the Sliders
        /// txtResAlertDuration and txtResAlertOpacity below, whose values are doubles.
        /// </summary>
        internal System.Windows.Controls.TextBox sldrOpacity = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBlock txbOrder1CashQty = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBlock txbOrder1DerLots = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBlock txbOrder2CashQty = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBlock txbOrder2DerLots = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBlock txbOrder3CashQty = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBlock txbOrder3DerLots = new System.Windows.Controls.TextBlock();
        internal System.Windows.Controls.TextBox txtBackground = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtCashQty1 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtCashQty2 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtCashQty3 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtDefaultLay = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtDerLot1 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtDerLot2 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtDerLot3 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtDown = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtFont = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtGridLimit = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtLayFileSelect = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtLayName = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtOptimisedConfirmationInSecs = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtOrder1 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtOrder2 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtOrder3 = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtOrderConfim = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtQryTickInterval = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtRemindEmail = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtRemindShortSMS = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtRepTime = new System.Windows.Controls.TextBox();
        /// <summary>
        /// Declared as a Slider, so code reads and writes Value as a double rather than Text.
        /// Without a range set, a value above 10 is coerced to 10.
        /// </summary>
        internal System.Windows.Controls.Slider txtResAlertDuration = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.Slider txtResAlertOpacity = new System.Windows.Controls.Slider();
        internal System.Windows.Controls.TextBox txtTimeLimit2Disp = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.TextBox txtUp = new System.Windows.Controls.TextBox();
        internal System.Windows.Controls.Primitives.UniformGrid ugMIItems = new System.Windows.Controls.Primitives.UniformGrid();
        internal System.Windows.Controls.Primitives.UniformGrid ugMWItems = new System.Windows.Controls.Primitives.UniformGrid();
        internal System.Windows.Controls.Primitives.UniformGrid ugMussItems = new System.Windows.Controls.Primitives.UniformGrid();
        internal System.Windows.Controls.Primitives.UniformGrid ugRPTitems = new System.Windows.Controls.Primitives.UniformGrid();

        /// <summary>
        /// Subscribes Loaded to UserControl_Loaded, then builds the sections tab by tab, attaching
        /// each handler as soon as its element exists. The tabs are assembled only after every
        /// section is built, because Tab, Group and Rows read the fields at call time, and a field
        /// still null there makes the panel's Add throw. A second call would create fresh elements
        /// and add a second Loaded subscription, so UserControl_Loaded would then run twice per
        /// load.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += UserControl_Loaded;

            // General
            tcSettings = new TabControl();
            TiGeneral = new TabItem();
            txtInActiveMinutes = new TextBox();
            txtInActiveMinutes.PreviewMouseLeftButtonUp += txtInActiveMinutes_PreviewMouseLeftButtonUp;
            txtInActiveMinutes.PreviewMouseRightButtonUp += txtInActiveMinutes_PreviewMouseRightButtonUp;
            chkFocusOnReport = new CheckBox();
            chkFocusOnReport.Checked += chkFocusonReport_click;
            chkFocusOnReport.Unchecked += chkFocusUch_click;
            chkGeneralOption1 = new CheckBox();
            chkFocusOnMarketWatch = new CheckBox();
            chkFocusOnMarketWatch.Checked += chkFocusonMarketWatch_click;
            chkFocusOnMarketWatch.Unchecked += chkFocusUcMarketWatch_click;
            txtActWtchItm = new TextBox();
            txtTickQryItm = new TextBox();
            chkGeneralOption2 = new CheckBox();
            chkGeneralOption3 = new CheckBox();
            chkGeneralOption4 = new CheckBox();
            chkGeneralOption5 = new CheckBox();
            chkGeneralOption6 = new CheckBox();
            chkGeneralOption7 = new CheckBox();
            chkGeneralOption8 = new CheckBox();
            chkGeneralOption9 = new CheckBox();
            chkGeneralOption10 = new CheckBox();
            chkGeneralOption11 = new CheckBox();
            chkGeneralOption12 = new CheckBox();
            chkDefLay = new CheckBox();
            chkDefLay.Checked += ChkDefLay_Checked;
            chkDefLay.Unchecked += ChkDefLay_Checked;
            txtDefLay = new TextBox();
            btnDefLay = new Button();
            btnDefLay.Click += BtnDefLay_Click;
            chkGeneralOption13 = new CheckBox();
            chkGeneralOption14 = new CheckBox();
            grpGeneral1 = new GroupBox();
            rbGeneral1 = new RadioButton();
            rbGeneral2 = new RadioButton();
            grpGeneral2 = new GroupBox();
            speGeneral1 = new SpinEdit();
            rbGeneral3 = new RadioButton();
            rbGeneral4 = new RadioButton();
            chkFocusOnReportWatch = new CheckBox();
            chkFocusOnReportWatch.Checked += chkFocusonReport_click;
            chkFocusOnReportWatch.Unchecked += chkFocusUch_click;
            speGeneral2 = new SpinEdit();
            chkGeneralOption15 = new CheckBox();
            lbGeneral = new ListBox();
            btnGeneralDef = new Button();
            btnGeneralDef.Click += btnGeneralDef_Click;
            btnGeneralSave = new Button();
            btnGeneralSave.Click += btnGeneralSave_Click;

            // Layout colours
            tbLayoutColor = new TabItem();
            lbControlColors = new ListBox();
            txtColor1 = new TextBox();
            txtColor2 = new TextBox();
            txtColor3 = new TextBox();
            bdrSelectedColor = new Border();
            StackPanel palette = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            for (int i = 0; i < 24; i++)
            {
                Border swatch = new Border { Width = 16, Height = 16 };
                palette.Children.Add(swatch);
            }
            btnLayColDefault = new Button();
            btnLayColDefault.Click += layColDefault_Click;
            btnLaySave = new Button();
            btnLaySave.Click += btnLaySave_Click;

            // Market watch
            tabMarketWatch = new TabItem();
            lbMarketWatchColumns = new ListBox();
            lbMarketWatchColumns.KeyUp += lbMarketWatchColumns_KeyUp;
            btnDown = new Button();
            btnUP = new Button();
            bdrColor1 = CreateColorBorder();
            bdrColor2 = CreateColorBorder();
            bdrColor3 = CreateColorBorder();
            bdrColor4 = CreateColorBorder();
            txbColor5 = new TextBlock();
            bdrColor5 = CreateColorBorder();
            txbColor6 = new TextBlock();
            bdrColor6 = CreateColorBorder();
            txbColor7 = new TextBlock();
            bdrColor7 = CreateColorBorder();
            txbColor8 = new TextBlock();
            bdrColor8 = CreateColorBorder();
            txbColor9 = new TextBlock();
            bdrColor9 = CreateColorBorder();
            txbColor10 = new TextBlock();
            bdrColor10 = CreateColorBorder();
            txbColor11 = new TextBlock();
            bdrColor11 = CreateColorBorder();
            btnFont = new Button();
            gcMarketWatch = new GridControl();
            gridView = new TableView();
            gcMarketWatch.View = gridView;
            colMarketWatch1 = new GridColumn();
            colMarketWatch2 = new GridColumn();
            colMarketWatch3 = new GridColumn();
            colMarketWatch4 = new GridColumn();
            colMarketWatch5 = new GridColumn();
            colMarketWatch6 = new GridColumn();
            colMarketWatch7 = new GridColumn();
            colMarketWatch8 = new GridColumn();
            colMarketWatch9 = new GridColumn();
            colMarketWatch10 = new GridColumn();
            colMarketWatch11 = new GridColumn();
            colMarketWatch12 = new GridColumn();
            colMarketWatch13 = new GridColumn();
            foreach (GridColumn column in new[] { colMarketWatch1, colMarketWatch2, colMarketWatch3, colMarketWatch4, colMarketWatch5, colMarketWatch6, colMarketWatch7, colMarketWatch8, colMarketWatch9, colMarketWatch10, colMarketWatch11, colMarketWatch12, colMarketWatch13 })
                gcMarketWatch.Columns.Add(column);
            btnMktDefault = new Button();
            btnMktDefault.Click += btnMktDefault_Click;
            btnMktSave = new Button();
            btnMktSave.Click += btnMktSave_Click;

            // Shortcuts
            tiShortcuts = new TabItem();
            grdShortcuts = new System.Windows.Controls.Grid();
            cdShortcuts = new ColumnDefinition();
            grdShortcuts.ColumnDefinitions.Add(cdShortcuts);
            cmbModifier1 = new ComboBox();
            cmbModifier2 = new ComboBox();
            cmbModifier3 = new ComboBox();
            txtKey1 = new TextBox();
            txtKey1.PreviewKeyDown += txtKey1_PreviewKeyDown;
            txtKey2 = new TextBox();
            txtKey2.PreviewKeyDown += txtKey2_PreviewKeyDown;
            txtKey3 = new TextBox();
            txtKey3.PreviewKeyDown += txtKey3_PreviewKeyDown;
            txtQuantity1 = new TextBox();
            txtQuantity2 = new TextBox();
            txtQuantity3 = new TextBox();
            txbQuantity = new TextBlock();
            txtQuantity4 = new TextBox();
            txtQuantity5 = new TextBox();
            txtQuantity6 = new TextBox();
            txbShortcut = new TextBlock();
            cmbControlName = new ComboBox();
            cmbHotKey = new ComboBox();
            lvShortCuts = new ListView();
            btnDefaultShorCuts = new Button();
            btnDefaultShorCuts.Click += btnDefaultShorCuts_Click;
            btnShorcutSave = new Button();
            btnShorcutSave.Click += btnShorcutSave_Click;
            txtBrowsePath = new TextBox();
            btnBrowse = new Button();
            btnClear = new Button();

            // Messenger
            tiMessenger = new TabItem();
            chkMessenger1 = new CheckBox();
            chkMessenger2 = new CheckBox();

            // Dynamic report
            tiDynamicRep = new TabItem();
            chkDynamicRepEnable = new CheckBox();
            grpLmtCash = new GroupBox();
            chkLmtCash1 = new CheckBox();
            chkLmtCash1.Click += chkLmtCash_Unchecked;
            chkLmtCash2 = new CheckBox();
            chkLmtCash2.Click += chkLmtCash_Unchecked;
            chkLmtCash3 = new CheckBox();
            chkLmtCash3.Click += chkLmtCash_Unchecked;
            grpLmtComm = new GroupBox();
            chkLmtComm1 = new CheckBox();
            chkLmtComm1.Click += chkLmtComm_Click;
            chkLmtComm2 = new CheckBox();
            chkLmtComm2.Click += chkLmtComm_Click;
            chkLmtComm3 = new CheckBox();
            chkLmtComm3.Click += chkLmtComm_Click;
            spDynamicRep1 = new StackPanel();
            chkDynamicRep1 = new CheckBox();
            chkDynamicRep2 = new CheckBox();
            spDynamicRep2 = new StackPanel();
            chkDynamicRep3 = new CheckBox();
            chkDynamicRep4 = new CheckBox();
            grpBplFno = new GroupBox();
            chkBplFno1 = new CheckBox();
            chkBplFno1.Click += chkBplFno_Click;
            chkBplFno2 = new CheckBox();
            chkBplFno2.Click += chkBplFno_Click;
            grpLmtCurr = new GroupBox();
            chkLmtCurr1 = new CheckBox();
            chkLmtCurr1.Click += chkLmtCurr_Click;
            chkLmtCurr2 = new CheckBox();
            chkLmtCurr2.Click += chkLmtCurr_Click;
            chkLmtCurr3 = new CheckBox();
            chkLmtCurr3.Click += chkLmtCurr_Click;
            grpDynamicRepColumns = new GroupBox();
            lbDynamicRepColumns = new ListBox();
            btnDynDown = new Button();
            btnDynDown.Click += btnDynDown_Click;
            btnDynUp = new Button();
            btnDynUp.Click += btnDynUp_Click;
            btnFontSize = new Button();
            btnFontSize.Click += btnFontSize_Click;
            bdrDynColor1 = new Border();
            bdrDynColor1.MouseLeftButtonDown += btnUpCol_Click;
            bdrDynColor2 = new Border();
            bdrDynColor2.MouseLeftButtonDown += btnUpCol_Click;
            btnDynamicRepDefault = new Button();
            btnDynamicRepDefault.Click += btnDynamicRepDefault_Click;
            btnDynamicRepSave = new Button();
            btnDynamicRepSave.Click += btnDynamicRepSave_Click;

            tiMisc = new TabItem();
            cmbMisc = new ComboBox();

            // Ignite
            tabIgnite = new TabItem();
            grpIgAlert = new GroupBox();
            chkIgEnable = new CheckBox();
            sldIg1 = new Slider();
            speIg1 = new SpinEdit();
            lblIg = new Label();
            sldIg2 = new Slider();
            speIg2 = new SpinEdit();
            btnIgTest = new Button();
            btnIgTest.Click += btnIgTest_Click;
            grpIgPopup = new GroupBox();
            chkIgDisableAllPopup = new CheckBox();
            chkIgDisableAllPopup.Click += chkIgDisableAllPopup_Click;
            chkXltDisableAllPopup = new CheckBox();
            chkXltDisableAllPopup.Click += chkXltDisableAllPopup_Click;
            chkIgOption = new CheckBox();
            btnIgnite = new Button();
            btnIgnite.Click += btnIgnite_Click;
            btnIgniteSave = new Button();
            btnIgniteSave.Click += btnIgniteSave_Click;

            // Research
            tiResearch = new TabItem();
            grpResAlert = new GroupBox();
            chkResAlert = new CheckBox();
            sldRes1 = new Slider();
            speRes1 = new SpinEdit();
            lblRes = new Label();
            sldRes2 = new Slider();
            speRes2 = new SpinEdit();
            btnTest = new Button();
            btnTest.Click += btnTest_Click;
            grpFundamental = new GroupBox();
            btnUpdateFundamental = new Button();
            btnUpdateFundamental.Click += btnUpdateFundamental_Click;
            chkFundamental = new CheckBox();
            chkEnableResearch = new CheckBox();
            chkEnableResearch.Click += chkEnableResearch_Click;
            grpPopup = new GroupBox();
            chkDisableAllPopup = new CheckBox();
            chkDisableAllPopup.Click += chkDisableAllPopup_Click;
            grpCall = new GroupBox();
            chkCallMain = new CheckBox();
            chkCallMain.Click += chkCallMain_Click;
            grdCallWatch = new System.Windows.Controls.Grid();
            chkCallWatch1 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch2 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch3 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch4 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch5 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch6 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch7 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch8 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch9 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch10 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch11 = CreateCheckBox(chkCallWatch_Click);
            chkCallWatch12 = CreateCheckBox(chkCallWatch_Click);
            grpScrip = new GroupBox();
            grdScrip = new System.Windows.Controls.Grid();
            chkMWScrip = CreateCheckBox(chkMWScrip_Click);
            chkRptScrip = CreateCheckBox(chkRptScrip_Click);
            grpDer = new GroupBox();
            chkDerMain = CreateCheckBox(chkDerMain_Click);
            grdDerWatch = new System.Windows.Controls.Grid();
            chkDerWatch1 = CreateCheckBox(chkDerWatch_Click);
            chkDerWatch2 = CreateCheckBox(chkDerWatch_Click);
            chkDerWatch3 = CreateCheckBox(chkDerWatch_Click);
            grpComm = new GroupBox();
            chkCommMain = CreateCheckBox(chkCommMain_Click);
            grdCommWatch = new System.Windows.Controls.Grid();
            chkCommWatch1 = CreateCheckBox(chkCommWatch_Click);
            chkCommWatch2 = CreateCheckBox(chkCommWatch_Click);
            chkCommWatch3 = CreateCheckBox(chkCommWatch_Click);
            chkCommWatch4 = CreateCheckBox(chkCommWatch_Click);
            chkCommWatch5 = CreateCheckBox(chkCommWatch_Click);
            grpCurr = new GroupBox();
            chkCurrMain = CreateCheckBox(chkCurrMain_Click);
            grdCurrWatch = new System.Windows.Controls.Grid();
            chkCurrencyWatch1 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch2 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch3 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch4 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch5 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch6 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch7 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch8 = CreateCheckBox(chkCurrencyWatch_Click);
            chkCurrencyWatch9 = CreateCheckBox(chkCurrencyWatch_Click);
            btnResDefault = new Button();
            btnResDefault.Click += btnResDefault_Click;
            btnResSave = new Button();
            btnResSave.Click += btnResSave_Click;

            tiInfo = new TabItem();
            grpInfo = new GroupBox();
            grdInfo1 = new System.Windows.Controls.Grid();
            grdInfo2 = new System.Windows.Controls.Grid();
            grdInfo3 = new System.Windows.Controls.Grid();
            btnInfo = new Button();

            // News and events
            TiNewsEvents = new TabItem();
            grpNews = new GroupBox();
            rbNews1 = new RadioButton();
            rbNews2 = new RadioButton();
            rbNews3 = new RadioButton();
            rbNews4 = new RadioButton();
            bdrNewsPreview = new Border();
            bdrANColor1 = new Border();
            bdrANColor1.MouseLeftButtonDown += btnANColor_Click;
            bdrANColor2 = new Border();
            bdrANColor2.MouseLeftButtonDown += btnANColor_Click;
            bdrANColor3 = new Border();
            bdrANColor3.MouseLeftButtonDown += btnANColor_Click;
            bdrANColor4 = new Border();
            bdrANColor4.MouseLeftButtonDown += btnANColor_Click;
            btnANFont = new Button();
            btnANFont.Click += btnANFont_Click;
            grpEvents = new GroupBox();
            rbEvents1 = new RadioButton();
            rbEvents2 = new RadioButton();
            rbEvents3 = new RadioButton();
            rbEvents4 = new RadioButton();
            btnNewNeventsDefault = new Button();
            btnNewNeventsDefault.Click += btnNewNeventsDefault_Click;
            btnNewNeventsSave = new Button();
            btnNewNeventsSave.Click += btnNewNeventsSave_Click;

            // Admin
            tiAdmin = new TabItem();
            grbAdvanceOrder = new GroupBox();
            chkAdvanceOrder = new CheckBox();
            chkAdvanceOrder.Checked += chkAdvanceOrder_Checked;
            chkAdvanceOrder.Unchecked += chkAdvanceOrder_Unchecked;
            chkAdvanceOrder1 = new CheckBox();
            chkAdvanceOrder2 = new CheckBox();
            chkAdvanceOrder3 = new CheckBox();
            chkAdvanceOrder4 = new CheckBox();
            chkAdvanceOrder5 = new CheckBox();
            gbCustomerSelection = new GroupBox();
            rbCustomer1 = new RadioButton();
            rbCustomer2 = new RadioButton();
            gbUpdatePBClientLst = new GroupBox();
            btnUpdatePB = new Button();
            btnUpdatePB.Click += btnUpdatePB_Click;
            mnuGenerateList = new MenuItem();
            mnuGenerateList.Click += mnuGenerateList_Click;
            btnUpdatePB.ContextMenu = new ContextMenu();
            btnUpdatePB.ContextMenu.Items.Add(mnuGenerateList);
            btnAdmin = new Button();
            btnAdmin.Click += btnAdmin_Click;
            btnAdminSave = new Button();
            btnAdminSave.Click += btnAdminSave_Click;

            // Alerts
            tbAlert = new TabItem();
            chkAlert1 = new CheckBox();
            chkAlert2 = new CheckBox();
            chkAlert3 = new CheckBox();
            txbAlert1 = new TextBlock();
            txbAlert2 = new TextBlock();
            txbAlert3 = new TextBlock();
            txbAlert4 = new TextBlock();
            txbAlert5 = new TextBlock();
            hpUpdate = new Hyperlink();
            hpUpdate.Click += HpUpdate_Click;
            txbAlert5.Inlines.Add(hpUpdate);
            btnAlertDefault = new Button();
            btnAlertDefault.Click += btnAlertDefault_Click;
            btnAlertSave = new Button();
            btnAlertSave.Click += btnAlertSave_Click;

            btnDefault = new Button();
            btnSave = new Button();
            btnCancel = new Button();

            tcSettings.Items.Add(Tab(TiGeneral,
                txtInActiveMinutes, chkFocusOnReport, chkGeneralOption1, chkFocusOnMarketWatch, txtActWtchItm, txtTickQryItm,
                chkGeneralOption2, chkGeneralOption3, chkGeneralOption4, chkGeneralOption5, chkGeneralOption6, chkGeneralOption7,
                chkGeneralOption8, chkGeneralOption9, chkGeneralOption10, chkGeneralOption11, chkGeneralOption12,
                chkDefLay, txtDefLay, btnDefLay, chkGeneralOption13, chkGeneralOption14,
                Group(grpGeneral1, rbGeneral1, rbGeneral2),
                Group(grpGeneral2, speGeneral1, rbGeneral3, rbGeneral4, chkFocusOnReportWatch, speGeneral2, chkGeneralOption15, lbGeneral),
                btnGeneralDef, btnGeneralSave));

            tcSettings.Items.Add(Tab(tbLayoutColor,
                lbControlColors, txtColor1, txtColor2, txtColor3, bdrSelectedColor, palette, btnLayColDefault, btnLaySave));

            tcSettings.Items.Add(Tab(tabMarketWatch,
                lbMarketWatchColumns, btnDown, btnUP, bdrColor1, bdrColor2, bdrColor3, bdrColor4,
                txbColor5, bdrColor5, txbColor6, bdrColor6, txbColor7, bdrColor7, txbColor8, bdrColor8,
                txbColor9, bdrColor9, txbColor10, bdrColor10, txbColor11, bdrColor11,
                btnFont, gcMarketWatch, btnMktDefault, btnMktSave));

            tcSettings.Items.Add(Tab(tiShortcuts,
                Rows(grdShortcuts, cmbModifier1, cmbModifier2, cmbModifier3, txtKey1, txtKey2, txtKey3,
                    txtQuantity1, txtQuantity2, txtQuantity3, txbQuantity, txtQuantity4, txtQuantity5, txtQuantity6,
                    txbShortcut, cmbControlName, cmbHotKey),
                lvShortCuts, btnDefaultShorCuts, btnShorcutSave, txtBrowsePath, btnBrowse, btnClear));

            tcSettings.Items.Add(Tab(tiMessenger, chkMessenger1, chkMessenger2));

            tcSettings.Items.Add(Tab(tiDynamicRep,
                chkDynamicRepEnable,
                Group(grpLmtCash, chkLmtCash1, chkLmtCash2, chkLmtCash3),
                Group(grpLmtComm, chkLmtComm1, chkLmtComm2, chkLmtComm3),
                Fill(spDynamicRep1, chkDynamicRep1, chkDynamicRep2),
                Fill(spDynamicRep2, chkDynamicRep3, chkDynamicRep4),
                Group(grpBplFno, chkBplFno1, chkBplFno2),
                Group(grpLmtCurr, chkLmtCurr1, chkLmtCurr2, chkLmtCurr3),
                Group(grpDynamicRepColumns, lbDynamicRepColumns, btnDynDown, btnDynUp, btnFontSize, bdrDynColor1, bdrDynColor2),
                btnDynamicRepDefault, btnDynamicRepSave));

            tcSettings.Items.Add(Tab(tiMisc, cmbMisc));

            tcSettings.Items.Add(Tab(tabIgnite,
                Group(grpIgAlert, chkIgEnable, sldIg1, speIg1, lblIg, sldIg2, speIg2, btnIgTest),
                Group(grpIgPopup, chkIgDisableAllPopup, chkXltDisableAllPopup, chkIgOption),
                btnIgnite, btnIgniteSave));

            tcSettings.Items.Add(Tab(tiResearch,
                Group(grpResAlert, chkResAlert, sldRes1, speRes1, lblRes, sldRes2, speRes2, btnTest),
                Group(grpFundamental, btnUpdateFundamental, chkFundamental, chkEnableResearch),
                Group(grpPopup, chkDisableAllPopup),
                Group(grpCall, chkCallMain,
                    Rows(grdCallWatch, chkCallWatch1, chkCallWatch2, chkCallWatch3, chkCallWatch4, chkCallWatch5, chkCallWatch6,
                        chkCallWatch7, chkCallWatch8, chkCallWatch9, chkCallWatch10, chkCallWatch11, chkCallWatch12)),
                Group(grpScrip, Rows(grdScrip, chkMWScrip, chkRptScrip)),
                Group(grpDer, chkDerMain, Rows(grdDerWatch, chkDerWatch1, chkDerWatch2, chkDerWatch3)),
                Group(grpComm, chkCommMain, Rows(grdCommWatch, chkCommWatch1, chkCommWatch2, chkCommWatch3, chkCommWatch4, chkCommWatch5)),
                Group(grpCurr, chkCurrMain,
                    Rows(grdCurrWatch, chkCurrencyWatch1, chkCurrencyWatch2, chkCurrencyWatch3, chkCurrencyWatch4, chkCurrencyWatch5,
                        chkCurrencyWatch6, chkCurrencyWatch7, chkCurrencyWatch8, chkCurrencyWatch9)),
                btnResDefault, btnResSave));

            tcSettings.Items.Add(Tab(tiInfo, Group(grpInfo, grdInfo1, grdInfo2, grdInfo3, btnInfo)));

            tcSettings.Items.Add(Tab(TiNewsEvents,
                Group(grpNews, rbNews1, rbNews2, rbNews3, rbNews4, bdrNewsPreview, bdrANColor1, bdrANColor2, bdrANColor3, bdrANColor4, btnANFont),
                Group(grpEvents, rbEvents1, rbEvents2, rbEvents3, rbEvents4),
                btnNewNeventsDefault, btnNewNeventsSave));

            tcSettings.Items.Add(Tab(tiAdmin,
                Group(grbAdvanceOrder, chkAdvanceOrder, chkAdvanceOrder1, chkAdvanceOrder2, chkAdvanceOrder3, chkAdvanceOrder4, chkAdvanceOrder5),
                Group(gbCustomerSelection, rbCustomer1, rbCustomer2),
                Group(gbUpdatePBClientLst, btnUpdatePB),
                btnAdmin, btnAdminSave));

            tcSettings.Items.Add(Tab(tbAlert,
                chkAlert1, chkAlert2, chkAlert3, txbAlert1, txbAlert2, txbAlert3, txbAlert4, txbAlert5,
                btnAlertDefault, btnAlertSave));

            StackPanel buttons = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            buttons.Children.Add(btnDefault);
            buttons.Children.Add(btnSave);
            buttons.Children.Add(btnCancel);

            Content = Fill(new StackPanel(), tcSettings, buttons);
        }

        /// <summary>
        /// The eleven market-watch colour borders. The control has no click handler for them to
        /// share (btnColor_Click), so none is hooked.
        /// </summary>
        private Border CreateColorBorder()
        {
            // Each call returns a new Border. The eleven bdrColor fields need separate instances
            // because a single Border can have only one parent in the layout.
            Border border = new Border();
            return border;
        }

        /// <summary>
        /// Creates a CheckBox subscribed to the given handler on Click, so each of the many
        /// research boxes that share a handler takes one line. Click is raised by user toggles, not
        /// by code assigning IsChecked, so restoring saved states through IsChecked does not call
        /// the handler.
        /// </summary>
        private static CheckBox CreateCheckBox(RoutedEventHandler click)
        {
            CheckBox checkBox = new CheckBox();
            // WPF's routed-event registration rejects a null handler with ArgumentNullException,
            // so callers must pass a real method.
            checkBox.Click += click;
            return checkBox;
        }

        /// <summary>
        /// Appends the children in argument order to the given panel and returns that same panel,
        /// so the call can sit inside another helper's argument list. A StackPanel made with new
        /// stacks vertically by default, which is why every tab and group reads top to bottom. An
        /// empty list leaves the panel as it was, a null child throws ArgumentNullException, and a
        /// child that already has a parent makes Add throw InvalidOperationException.
        /// </summary>
        private static StackPanel Fill(StackPanel panel, params UIElement[] children)
        {
            // Children already in the panel stay ahead of the new ones, so passing a panel that
            // was filled before appends to it rather than replacing its contents.
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>
        /// Sets the GroupBox's Content to a new vertical StackPanel of the children and returns the
        /// box. A second call on the same box drops the earlier panel from it, but that panel's
        /// children keep it as their parent, so passing them in again throws.
        /// </summary>
        private static GroupBox Group(GroupBox group, params UIElement[] children)
        {
            // A GroupBox takes a single Content object, so the children are wrapped in a panel
            // instead of being set directly.
            group.Content = Fill(new StackPanel(), children);
            return group;
        }

        /// <summary>
        /// Follows the same pattern as Group, for a TabItem: the tab's Content becomes one vertical
        /// StackPanel of the children in argument order, and the tab is returned so the call can go
        /// straight into tcSettings.Items.Add.
        /// </summary>
        private static TabItem Tab(TabItem tab, params UIElement[] children)
        {
            // Replaces any Content already on the tab, so all of a tab's elements must be listed
            // in one call.
            tab.Content = Fill(new StackPanel(), children);
            return tab;
        }

        /// <summary>
        /// Gives each child its own auto-height row and sets the child's Grid.Row to its position
        /// in the argument list; three children, for example, get rows 0, 1 and 2, all in column 0.
        /// The grid must start with no rows: if it already had two, the new rows would become rows
        /// 2 to 4 while the children still got rows 0 to 2, landing in the old rows.
        /// </summary>
        private static System.Windows.Controls.Grid Rows(System.Windows.Controls.Grid grid, params UIElement[] children)
        {
            // An empty argument list adds no rows and returns the grid unchanged.
            for (int i = 0; i < children.Length; i++)
            {
                // GridLength.Auto sizes each row to its child's desired height, so an empty or
                // collapsed child gives a zero-height row rather than the equal share of space a
                // star row would take.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // SetRow stores an attached property on the child itself, and the Grid reads it
                // during layout, so setting it before the Add works the same as setting it after.
                System.Windows.Controls.Grid.SetRow(children[i], i);
                grid.Children.Add(children[i]);
            }
            // Returns the same grid so the call can be nested as one child in a Tab or Group
            // argument list.
            return grid;
        }
    }
}
