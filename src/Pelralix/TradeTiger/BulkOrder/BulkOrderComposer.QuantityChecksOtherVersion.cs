/*
 * Holds the quantity checks that run before bulk order rows are submitted, plus grid and request
 * helpers for the composer. ValidateSpinEditDiscQty reads the text of grid spin editors and
 * returns its failure text through an out parameter. The two Validations_Qty overloads take
 * numeric values, show a warning box themselves and move grid focus back to the quantity column.
 * Validations_QtyIoc applies similar ranges silently and leaves messaging to the caller. Each
 * check bounds a quantity from below by a fraction of a reference amount (a quarter or a tenth)
 * and from above by the amount itself, and most add a multiple test. SelectAllRows refills the
 * shared al list with checked rows, AddDummyRow resets a row, and EMFGenConsent posts a consent
 * request and reads back a status.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors.Settings;
using CustomMsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Window to submit multiple orders in single click
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    /// <seealso cref="System.Windows.Markup.IStyleConnector" />
    public partial class BulkOrderComposer : UserControl
    {
        #region Validations
        /// <summary>
        /// Validates the spin edit for order qty and disclosed qty while submitting single/multiple orders.
        /// </summary>
        /// <param name="orderType">Order Type</param>
        /// <param name="spinEditQtyValue">SpinEdit of order qty</param>
        /// <param name="spinEditDiscQtyValue">SpinEdit of disclosed qty</param>
        /// <param name="message">Message displayed when order validation fails</param>
        /// <returns>
        /// Return true if SpinEdit values validation is passed else false
        /// </returns>
        bool ValidateSpinEditDiscQty(string orderType, DevExpress.Xpf.Editors.SpinEdit spinEditQtyValue, DevExpress.Xpf.Editors.SpinEdit spinEditDiscQtyValue, out string message)
        {
            // The message stays empty on every path that returns true, so callers need to read it
            // only after a false result.
            message = string.Empty;
            // Blank text or the default quantity placeholder skips all checks and passes, and the
            // reference editor's text is not read at all then.
            if (spinEditQtyValue.Text.Trim().Length > 0 && spinEditQtyValue.Text != Constants.CDefaultQty)
            {
                // A null order type takes the same checks as an unlisted type below.
                if (orderType != null)
                {
                    if (orderType == "RL" || orderType == "BO")
                    {
                        // Fails when the quantity is under a quarter of the disc-qty editor's
                        // value, is not a multiple of that editor's Increment, or is above its
                        // value. Example: reference 100, increment 10: qty 20 fails since 100/4 =
                        // 25 > 20, and qty 30 passes. The quarter uses double division, while the
                        // other parts use Convert.ToInt32, which throws FormatException on text
                        // such as "12.5". Nothing in this method catches it.
                        if ((Convert.ToDouble(spinEditDiscQtyValue.Text) / 4 > Convert.ToDouble(spinEditQtyValue.Text)) || (Convert.ToInt32(spinEditQtyValue.Text) % spinEditDiscQtyValue.Increment != decimal.Zero) || (Convert.ToInt32(spinEditQtyValue.Text) > Convert.ToInt32(spinEditDiscQtyValue.Text)))
                        {
                            message = string.Concat(Constants.ResourceManager.GetString("M_L_1663"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_1664"));
                            return false;
                        }
                    }
                    else if (orderType == "SL" || orderType == "SLM")
                    {
                        // Same shape with a tenth, but in integer division, so the bound
                        // truncates: reference 95 gives 95/10 = 9, and qty 9 passes the lower
                        // bound.
                        if (Convert.ToInt32(spinEditDiscQtyValue.Text) / 10 > Convert.ToInt32(spinEditQtyValue.Text) || Convert.ToInt32(spinEditQtyValue.Text) % spinEditDiscQtyValue.Increment != decimal.Zero || Convert.ToInt32(spinEditQtyValue.Text) > Convert.ToInt32(spinEditDiscQtyValue.Text))
                        {
                            message = string.Concat(Constants.ResourceManager.GetString("M_L_2021"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2022"));
                            return false;
                        }
                    }
                    else if (orderType == "STP")
                    {
                        // STP and the branches below check against cp's text and increment rather
                        // than the disc-qty parameter. Convert.ToInt32 rounds the float tenth to
                        // the nearest integer, with ties going to even. So 95 gives 9.5, which
                        // becomes 10, and qty 9 fails here though it would pass the SL branch. A
                        // value of 85 gives 8.5, which becomes 8.
                        if (Convert.ToInt32(Convert.ToSingle(cp.Text) / 10f) > Convert.ToInt32(spinEditQtyValue.Text) || Convert.ToInt32(spinEditQtyValue.Text) % cp.Increment != decimal.Zero || Convert.ToInt32(spinEditQtyValue.Text) > Convert.ToInt32(cp.Text))
                        {
                            message = string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224"));
                            return false;
                        }
                    }
                    else
                    {
                        // Unlisted types use the truncating integer tenth of cp's text, as the SL
                        // branch does with the disc-qty editor.
                        if (Convert.ToInt32(cp.Text) / 10 > Convert.ToInt32(spinEditQtyValue.Text) || Convert.ToInt32(spinEditQtyValue.Text) % cp.Increment != decimal.Zero || Convert.ToInt32(spinEditQtyValue.Text) > Convert.ToInt32(cp.Text))
                        {
                            message = string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224"));
                            return false;
                        }
                    }
                }
                else
                {
                    if (Convert.ToInt32(cp.Text) / 10 > Convert.ToInt32(spinEditQtyValue.Text) || Convert.ToInt32(spinEditQtyValue.Text) % cp.Increment != decimal.Zero || Convert.ToInt32(spinEditQtyValue.Text) > Convert.ToInt32(cp.Text))
                    {
                        message = string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224"));
                        return false;
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Method to validate entered qty against the lot size
        /// </summary>
        /// <param name="orderQty">Order Qty</param>
        /// <param name="lotSize">Lot Size</param>
        /// <returns></returns>
        private bool Validations_Qty(long orderQty, long lotSize)
        {
            // An ad equal to Constants.Strings_Comm or "C" selects the quarter-based rule, and any
            // other value selects the percentage rule below.
            if (ad == Constants.Strings_Comm || ad == "C")
            {
                // A zero quantity passes without any check. A nonzero quantity needs a nonzero
                // lotSize, since both branches divide or take a remainder by it. A zero would
                // throw DivideByZeroException, which is not caught here.
                if (orderQty != 0)
                {
                    // Integer division: lotSize 10 gives 10/4 = 2, so quantities below 2 fail. The
                    // remainder test uses lotSize itself as the step, and a quantity above lotSize
                    // fails.
                    if (((lotSize) / 4 > orderQty) || (orderQty % lotSize > 0) || (orderQty > lotSize))
                    {
                        // The box offers only OK, and its result is not read.
                        CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox("M_L_1660", Constants.M_L_2225, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                        // Puts focus on the quantity column of the grid before returning false.
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                        return false;
                    }
                }
            }
            else
            {
                if (orderQty != 0)
                {
                    // Multiplying before dividing keeps the integer result usable. With lotSize
                    // 50, qty 4 gives 400/50 = 8 < 10 and fails, while qty 5 gives 10 and passes.
                    // No multiple test applies in this branch.
                    if ((orderQty * 100 / lotSize) < 10 || (orderQty > lotSize))
                    {
                        CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox("M_L_2225", Constants.M_L_2225, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Method to validate entered qty
        /// </summary>
        /// <param name="orderQty">Order Qty</param>
        /// <param name="lotSize">Lot Size</param>
        /// <param name="multiplier">Multiplier</param>
        /// <returns></returns>
        private bool Validations_Qty(long orderQty, long lotSize, long multiplier, string orderType)
        {
            try
            {
                // A zero multiplier becomes 1 so the remainder tests cannot divide by zero.
                // Negative values are left as they are.
                if (multiplier == 0L)
                {
                    multiplier = 1;
                }
                if (orderType != null)
                {
                    // Each listed type shows its own message pair from the resource manager under
                    // the title Constants.M_L_1661 and focuses the quantity column on failure.
                    if (orderType == "RL" || orderType == "BO")
                    {
                        // The quarter is taken in double arithmetic: lotSize 10 gives 2.5, so qty
                        // 2 fails and qty 3 passes that bound. The quantity must also be a whole
                        // multiple of multiplier and not above lotSize. With multiplier 5, qty 3
                        // fails and qty 5 passes.
                        if ((Convert.ToDouble(lotSize) / 4 > orderQty) || (orderQty % multiplier > 0) || (orderQty > lotSize))
                        {
                            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox(string.Concat(Constants.ResourceManager.GetString("M_L_1663"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_1664")), Constants.M_L_1661, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                            return false;
                        }
                    }
                    else if (orderType == "SL" || orderType == "SLM")
                    {
                        // Long integer division truncates the tenth: lotSize 95 gives 9, so qty 9
                        // passes.
                        if (lotSize / 10 > orderQty || (orderQty % multiplier > 0) || (orderQty > lotSize))
                        {
                            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox(string.Concat(Constants.ResourceManager.GetString("M_L_2021"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2022")), Constants.M_L_1661, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                            return false;
                        }
                    }
                    else if (orderType == "STP")
                    {
                        // Here the tenth is divided as a double, so lotSize 95 gives 9.5 and qty 9
                        // fails, unlike the SL branch. The conversion through float and Int32
                        // throws OverflowException for a lotSize beyond the Int32 range, and the
                        // catch below turns that into a false result.
                        if (Convert.ToInt32(Convert.ToSingle(lotSize)) / 10d > orderQty || (orderQty % multiplier > 0) || (orderQty > lotSize))
                        {
                            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox(string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224")), Constants.M_L_1661, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                            return false;
                        }
                    }
                    else
                    {
                        // Forcing the multiplier to 1 makes the remainder test always false.
                        // Unlisted types therefore get only the tenth and upper bounds, whatever
                        // multiplier the caller passed.
                        multiplier = 1;
                        if (lotSize / 10 > orderQty || (orderQty % multiplier > 0) || (orderQty > lotSize))
                        {
                            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox(string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224")), Constants.M_L_1661, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                            return false;
                        }
                    }
                }
                else
                {
                    // A null type takes the same path as an unlisted one.
                    multiplier = 1;
                    if (lotSize / 10 > orderQty || (orderQty % multiplier > 0) || (orderQty > lotSize))
                    {
                        CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox(string.Concat(Constants.ResourceManager.GetString("M_L_2223"), Environment.NewLine, Constants.ResourceManager.GetString("M_L_2224")), Constants.M_L_1661, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["spinEditQty"];
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one raised while showing the box, is reported with its
                // text through the string overload of ShowServerBusMessage and yields false.
                ShowServerBusMessage(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to validate entered qty for Ioc 
        /// </summary>
        /// <param name="orderQty">Order Qty</param>
        /// <param name="lotSize">Lot Size</param>
        /// <param name="multiplier">Multiplier</param>
        /// <returns></returns>
        private bool Validations_QtyIoc(long orderQty, long lotSize, long multiplier)
        {
            // This check shows no message box. The caller decides what to tell the user. A zero
            // quantity passes. A zero multiplier is treated as 1, as in Validations_Qty, so the
            // modulo below cannot throw.
            if (multiplier == 0L)
            {
                multiplier = 1;
            }
            // Uses the same ad split as the two-argument Validations_Qty. The step here is
            // multiplier instead of lotSize, and the non-matching branch uses a tenth rather than
            // a percentage.
            if (ad == Constants.Strings_Comm || ad == "C")
            {
                // A nonzero quantity with lotSize zero throws DivideByZeroException from the
                // division, and this method does not catch it.
                if (orderQty != 0)
                {
                    // With lotSize 25, 25/4 = 6, so qty 6 passes the lower bound and qty 5 fails.
                    if (((lotSize) / 4 > orderQty) || (orderQty % multiplier > 0) || (orderQty > lotSize))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (orderQty != 0)
                {
                    // The integer tenth of lotSize 25 is 2, so qty 1 fails, and qty 2 up to 25
                    // passes when it is a multiple of multiplier.
                    if (((lotSize) / 10 > orderQty) || (orderQty % multiplier > 0) || (orderQty > lotSize))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Informs the user and resets grid with dummy data
        /// </summary>
        /// <param name="rowHandle">Row to be initiated</param>
        void AddDummyRow(int rowHandle)
        {
            // The warning text is passed as a literal string, and it is shown before any cell is
            // reset.
            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox("Invalid row details.", Constants.M_L_2225, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
            // Only the segment cell uses rowHandle. Every other reset targets
            // gvBulkOrder.FocusedRowHandle, so the whole row is cleared only when the two match.
            gcBulkOrder.SetCellValue(rowHandle, "CmbSegment", string.Empty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "CmbOrderType", "");
            // Quantity, disclosed quantity, trigger price and price all go back to the default
            // quantity constant, and both date cells go back to Constants.ExchangeTime.
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "spinEditQty", Pelralix.TradeTiger.Global.Constants.CDefaultQty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "spinEditDiscQty", Pelralix.TradeTiger.Global.Constants.CDefaultQty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "spinEditTriggPrice", Pelralix.TradeTiger.Global.Constants.CDefaultQty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "spinEditPrice", Pelralix.TradeTiger.Global.Constants.CDefaultQty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "CmbExpi", string.Empty);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "dtpexpiry", Pelralix.TradeTiger.Global.Constants.ExchangeTime);
            gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "dtpGoodTillDate", Pelralix.TradeTiger.Global.Constants.ExchangeTime);
        }

        /// <summary>
        /// Collects the indexes of the selected rows
        /// </summary>
        void SelectAllRows()
        {

            try
            {
                // al is replaced, not cleared, on each call, so a reference taken earlier keeps
                // the old selection.
                al = new List<int>();
                // Walks visible row handles from 0 up to VisibleRowCount - 1.
                for (int rowHandle = 0; rowHandle < gcBulkOrder.VisibleRowCount; rowHandle++)
                {
                    // Unboxing to bool throws if the cell holds null. The catch then logs it, and
                    // al keeps only the rows gathered before that point.
                    if ((bool)gcBulkOrder.GetCellValue(rowHandle, "cbSelect") == true)
                    {
                        al.Add(rowHandle);
                    }

                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.Message);
            }
        }

        /// <summary>
        /// Shows the server busy message.
        /// </summary>
        void ShowServerBusMessage()
        {
            // Uses the fixed key M_L_2239 under the information title, with OK as the only button.
            CustomMsgBox.MessageBoxResult messageBoxResult = resUtil.ShowMessageBox("M_L_2239", Constants.MLInformation, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.First);
        }

        /// <summary>
        /// Method to generate EMF Consent
        /// </summary>
        /// <returns></returns>
        bool EMFGenConsent()
        {
            try
            {
                int dftTransCode = Constants.EMFConstentTransCode;
                byte[] sendRandomNo = ByteArrayConverter.GetDummyRnd();
                // GetEncryptKey is given the random bytes before the request is built, and its
                // result is not stored here.
                EncryptionDecryptionAlgorithm.GetEncryptKey(sendRandomNo);
                string rnd = ByteArrayConverter.ConvertToString(sendRandomNo);
                // rnd is reassigned to the structure number for the transaction code, and that
                // value is what AppRequest receives.
                rnd = DFTJsonToApi.GetStructNumber(dftTransCode);
                // The payload is the analyze object as produced by SerializeWithLength, converted
                // to a string.
                string dataPacket = ByteArrayConverter.ConvertToString(analyze.SerializeWithLength());

                // The request id appends whole seconds since the Unix epoch, truncated by the long
                // cast, to EmfConstentReqNo. Two calls within the same second get the same id.
                string reqID = EmfConstentReqNo + "_" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                string json = DFTJsonToApi.AppRequest(Constants.DFTSourceApp, rnd, string.Empty, dataPacket, reqID);
                // The JSON goes through DftAES to bytes and then to base64 in skReq, and the
                // wrapper is serialized again as the POST body.
                byte[] encBytes = Pelralix.TradeTiger.Global.DFT.WebServiceRequest.DftAES.SerializeToByteArray(json);
                Pelralix.TradeTiger.Global.DFTRequestParent dFTRequestParent = new DFTRequestParent();
                dFTRequestParent.DFTRequest = new DFTRequest();
                dFTRequestParent.DFTRequest.skReq = Pelralix.TradeTiger.Global.DFT.WebServiceRequest.DftAES.SerializeToB64(encBytes);
                var serializedobj = JsonParser.ConverToJson(dFTRequestParent);
                var pmJson = WebServiceRequest.CallApi(Constants.DFTWebAPIRestKey, Constants.EMFConstentUrl, Pelralix.TradeTiger.Global.DFT.HttpMethod.POST, Constants.GenerateEMFConstent, serializedobj);
                // Each missing layer of the reply (no response, no skRes, no ResData) returns
                // false without logging.
                if (pmJson == null) return false;
                var res = JsonParser.ConverToObject<DFTResponse>(pmJson);
                if (res.skRes == null) return false;
                var desDFT = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.DftAES.DeserializeB64(res.skRes));
                if (desDFT.ResData == null) return false;
                int indexByteToStruct = 0;
                DFTEMFConsentResponse[] structureEMFConsentResp;

                // ResData is read from index 0 into an array, and only the first element's Status
                // decides the result. An empty array throws IndexOutOfRangeException, which the
                // catch turns into false.
                structureEMFConsentResp = BSConverter.ConvertToStruct<DFTEMFConsentResponse[]>(desDFT.ResData, ref indexByteToStruct);
                return structureEMFConsentResp[0].Status == eMFConsentStatus.Success ? true : false;
            }
            catch (Exception ex)
            {
                // Logs the stack trace rather than the message and returns false, so callers get
                // the same result for an exception as for a non-success status.
                GeneralEvents.Reference.LogError(Constants.GenerateEMFConstent, Constants.ExceptionCaughtInMethod + Constants.EmfUtility + Constants.ExceptionStackTrace + ex.StackTrace);
                return false;
            }
        }
        #endregion
    }
}
