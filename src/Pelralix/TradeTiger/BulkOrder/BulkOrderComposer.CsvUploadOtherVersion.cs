/*
 * Imports a comma-separated bulk order file that the user picks into the dtBulkOrder table, which
 * backs grdBulkOrder. Each data line is split into positional fields and checked by several rules
 * in turn: user role, order source and client type, then an exchange-specific scrip lookup,
 * forced-participant date and lot size. A field that fails a check is usually logged and replaced
 * with the text "NULL", and the row is still added. A line is dropped only when its segment is
 * unknown or when an exception escapes the per-line try. The method also shares state across lines
 * through the currentLotSize field and the local assignedBy. After the file is read, the first
 * checked exchange checkbox is applied again through SelectExchange.
 */
#region NameSpaces

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
#endregion
namespace Pelralix.TradeTiger.BulkOrder
{
    #region Class BulkOrderComposer
    public partial class BulkOrderComposer
    {

        #region Events
        /// <summary>
        /// Runs when the load-file button is clicked. If the dialog is cancelled, the method
        /// returns at once, so the table, the path box and the exchange filter are left unchanged.
        /// </summary>
        private void btnLoadFileClick(object sender, RoutedEventArgs e)
        {
            // The dialog starts with an empty file name and defaults to the .csv extension.
            var fileSelector = new OpenFileDialog();
            fileSelector.FileName = String.Empty;
            fileSelector.DefaultExt = @".csv";
            AdminUserInfo adminUserInfo = null;
            // assignedBy is declared outside the read loop, so a line that doesn't set it keeps
            // the value from an earlier line. It is empty only until some line sets it.
            var assignedBy = string.Empty;
            // The bulk order folder is created first so that InitialDirectory always points at a
            // folder that exists.
            if (!Directory.Exists(FoldersPath.Reference.BulkOrderFolderPath))
            {
                Directory.CreateDirectory(FoldersPath.Reference.BulkOrderFolderPath);
            }
            fileSelector.InitialDirectory = FoldersPath.Reference.BulkOrderFolderPath;
            var result = fileSelector.ShowDialog();
            string filename;
            // Any result other than Cancel is taken as a chosen file.
            if (result != DialogResult.Cancel)
            {
                filename = fileSelector.FileName;
            }
            else
                return;
            // The chosen path is shown before reading starts, so it stays visible even if the file
            // then fails to load.
            txtPath.Text = filename;
            StreamReader reader = null;
            try
            {
                // Existing rows are cleared only after a file has been chosen. Rows added before a
                // failure part-way through the file stay in the table.
                dtBulkOrder.Rows.Clear();
                reader = new StreamReader(filename);
                // The first line is consumed as a header and is never validated or added as an
                // order.
                var header = reader.ReadLine();
                string line;
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    // The first empty line ends the whole import, so any lines after a blank line
                    // are never read.
                    if (line == null || line.Length == 0)
                        break;
                    // This is a plain comma split with no quote handling, so a field holding a
                    // comma shifts every later index. Later code reads up to index 16 without a
                    // length check, and Rows.Add always reads tokens[16]. A line with fewer than
                    // 17 fields therefore ends in IndexOutOfRangeException, is logged, and is not
                    // added.
                    var tokens = line.Split(',');
                    // Both bounds of the forced-participant window default to one day after
                    // Constants.ExchangeTime and are reset for every line. Only the cash and
                    // commodity branches below change them.
                    var validFrom = Constants.ExchangeTime.AddDays(1);
                    var validTo = Constants.ExchangeTime.AddDays(1);
                    tokens[0] = tokens[0].Trim();
                    var scripName = tokens[2];
                    tokens[2] = tokens[2].Trim();
                    // Fields 11 and 12 identify who the order is for, and how they are filled
                    // depends on the logged-in role. Roles other than Dealer and Admin keep the
                    // file's values as they are.
                    switch (Constants.MyUser)
                    {
                        case Constants.User.Dealer:
                            // A dealer always places orders as themselves, so whatever the file
                            // holds in fields 11 and 12 is replaced by the login ID and access ID.
                            tokens[11] = SKLoginInformation.LoginID;
                            tokens[12] = SKLoginInformation.AccessId;
                            // For a dealer, assignedBy is the trading member code, client ID and
                            // access profile ID joined with hyphens.
                            assignedBy = string.Concat(new string[] { SKLoginInformation.TradingMemberCode, "-", SKLoginInformation.ClientId, "-", SKLoginInformation.AccessProfileId });
                            break;
                        case Constants.User.Admin:
                            // A non-blank username or access ID that fails validation is logged
                            // and marked "NULL".
                            if (tokens[11].Length != 0)
                            {
                                if (!Admin.IsValidAssociateId(tokens[11]))
                                {
                                    GeneralEvents.Reference.WriteErrorLog("Not a valid FO Username. Please check the file at [" + line + "]");
                                    tokens[11] = "NULL";
                                }
                            }
                            if (tokens[12].Length != 0)
                            {
                                if (!Admin.IsValidAccessId(tokens[12]))
                                {
                                    GeneralEvents.Reference.WriteErrorLog("Not a valid Access Id. Please check the file at [" + line + "]");
                                    tokens[12] = "NULL";
                                }
                            }
                            // This second check uses the trimmed username and, unlike the checks
                            // above, doesn't log. When the ID is valid, the file's access ID is
                            // overwritten with the admin record's access profile, and that
                            // record's user name becomes assignedBy for this and later lines.
                            if (!Admin.IsValidAssociateId(tokens[11].Trim()))
                            {
                                tokens[11] = "NULL";
                            }
                            else
                            {
                                adminUserInfo = Admin.GetByAssociateId(tokens[11].Trim());
                                tokens[12] = adminUserInfo.AccessProfile;
                                assignedBy = adminUserInfo.UserName;
                            }
                            break;
                    }
                    // When both the username and the access ID are blank, both are marked "NULL".
                    if (tokens[11].Length == 0)
                    {
                        if (tokens[12].Length == 0)
                        {
                            GeneralEvents.Reference.WriteErrorLog("Both FO Username and Access Id are blank. Please check the file at [" + line + "]");
                            tokens[11] = "NULL";
                            tokens[12] = "NULL";
                        }
                    }
                    // An empty tokens[3] is logged and replaced with "NULL". It is read again at
                    // row build time, where it chooses the price type.
                    if (tokens[3].Length == 0)
                    {
                        GeneralEvents.Reference.WriteErrorLog("No Quantity found the line [" + line + "]");
                        tokens[3] = "NULL";
                    }
                    // A non-blank order source must be in orderSources. It is checked once after
                    // trimming, and if it is still not a member after the rewrite attempt below,
                    // it is logged and marked "NULL". A blank source is left blank here and
                    // becomes DefaultOrderSource when the row is built.
                    if (tokens[7].Length != 0)
                    {
                        if (!orderSources.Contains(tokens[7].Trim()))
                        {
                            if (string.Equals(tokens[7].Trim().Replace("-", ""), "NRI-RF"))
                                tokens[7] = "NRI-RF";
                            else if (string.Equals(tokens[7].Trim().Replace("-", ""), "PRO-REPAT"))
                                tokens[7] = "PRO-REPAT";
                            if (!orderSources.Contains(tokens[7].Trim()))
                            {
                                GeneralEvents.Reference.WriteErrorLog("No valid trading Source found in file at the line [" + line + "]");
                                tokens[7] = "NULL";
                            }
                        }
                    }
                    // A non-blank client type outside clientTypes is logged and marked "NULL". A
                    // blank one later becomes DefaultClientType.
                    if (tokens[8].Length != 0)
                    {
                        if (!clientTypes.Contains(tokens[8].Trim()))
                        {
                            GeneralEvents.Reference.WriteErrorLog("No valid client type found in file at the line [" + line + "]");
                            tokens[8] = "NULL";
                        }
                    }
                    try
                    {
                        // Only the case where both the scrip code and the name are blank is
                        // handled here. Both the name and the username are marked "NULL", so the
                        // segment branch below then looks up a code for the name "NULL".
                        if (tokens[1].Length == 0)
                        {
                            if (tokens[2].Length == 0)
                            {
                                GeneralEvents.Reference.WriteErrorLog("Scrip Id and Scrip Name cant be blank in this line=" + line + "</>");
                                tokens[11] = "NULL";
                                tokens[2] = "NULL";
                            }
                        }
                        // lotSize stays 0 unless a branch sets it, and a zero lot size skips the
                        // multiple-of-lot check. currentLotSize is a class member that is reset to
                        // 1 for each line and copied from lotSize only when the row is added.
                        long lotSize = 0;
                        long unitsSent = 0, mod = 0;
                        currentLotSize = 1;
                        // If tokens[5] is empty or not a whole number, TryParse leaves unitsSent
                        // at 0. Because 0 % lotSize is 0, such a value passes the lot-size check.
                        Int64.TryParse(tokens[5], out unitsSent);
                        // Field 0 may hold either the exchange name or the segment name for each
                        // market. The branches all follow the same pattern: resolve the scrip,
                        // handle the participant tag and date, and check the lot size.
                        if (tokens[0] == NseCashExchange || tokens[0] == NseCashSegment)
                        {
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    // When no code is given, it is looked up from the name. An
                                    // empty result becomes "NULL".
                                    tokens[1] = CoEquity.GetScripCode(NseCashSegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                // When a code is given, it takes precedence: the name is replaced
                                // by the master's ScripName, or by "NULL" if the code is unknown.
                                // If the returned object is not a CashScripMaster, the cast throws
                                // InvalidCastException and the line is skipped.
                                var info = (CashScripMaster)CoEquity.GetInstrumentObject(NseCashSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            lotSize = 1;
                            // Cash orders have a fixed lot size of 1. A date is kept only when
                            // tokens[16] matches ForcedParticipantTag. Any other tag leaves
                            // tokens[16] unchanged and clears the date.
                            if (!string.IsNullOrEmpty(tokens[16]) && tokens[16].Trim() == ForcedParticipantTag.Trim())
                            {
                                // Each bound of the window replaces the one-day-ahead default only
                                // when GetValidForcedParticipantDate returns a value for it.
                                var validDates = GetValidForcedParticipantDate();
                                if (validDates.Item1.HasValue)
                                    validFrom = validDates.Item1.Value;
                                if (validDates.Item2.HasValue)
                                    validTo = validDates.Item2.Value;
                                // If the date doesn't match forcedParticipantDateFormat exactly,
                                // ParseExact throws FormatException. That is caught by the
                                // per-line handler, so the whole line is dropped, not just the
                                // date.
                                var date = DateTime.ParseExact(tokens[17], forcedParticipantDateFormat, CultureInfo.InvariantCulture);
                                // The comparison uses whole days. A date before validFrom, after
                                // validTo, or on an NSE holiday is silently cleared, and the order
                                // is still added.
                                if (date.Date < validFrom.Date || date.Date > validTo.Date || IsHoliday(NseCashExchange, date))
                                {
                                    tokens[17] = string.Empty;
                                }
                                else
                                {
                                    // The date is rewritten as day, month and year joined by
                                    // Constants.DateSeparator. ToString adds no padding, so day 5
                                    // of month 3 produces "5", the separator, "3", the separator,
                                    // then the year.
                                    tokens[17] = string.Concat(new string[] { date.Day.ToString(), Constants.DateSeparator, date.Month.ToString(), Constants.DateSeparator, date.Year.ToString() });
                                }
                            }
                            else
                            {
                                // Without the forced tag, no participation date is kept for a cash
                                // order.
                                tokens[17] = string.Empty;
                            }
                        }
                        else if (tokens[0] == NseFaoExchange || tokens[0] == NseFaoSegment)
                        {
                            // This branch is the same as the cash one except that it null-checks
                            // the code and looks up by the untrimmed scripName.
                            if (tokens[1] == null || tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(NseFaoSegment, scripName);
                                    if (tokens[1] == null || tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (DerScripMaster)CoEquity.GetInstrumentObject(NseFaoSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            // Derivative segments do not carry a forced-participation date. A
                            // forced tag is replaced by DefaultParticipantTag and its date is
                            // dropped.
                            if (!string.IsNullOrEmpty(tokens[16]))
                            {
                                if (tokens[16].Trim() == ForcedParticipantTag.Trim())
                                {
                                    tokens[16] = DefaultParticipantTag;
                                    tokens[17] = string.Empty;
                                }
                            }
                            // The lot size comes from the exchange field and the resolved name. A
                            // name replaced with "NULL" above is passed to FindLotSize as it is.
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                // The quantity must be a whole multiple of the lot size. For
                                // example, with lot 50, 120 % 50 = 20 and 120 − 20 = 100, so the
                                // quantity is "not multiple". With 30, 30 % 50 = 30 and 30 − 30 =
                                // 0, so it is "less than lot size". Either way, the quantity is
                                // marked "NULL" but the row is still added.
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    // A remainder equal to the whole quantity means the quantity
                                    // is below one lot. Otherwise it is over one lot but not an
                                    // exact multiple.
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }
                            // The date field is optional, so it is cleared only when the line
                            // actually has an 18th field.
                            if (tokens.Length > 17)
                                tokens[17] = String.Empty;
                        }
                        else if (tokens[0] == BseCashExchange || tokens[0] == BseCashSegment)
                        {
                            // BSE cash follows the NSE cash rules but uses the BSE segment for the
                            // lookups and the BSE exchange for the holiday check.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(BseCashSegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (CashScripMaster)CoEquity.GetInstrumentObject(BseCashSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            lotSize = 1;
                            if (!string.IsNullOrEmpty(tokens[16]) && tokens[16].Trim() == ForcedParticipantTag.Trim())
                            {
                                var validDates = GetValidForcedParticipantDate();
                                if (validDates.Item1.HasValue)
                                    validFrom = validDates.Item1.Value;
                                if (validDates.Item2.HasValue)
                                    validTo = validDates.Item2.Value;
                                var date = DateTime.ParseExact(tokens[17], forcedParticipantDateFormat, CultureInfo.InvariantCulture);
                                if (date.Date < validFrom.Date || date.Date > validTo.Date || IsHoliday(BseCashExchange, date))
                                {
                                    tokens[17] = string.Empty;
                                }
                                else
                                {
                                    tokens[17] = string.Concat(new string[] { date.Day.ToString(), Constants.DateSeparator, date.Month.ToString(), Constants.DateSeparator, date.Year.ToString() });
                                }
                            }
                            else
                            {
                                tokens[17] = string.Empty;
                            }
                        }
                        else if (tokens[0] == BseFaoExchange || tokens[0] == BseFaoSegment)
                        {
                            // BSE F&O follows NSE F&O, but it uses the trimmed tokens[2] for the
                            // name-to-code lookup.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(BseFaoSegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (DerScripMaster)CoEquity.GetInstrumentObject(BseFaoSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            if (!string.IsNullOrEmpty(tokens[16]))
                            {
                                if (tokens[16].Trim() == ForcedParticipantTag.Trim())
                                {
                                    tokens[16] = DefaultParticipantTag;
                                    tokens[17] = string.Empty;
                                }
                            }
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }

                            if (tokens.Length > 17)
                                tokens[17] = String.Empty;
                        }
                        else if (tokens[0] == NcdexExchange || tokens[0] == NcdexSegment)
                        {
                            // NCDEX resolves the scrip like the other segments, but its
                            // participant tag is checked against forcedParticipationTags instead
                            // of a single tag.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(NcdexSegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (CommScripMaster)CoEquity.GetInstrumentObject(NcdexSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            // A non-blank tag that is not in forcedParticipationTags is logged and
                            // marked "NULL", and the date is cleared. A blank tag is left as it
                            // is.
                            if (tokens[16].Trim().Length > 0)
                            {
                                if (forcedParticipationTags.Contains(tokens[16].Trim()))
                                {
                                    // For NCDEX, the expiry is taken from the second
                                    // space-separated word of the scrip name and parsed with
                                    // CommodityExpiryDateFormat. This runs outside the inner try,
                                    // so a name without a space, or with a word in a different
                                    // format, makes the per-line handler drop the whole line.
                                    validTo = DateTime.ParseExact(tokens[2].Split(' ')[1], CommodityExpiryDateFormat, CultureInfo.InvariantCulture);
                                    // Only ForcedParticipantDateTag keeps a date. Any other valid
                                    // tag keeps the tag but clears the date.
                                    if (tokens[16].Trim() == ForcedParticipantDateTag)
                                    {
                                        try
                                        {
                                            if (tokens.Length > 17)
                                            {
                                                // Convert.ToDateTime parses using the current
                                                // culture, not a fixed format. DateTime.Compare
                                                // compares full date-time values, and a date later
                                                // than the expiry is logged and cleared.
                                                var date = Convert.ToDateTime(tokens[17]);
                                                if (DateTime.Compare(date, validTo) > 0)
                                                {
                                                    GeneralEvents.Reference.WriteErrorLog("Forced participant date is greater then product expiry <" + line + ">");
                                                    tokens[17] = string.Empty;
                                                }
                                                else
                                                {
                                                    tokens[17] = string.Concat(new string[] { date.Day.ToString(), Constants.DateSeparator, date.Month.ToString(), Constants.DateSeparator, date.Year.ToString() });
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A date that fails to parse is caught here, not by
                                            // the per-line handler. The line is still added with
                                            // the date cleared, and it logs the same "greater than
                                            // expiry" message as a real overrun.
                                            GeneralEvents.Reference.WriteErrorLog("Forced participant date is greater then product expiry <" + line + ">");
                                            if (tokens.Length > 17)
                                                tokens[17] = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        // A valid tag that doesn't require a date clears any date
                                        // given in the file.
                                        if (tokens.Length > 17)
                                            tokens[17] = string.Empty;
                                    }
                                }
                                else
                                {
                                    // The invalid tag itself is stored as "NULL", so the row shows
                                    // that the tag was rejected.
                                    GeneralEvents.Reference.WriteErrorLog("No valid Forced participant type found in file at the line [" + line + "]");
                                    tokens[16] = "NULL";
                                    if (tokens.Length > 17)
                                        tokens[17] = string.Empty;
                                }
                            }
                            // The NCDEX lot-size check works the same way as the derivative check
                            // explained in the NSE F&O branch.
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }
                        }
                        else if (tokens[0] == McxExchange || tokens[0] == McxSegment)
                        {
                            // MCX follows the NCDEX rules, with two differences in how the expiry
                            // and the date are obtained.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(McxSegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }

                            else
                            {
                                var info = (CommScripMaster)CoEquity.GetInstrumentObject(McxSegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            if (tokens[16].Trim().Length > 0)
                            {
                                if (forcedParticipationTags.Contains(tokens[16].Trim()))
                                {
                                    // The MCX expiry is obtained from GetExpiryDate using the
                                    // resolved name, not by parsing the name's text.
                                    validTo = GetExpiryDate(McxExchange, tokens[2]);
                                    if (tokens[16].Trim() == ForcedParticipantDateTag)
                                    {
                                        try
                                        {
                                            if (tokens.Length > 17)
                                            {
                                                // Unlike NCDEX, the MCX date must match
                                                // forcedParticipantDateFormat exactly. A mismatch is
                                                // caught by the inner handler, so the line is still
                                                // added with the date cleared.
                                                var date = DateTime.ParseExact(tokens[17], forcedParticipantDateFormat, CultureInfo.InvariantCulture);
                                                if (DateTime.Compare(date, validTo) > 0)
                                                {
                                                    GeneralEvents.Reference.WriteErrorLog("Forced participant date is greater then product expiry <" + line + ">");
                                                    tokens[17] = string.Empty;
                                                }
                                                else
                                                {
                                                    tokens[17] = string.Concat(new string[] { date.Day.ToString(), Constants.DateSeparator, date.Month.ToString(), Constants.DateSeparator, date.Year.ToString() });
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            GeneralEvents.Reference.WriteErrorLog("Forced participant date is greater then product expiry <" + line + ">");
                                            if (tokens.Length > 17)
                                                tokens[17] = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        if (tokens.Length > 17)
                                            tokens[17] = string.Empty;
                                    }
                                }
                                else
                                {
                                    // As for NCDEX, an unrecognised MCX tag is logged, stored as
                                    // "NULL", and its date is cleared.
                                    GeneralEvents.Reference.WriteErrorLog("No valid Forced participant type found in file at the line [" + line + "]");
                                    tokens[16] = "NULL";
                                    if (tokens.Length > 17)
                                        tokens[17] = string.Empty;
                                }
                            }
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }
                        }
                        else if (tokens[0] == NseCurrencyExchange || tokens[0] == NseCurrencySegment)
                        {
                            // The NSE currency branch has no participant handling. It resolves the
                            // scrip, checks the lot size, and clears any date field.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(NseCurrencySegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (CurrencyScripMaster)CoEquity.GetInstrumentObject(NseCurrencySegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            // The currency lot check uses the same remainder rule as the
                            // derivative segments.
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }
                            if (tokens.Length > 17)
                                tokens[17] = String.Empty;
                        }
                        else if (tokens[0] == BseCurrencyExchange || tokens[0] == BseCurrencySegment)
                        {
                            // BSE currency mirrors NSE currency but uses the BSE currency segment
                            // for the lookups.
                            if (tokens[1].Length == 0)
                            {
                                if (tokens[2].Length > 0)
                                {
                                    tokens[1] = CoEquity.GetScripCode(BseCurrencySegment, tokens[2]);
                                    if (tokens[1].Length == 0)
                                        tokens[1] = "NULL";
                                }
                                else
                                {
                                    tokens[1] = "NULL";
                                }
                            }
                            else
                            {
                                var info = (CurrencyScripMaster)CoEquity.GetInstrumentObject(BseCurrencySegment, tokens[1]);
                                if (info != null)
                                    tokens[2] = info.ScripName;
                                else
                                    tokens[2] = "NULL";
                            }
                            // As elsewhere, a zero lot size from FindLotSize skips the check, and
                            // 0 is stored as the row's lot size.
                            lotSize = FindLotSize(tokens[0], tokens[2]);
                            if (lotSize != 0)
                            {
                                mod = unitsSent % lotSize;
                                if (mod != 0)
                                {
                                    if (unitsSent - mod == 0)
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order Quantity is less then lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.WriteErrorLog("Order quantity is not multiple of lot size <" + line + ">");
                                        tokens[5] = "NULL";
                                    }
                                }
                            }
                            if (tokens.Length > 17)
                                tokens[17] = String.Empty;
                        }
                        else
                        {
                            // Only an unrecognised segment makes the line skip the row entirely.
                            // The grid refresh and the UAT log entry below are skipped as well.
                            GeneralEvents.Reference.WriteErrorLog("No Valid Contract type found in file at the line [" + line + "]");
                            continue;
                        }
                        // The lot size is copied to the shared field only here, just before the
                        // row is added.
                        currentLotSize = lotSize;
                        // The date column is filled only when the line has an 18th field.
                        // Otherwise it is an empty string.
                        var forcedParticipationDate = tokens.Length > 17 ? tokens[17] : "";
                        // Column order must match the dtBulkOrder schema: two flag columns
                        // starting as false and true, then the identity fields, then price-related
                        // fields with blanks replaced by Constants.BlankValue. tokens[3] is shown
                        // blank when tokens[10] is the market-order tag. The price type is market
                        // when tokens[3] converts to 0 and limit otherwise, and a value that
                        // doesn't convert throws and drops the line. Field 9 is emptied when the
                        // client type is the default.
                        dtBulkOrder.Rows.Add(new object[] { false, true, tokens[0], tokens[1], tokens[2],
                            tokens[10].Trim() == MarketOrderTag ? Constants.BlankValue : tokens[3],
                            tokens[4].Length == 0 ? Constants.BlankValue : tokens[4],
                            tokens[5].Length == 0 ? Constants.BlankValue : tokens[5],
                            tokens[6].Length == 0 ? Constants.BlankValue : tokens[6],
                            tokens[7].Length == 0 ? DefaultOrderSource : orderSources.Contains(tokens[7].Trim()) ? tokens[7] : "NULL",
                            tokens[8].Length == 0 ? DefaultClientType : clientTypes.Contains(tokens[8].Trim()) ? tokens[8] : "NULL",
                            tokens[8].Trim() == DefaultClientType ? string.Empty : tokens[9],
                            Convert.ToDouble(tokens[3]) == 0d ? MarketPriceType : LimitPriceType,
                            tokens[11], assignedBy, tokens[12],
                            tokens[13].Length == 0 ? Constants.BlankValue : tokens[13],
                            DateTime.Now,
                            tokens[14].Length == 0 ? Constants.BlankValue : tokens[14],
                            tokens[15].Length == 0 ? Constants.BlankValue : tokens[15],
                            tokens[16], forcedParticipationDate, validFrom, validTo, currentLotSize.ToString() });
                        // The grid is refreshed after every added row, not once after the whole
                        // file.
                        grdBulkOrder.RefreshData();
                        // One ImportOrder action is logged for each row added, with an empty order
                        // ID because no order has been placed yet.
                        UATBulkOrder_Data bulkOrderInfo = new UATBulkOrder_Data();
                        bulkOrderInfo.UserAction = Constants.eBulOrderUserAction.ImportOrder;
                        bulkOrderInfo.SKOrderID = "";
                        UATLogger.LogBulkOrderUserAction(bulkOrderInfo);
                    }
                    catch (InvalidCastException castEx)
                    {
                        // All three per-line handlers log the message, ErrorLineSeparator and the
                        // raw line, then move on to the next line. A failing line never stops the
                        // import.
                        GeneralEvents.Reference.WriteErrorLog(castEx?.Message + ErrorLineSeparator + line);
                    }
                    catch (IndexOutOfRangeException indexEx)
                    {
                        GeneralEvents.Reference.WriteErrorLog(indexEx?.Message + ErrorLineSeparator + line);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteErrorLog(ex?.Message + ErrorLineSeparator + line);
                    }
                }
            }
            catch (FileNotFoundException fnfEx)
            {
                // These outer handlers cover failures in opening or reading the file itself. Rows
                // already added before the failure remain in the table.
                GeneralEvents.Reference.WriteErrorLog(fnfEx.Message);
            }
            catch (FileLoadException flEx)
            {
                GeneralEvents.Reference.WriteErrorLog(flEx.Message);
            }
            catch (System.IO.IOException)
            {
                // FileNotFoundException and FileLoadException both derive from IOException, so
                // they must be caught above it. Any other I/O error shows FileInUseMessage as a
                // warning instead of being logged.
                MessageBox.Show(FileInUseMessage, Constants.ApplicationTitle,
                    MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Warning, MessageBox.SetButtonFocus.First);
            }
            catch (FieldAccessException faEx)
            {
                GeneralEvents.Reference.WriteErrorLog(faEx.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(ex.Message);
            }
            finally
            {
                // The reader is closed whether reading finished, broke at a blank line, or failed.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }
            // Only the first checked exchange box, taken in this fixed order, is applied again to
            // the new rows. This also runs after a failed load, but not after a cancelled dialog.
            if (cbnse.IsChecked == true)
            {
                SelectExchange(cbnse);
                return;
            }
            if (cbbse.IsChecked == true)
            {
                SelectExchange(cbbse);
                return;
            }
            if (cbnseFao.IsChecked == true)
            {
                SelectExchange(cbnseFao);
                return;
            }
            if (cbbseFao.IsChecked == true)
            {
                SelectExchange(cbbseFao);
                return;
            }
            if (cbncd.IsChecked == true)
            {
                SelectExchange(cbncd);
                return;
            }
            if (cbmcx.IsChecked == true)
            {
                SelectExchange(cbmcx);
                return;
            }
            if (cbbcdFao.IsChecked == true)
            {
                SelectExchange(cbbcdFao);
                return;
            }
            if (cbncdFao.IsChecked == true)
            {
                SelectExchange(cbncdFao);
            }

        }
        #endregion
    }
    #endregion
}
