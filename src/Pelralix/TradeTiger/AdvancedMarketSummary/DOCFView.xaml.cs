/*
 * Turns a change from an old to a new DOCF setting into one comma-separated "Subscribe" request
 * for the setting's script token, and hands it to SendMessage. Both methods write the same header,
 * then compare the two settings field by field and append colon-separated numeric tags, some
 * followed by a double quote and a value. The unsubscription builder emits tags for what the old
 * setting had and the new one dropped or changed, and it carries the old values. The subscription
 * builder emits tags for what the new setting added or changed, and it carries the new values.
 * When the comparison finds no change, no request is sent, and any exception is logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Text;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Withdraws the parts of Oldstng that stng no longer holds. A null Oldstng leaves the tag
        /// buffer empty, so the method returns without sending. It also changes stng: it clears
        /// stng.EditValue and stng.SelectedValue when the old edit value was non-empty and differs,
        /// whatever isSubscription is.
        /// </summary>
        public void RequestBuilderOfUnsubscriptionForReplacedSettings(DOCFSetting Oldstng, DOCFSetting stng, string windowName, string isSubscription)
        {
            try
            {
                // Without a token there is no script to address, so nothing is built or sent.
                if (stng.Token == null)
                {
                    return;
                }
                // scripToken is used three times: in the transaction code, as the first field of
                // the colon-separated body, and as the key passed to SendMessage.
                string scripToken = SharedCore.GetCorrectScriptToken(stng.Token.ToString());
                // The transaction code is the hash code of the DOCF request code as a decimal
                // string, with the script token appended directly and no separator.
                string sessionTranCode = Constants.RequestTranCode.DOCFRequest.GetHashCode().ToString() + scripToken;

                StringBuilder requestBuilder = new StringBuilder();
                requestBuilder.Append("Subscribe").Append(",");
                requestBuilder.Append(Constants.SessionID).Append(",");
                requestBuilder.Append(3032).Append(",");
                // The comma-separated header fields are Subscribe, the session id, 3032, the
                // transaction code and N. The last field starts a colon-separated body of token,
                // backend date, isSubscription and Y. For example, session S, transaction code X,
                // token T, date D and isSubscription N give "Subscribe,S,3032,X,N,T:D:N:Y".
                requestBuilder.Append(sessionTranCode).Append(",").Append("N").Append(",").Append(scripToken).Append(":").Append(DateTimeConversions.ConvertDateSentToBackend()).Append(":").Append(isSubscription).Append(":").Append("Y");
                // Collects only the change tags. It is kept apart from the header so that its
                // length alone shows whether anything changed.
                StringBuilder Json = new StringBuilder();
                if (Oldstng != null)
                {
                    // Tags 1 and 2 are sent when the old setting had the flag on and the new one
                    // has it off. These two are appended whatever isSubscription is.
                    if (Oldstng.PreviousDayClose)
                    {
                        if (!stng.PreviousDayClose)
                            Json.Append(":").Append(1);
                    }
                    if (Oldstng.LastTradedPrice)
                    {
                        if (!stng.LastTradedPrice)
                            Json.Append(":").Append(2);
                    }

                    // Edit values are compared as text. Here the old value itself is appended with
                    // no tag number before it, so an old value "5" gives ":5".
                    if (Oldstng.EditValue.ToString() != stng.EditValue.ToString())
                    {
                        if (Oldstng.EditValue.ToString() != string.Empty)
                        {
                            if (isSubscription == "Y")
                                Json.Append(":").Append(Oldstng.EditValue);
                            // The clearing runs outside the isSubscription test, so stng loses its
                            // edit value and selected value even when no tag is written.
                            stng.EditValue = string.Empty;
                            stng.SelectedValue = 0;
                        }
                    }

                    // Only move-from items count here. Closing-price, volume and compare condition
                    // types are left out of tag 7.
                    List<ConditionName> PreviousMoveFromItems = Oldstng.ConditionNames.Where(p => (p.IsMoveFromField == true) && (p.ConditionNameType != ConditionType.SelectedClosingPriceCriteria && p.ConditionNameType != ConditionType.SelectedVolumeCriteria && p.ConditionNameType != ConditionType.Compare)).ToList();
                    // The loop runs only when isSubscription is "Y", so without it no tag 7
                    // withdrawal is ever appended.
                    if (isSubscription == "Y")
                    {
                        foreach (var oldItem in PreviousMoveFromItems)
                        {
                            // Old and new items are matched on ConditionNameType and
                            // TotalIterations, as the subscribe method sends them.
                            var listOfSelectedMoveFromItem = stng.ConditionNames.Where(q => (q.IsMoveFromField == true && q.ConditionNameType == oldItem.ConditionNameType && q.TotalIterations == oldItem.TotalIterations)).ToList();
                            var listOfSelectedInflowItem = stng.ConditionNames.Where(q => (q.IsInflowField == true && q.ConditionNameType == oldItem.ConditionNameType && q.TotalIterations == oldItem.TotalIterations)).ToList();
                            // An old item is withdrawn when stng removed or changed it, that is
                            // when stng keeps no move-from or inflow item of the same type and
                            // iterations (the subscribe method sends the changed one anew). For
                            // example windowName "W", type T and 3 iterations give :7"W.T"3.
                            if (listOfSelectedMoveFromItem.Count == 0 && listOfSelectedInflowItem.Count == 0)
                            {
                                Json.Append(":").Append(7).Append("\"").Append(windowName).Append(".").Append(oldItem.ConditionNameType).Append("\"").Append(oldItem.TotalIterations);
                            }
                        }
                    }

                    // Because && binds tighter than ||, this reads as (old on and new off) or (old
                    // on and operator changed). The old operator follows tag 8 after a double
                    // quote. Tag 9 has the same shape.
                    if (Oldstng.IsCompare && !stng.IsCompare || Oldstng.IsCompare && Oldstng.CompareOperator != stng.CompareOperator)
                    {
                        if (isSubscription == "Y")
                        {
                            Json.Append(":").Append(8).Append("\"").Append(Oldstng.CompareOperator);
                        }
                    }

                    if (Oldstng.IsPercentiveChange && !stng.IsPercentiveChange || Oldstng.IsPercentiveChange && Oldstng.PercentiveChange != stng.PercentiveChange)
                    {
                        if (isSubscription == "Y")
                        {
                            Json.Append(":").Append(9).Append("\"").Append(Oldstng.PercentiveChange);
                        }
                    }

                    // Tag 10 needs isSubscription "Y". The segment tags 11 to 17 and 22 to 24
                    // below are appended for any isSubscription.
                    if (Oldstng.IsDCMarketSegment && !stng.IsDCMarketSegment)
                    {
                        if (isSubscription == "Y")
                        {
                            Json.Append(":").Append(10);
                        }
                    }

                    if (Oldstng.IsCMMarketSegment && !stng.IsCMMarketSegment)
                        Json.Append(":").Append(11);

                    if (Oldstng.IsFUMarketSegment && !stng.IsFUMarketSegment)
                        Json.Append(":").Append(12);

                    if (Oldstng.IsEQMarketSegment && !stng.IsEQMarketSegment)
                        Json.Append(":").Append(13);

                    if (Oldstng.IsFOMarketSegment && !stng.IsFOMarketSegment)
                        Json.Append(":").Append(14);

                    if (Oldstng.IsCurrencyMarketSegment && !stng.IsCurrencyMarketSegment)
                        Json.Append(":").Append(15);

                    if (Oldstng.IsCommodityMarketSegment && !stng.IsCommodityMarketSegment)
                        Json.Append(":").Append(16);

                    if (Oldstng.IsIndexMarketSegment && !stng.IsIndexMarketSegment)
                        Json.Append(":").Append(17);

                    // Tags 18, 20 and 21 carry the old segment value after a double quote, and
                    // only when isSubscription is "Y".
                    if (Oldstng.IsEqualityMarginMarketSegment && !stng.IsEqualityMarginMarketSegment || Oldstng.IsEqualityMarginMarketSegment && Oldstng.EqualityMarginMarketSegmentValue != stng.EqualityMarginMarketSegmentValue)
                    {
                        if (isSubscription == "Y")
                            Json.Append(":").Append(18).Append("\"").Append(Oldstng.EqualityMarginMarketSegmentValue);
                    }

                    // The CHM test compares IsSQOUARRESQOUAREDMarketSegment, and tag 19 carries
                    // the old value of that flag.
                    if (Oldstng.IsCHMMarketSegment && !stng.IsCHMMarketSegment || Oldstng.IsCHMMarketSegment && Oldstng.IsSQOUARRESQOUAREDMarketSegment != stng.IsSQOUARRESQOUAREDMarketSegment)
                    {
                        if (isSubscription == "Y")
                            Json.Append(":").Append(19).Append("\"").Append(Oldstng.IsSQOUARRESQOUAREDMarketSegment);
                    }

                    if (Oldstng.IsIPOMarketSegment && !stng.IsIPOMarketSegment || Oldstng.IsIPOMarketSegment && Oldstng.IPOMarketSegmentValue != stng.IPOMarketSegmentValue)
                    {
                        if (isSubscription == "Y")
                            Json.Append(":").Append(20).Append("\"").Append(Oldstng.IPOMarketSegmentValue);
                    }

                    if (Oldstng.IsNSEMarketSegment && !stng.IsNSEMarketSegment || Oldstng.IsNSEMarketSegment && Oldstng.NSEMarketSegmentValue != stng.NSEMarketSegmentValue)
                    {
                        if (isSubscription == "Y")
                            Json.Append(":").Append(21).Append("\"").Append(Oldstng.NSEMarketSegmentValue);
                    }

                    if (Oldstng.IsBSEMarketSegment && !stng.IsBSEMarketSegment)
                        Json.Append(":").Append(22);

                    if (Oldstng.IsMCXMarketSegment && !stng.IsMCXMarketSegment)
                        Json.Append(":").Append(23);

                    if (Oldstng.IsNCDEXMarketSegment && !stng.IsNCDEXMarketSegment)
                        Json.Append(":").Append(24);
                }
                // No change means nothing to withdraw, so the method returns before the terminator
                // and SendMessage.
                if (Json.Length > 0)
                    requestBuilder.Append(Json);
                else
                    return;
                // The message closes with a comma and ENDOFMESSAGE. For example, a call with
                // isSubscription N that dropped previous-day close and the CM segment ends
                // "...:T:D:N:Y:1:11,ENDOFMESSAGE".
                requestBuilder.Append(",").Append("ENDOFMESSAGE");
                SendMessage(scripToken, requestBuilder.ToString());
            }
            catch (Exception exception)
            {
                // Any failure, including one from SendMessage, is logged with this view as the
                // source and not rethrown. A caller therefore cannot tell a failed send from a
                // setting with no changes.
                GeneralExceptionLog.LogException(GeneralEvents.Reference, this, exception.ToString());
            }
        }

        /// <summary>
        /// Sends the parts of stng that Oldstng lacked or held with another value. Oldstng is used
        /// without a null check, so a null one throws inside the try, is logged, and nothing is
        /// sent.
        /// </summary>
        public void RequestBuilderOfSubscriptionForReplacedSettings(DOCFSetting Oldstng, DOCFSetting stng, string windowName, string isSubscription)
        {
            try
            {
                if (stng.Token == null)
                {
                    return;
                }
                string scripToken = SharedCore.GetCorrectScriptToken(stng.Token.ToString());
                string sessionTranCode = Constants.RequestTranCode.DOCFRequest.GetHashCode().ToString() + scripToken;

                StringBuilder requestBuilder = new StringBuilder();
                requestBuilder.Append("Subscribe").Append(",");
                requestBuilder.Append(Constants.SessionID).Append(",");
                requestBuilder.Append(3032).Append(",");
                requestBuilder.Append(sessionTranCode).Append(",").Append("N").Append(",").Append(scripToken).Append(":").Append(DateTimeConversions.ConvertDateSentToBackend()).Append(":").Append(isSubscription).Append(":").Append("Y");
                StringBuilder Json = new StringBuilder();
                // Tags 1 and 2 are sent when the flag turns on between the old and the new
                // setting.
                if (Oldstng.PreviousDayClose == false)
                {
                    if (stng.PreviousDayClose)
                        Json.Append(":").Append(1);
                }

                if (Oldstng.LastTradedPrice == false)
                {
                    if (stng.LastTradedPrice)
                        Json.Append(":").Append(2);
                }
                // stng.EditValue is overwritten in place with the result of
                // CreatePercentiveChangeValue, so the new setting keeps that derived value after
                // the call. The comparison below is made against this derived value.
                stng.EditValue = CreatePercentiveChangeValue(stng, stng.EditValue);
                if (Oldstng.EditValue.ToString() != stng.EditValue.ToString())
                {
                    // As in the unsubscription builder, the value itself is appended with no tag
                    // number. An empty new value is not sent.
                    if (stng.EditValue.ToString() != string.Empty)
                        Json.Append(":").Append(stng.EditValue);
                }
                // Condition tags are considered only when stng.IsConditionSelected is set;
                // otherwise condition changes produce nothing here.
                if (stng.IsConditionSelected)
                {
                    // The same three condition types are excluded as in the unsubscription
                    // builder, so both builders add and withdraw the same kind of items.
                    List<ConditionName> ModifiedMoveFromItems = stng.ConditionNames.Where(p => (p.IsMoveFromField == true && p.ConditionNameType != ConditionType.SelectedClosingPriceCriteria && p.ConditionNameType != ConditionType.SelectedVolumeCriteria && p.ConditionNameType != ConditionType.Compare)).ToList();

                    foreach (var newItem in ModifiedMoveFromItems)
                    {
                        // This check looks only at old move-from items. A type that the old
                        // setting had only as an inflow item therefore counts as new and is sent.
                        if (Oldstng.ConditionNames.Where(q => (q.IsMoveFromField == true && q.ConditionNameType == newItem.ConditionNameType)).Count() > 0)
                        {
                            // Take window W and a new move-from item of type T with 5 iterations.
                            // If any old move-from T item has a count other than 5, ":7\"W.T\"5"
                            // is sent. If none does, the else branch still sends it when an old
                            // inflow T item has a count other than 5. Otherwise nothing is sent
                            // for T.
                            if (Oldstng.ConditionNames.Where(q => (q.IsMoveFromField == true && q.ConditionNameType == newItem.ConditionNameType && q.TotalIterations != newItem.TotalIterations)).ToList().Count > 0)
                            {
                                Json.Append(":").Append(7).Append("\"").Append(windowName).Append(".").Append(newItem.ConditionNameType).Append("\"").Append(newItem.TotalIterations);
                            }
                            else if (Oldstng.ConditionNames.Where(q => (q.IsInflowField == true && q.ConditionNameType == newItem.ConditionNameType && q.TotalIterations != newItem.TotalIterations)).ToList().Count > 0)
                            {
                                Json.Append(":").Append(7).Append("\"").Append(windowName).Append(".").Append(newItem.ConditionNameType).Append("\"").Append(newItem.TotalIterations);
                            }
                        }
                        else
                        {
                            // No old move-from item has this type, so the item is new and is sent
                            // with its window-qualified name and iteration count.
                            Json.Append(":").Append(7).Append("\"").Append(windowName).Append(".").Append(newItem.ConditionNameType).Append("\"").Append(newItem.TotalIterations);
                        }

                    }

                }

                // Tag 8 is sent when compare turns on, or stays on with a new operator, and it
                // carries the new operator. Turning compare off sends nothing here. Tag 9 below
                // follows the same rule.
                if (!Oldstng.IsCompare && stng.IsCompare || Oldstng.IsCompare && stng.IsCompare && stng.CompareOperator != Oldstng.CompareOperator)
                {
                    Json.Append(":").Append(8).Append("\"").Append(stng.CompareOperator);
                }

                if (!Oldstng.IsPercentiveChange && stng.IsPercentiveChange || Oldstng.IsPercentiveChange && stng.IsPercentiveChange && stng.PercentiveChange != Oldstng.PercentiveChange)
                {
                    Json.Append(":").Append(9).Append("\"").Append(stng.PercentiveChange);
                }

                // Each segment tag is sent when its flag goes from off to on. Of these tags, only
                // tag 10 also depends on isSubscription.
                if (Oldstng.IsDCMarketSegment == false)
                {
                    if (stng.IsDCMarketSegment == true)
                    {
                        if (isSubscription == "Y")
                        {
                            Json.Append(":").Append(10);
                        }
                    }
                }

                if (Oldstng.IsCMMarketSegment == false)
                {
                    if (stng.IsCMMarketSegment == true)
                    {
                        Json.Append(":").Append(11);
                    }
                }

                if (Oldstng.IsFUMarketSegment == false)
                {
                    if (stng.IsFUMarketSegment == true)
                    {
                        Json.Append(":").Append(12);
                    }
                }

                if (Oldstng.IsEQMarketSegment == false)
                {
                    if (stng.IsEQMarketSegment == true)
                    {
                        Json.Append(":").Append(13);
                    }
                }

                if (Oldstng.IsFOMarketSegment == false)
                {
                    if (stng.IsFOMarketSegment == true)
                    {
                        Json.Append(":").Append(14);
                    }
                }

                if (Oldstng.IsCurrencyMarketSegment == false)
                {
                    if (stng.IsCurrencyMarketSegment == true)
                    {
                        Json.Append(":").Append(15);
                    }
                }

                if (Oldstng.IsCommodityMarketSegment == false)
                {
                    if (stng.IsCommodityMarketSegment == true)
                    {
                        Json.Append(":").Append(16);
                    }
                }

                if (Oldstng.IsIndexMarketSegment == false)
                {
                    if (stng.IsIndexMarketSegment == true)
                    {
                        Json.Append(":").Append(17);
                    }
                }

                // Tags 18 to 21 are also resent when the flag stays on but its value changes. Tag
                // 19 carries IsSQOUARRESQOUAREDMarketSegment rather than a separate value.
                if (!Oldstng.IsEqualityMarginMarketSegment && stng.IsEqualityMarginMarketSegment || Oldstng.IsEqualityMarginMarketSegment && stng.IsEqualityMarginMarketSegment && Oldstng.EqualityMarginMarketSegmentValue != stng.EqualityMarginMarketSegmentValue)
                {
                    Json.Append(":").Append(18).Append("\"").Append(stng.EqualityMarginMarketSegmentValue);

                }

                if (!Oldstng.IsCHMMarketSegment && stng.IsCHMMarketSegment || Oldstng.IsCHMMarketSegment && stng.IsCHMMarketSegment && Oldstng.IsSQOUARRESQOUAREDMarketSegment != stng.IsSQOUARRESQOUAREDMarketSegment)
                {
                    Json.Append(":").Append(19).Append("\"").Append(stng.IsSQOUARRESQOUAREDMarketSegment);

                }

                if (!Oldstng.IsIPOMarketSegment && stng.IsIPOMarketSegment || Oldstng.IsIPOMarketSegment && stng.IsIPOMarketSegment && Oldstng.IPOMarketSegmentValue != stng.IPOMarketSegmentValue)
                {
                    Json.Append(":").Append(20).Append("\"").Append(stng.IPOMarketSegmentValue);
                }

                if (!Oldstng.IsNSEMarketSegment && stng.IsNSEMarketSegment || Oldstng.IsNSEMarketSegment && stng.IsNSEMarketSegment && Oldstng.NSEMarketSegmentValue != stng.NSEMarketSegmentValue)
                {
                    Json.Append(":").Append(21).Append("\"").Append(stng.NSEMarketSegmentValue);
                }

                if (Oldstng.IsBSEMarketSegment == false)
                {
                    if (stng.IsBSEMarketSegment == true)
                    {
                        Json.Append(":").Append(22);
                    }
                }

                if (Oldstng.IsMCXMarketSegment == false)
                {
                    if (stng.IsMCXMarketSegment == true)
                    {
                        Json.Append(":").Append(23);
                    }
                }

                if (Oldstng.IsNCDEXMarketSegment == false)
                {
                    if (stng.IsNCDEXMarketSegment == true)
                    {
                        Json.Append(":").Append(24);
                    }
                }

                // No added or changed field means nothing to subscribe, so nothing is sent.
                if (Json.Length > 0)
                    requestBuilder.Append(Json);
                else
                    return;
                requestBuilder.Append(",").Append("ENDOFMESSAGE");

                // The request is sent under scripToken, with the same header and terminator as the
                // unsubscription builder.
                SendMessage(scripToken, requestBuilder.ToString());
            }
            catch (Exception exception)
            {
                // As in the unsubscription builder, any exception is logged and swallowed.
                GeneralExceptionLog.LogException(GeneralEvents.Reference, this, exception.ToString());
            }
        }
    }
}
