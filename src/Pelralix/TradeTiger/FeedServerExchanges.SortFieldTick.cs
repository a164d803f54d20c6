/*
 * Applies one column update to a Tick. The column key is compared in turn against strings looked
 * up through ADU, and the first match converts the text value to a float, int, long, DateTime or
 * plain string. That value is then passed, together with the tick, to a helper for that field. A
 * few columns take a comma-separated pair and derive the stored number from it, as a percent
 * change, a difference or a scaled product. Any conversion or split failure is caught and
 * reported, so a malformed value leaves the tick unchanged or partly updated rather than throwing
 * to the caller.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The keys are tested in order with string equality, which is ordinal and case-sensitive,
        /// and only the first match runs. An unmatched colNumber falls through every branch and
        /// changes nothing.
        /// </summary>
        public void UpdateMWFieldorSortFeedRequest(string colNumber, ref Tick CurrentTick, string newVal)
        {
            // Every Convert call and Split index below can throw on bad text. A FormatException,
            // an OverflowException or an index past the parts array all land in the catch below,
            // so callers never see an exception from this method.
            try
            {
                if (colNumber == global::A.ADU.A(2704))
                    global::A.ROAB.A(CurrentTick, global::A.ZXU.A(newVal));
                else if (colNumber == global::A.ADU.A(13689))
                    global::A.UYW.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(26444))
                    global::A.PYW.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(46406))
                    global::A.NYW.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(46409))
                {
                    // A comma means the value is a "first,second" pair and the stored number is
                    // the percent change between them. For example, "105,100" gives (105 - 100) /
                    // 100 * 100 = 5. A value without a comma is taken as already computed.
                    if (newVal.Contains(','))
                    {
                        // Convert.ToSingle parses with the current culture's number format, so the
                        // decimal separator depends on the machine's settings.
                        float ltp = Convert.ToSingle(newVal.Split(',')[0]);
                        float preClose = Convert.ToSingle(newVal.Split(',')[1]);
                        // Float division by zero would produce Infinity or NaN instead of
                        // throwing. Returning here leaves the field unchanged when the second
                        // number is 0.
                        if (preClose == 0)
                            return;
                        global::A.BYW.A(CurrentTick, ((ltp - preClose) / preClose) * 100);
                    }
                    else
                        global::A.BYW.A(CurrentTick, Convert.ToSingle(newVal));
                }
                else if (colNumber == global::A.ADU.A(26452))
                {
                    // The pair form stores a plain difference, so "105,100" stores 5. No zero
                    // check is needed because nothing is divided.
                    if (newVal.Contains(','))
                    {
                        float ltp = Convert.ToSingle(newVal.Split(',')[0]);
                        float preClose = Convert.ToSingle(newVal.Split(',')[1]);
                        global::A.QOAB.A(CurrentTick, ltp - preClose);
                    }
                    else
                        global::A.QOAB.A(CurrentTick, Convert.ToSingle(newVal));
                }
                else if (colNumber == global::A.ADU.A(46412))
                    global::A.POAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(49475))
                    global::A.GKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(46415))
                    global::A.OOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(46418))
                    global::A.LYW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46421))
                    global::A.NOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(46426))
                    global::A.MOAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46431))
                    global::A.LOAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46436))
                    global::A.KOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(46441))
                    global::A.FYW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(26447))
                    global::A.JYW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46446))
                    global::A.HYW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46451))
                    global::A.DYW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46456))
                    global::A.XXW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(46461))
                    global::A.ZXW.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(41616))
                {
                    // When the value contains the looked-up marker string, only the second
                    // space-separated token is kept. "P Q R" keeps "Q". If the value has no space,
                    // index 1 is out of range and the catch handles it, leaving MWFieldName as it
                    // was.
                    if (newVal.Contains(global::A.ADU.A(3116)))
                        CurrentTick.MWFieldName = newVal.Split(' ')[1].ToString();
                    else
                        CurrentTick.MWFieldName = newVal;
                }
                else if (colNumber == global::A.ADU.A(46466))
                {
                    // This applies the same second-token rule as the branch above, but the result
                    // goes to the RXW helper instead of MWFieldName.
                    if (newVal.Contains(global::A.ADU.A(3116)))
                        global::A.RXW.A(CurrentTick, newVal.Split(' ')[1].ToString());
                    else
                        global::A.RXW.A(CurrentTick, newVal);
                }
                else if (colNumber == global::A.ADU.A(46471))
                    global::A.UXW.A(CurrentTick, Convert.ToDateTime(newVal));
                else if (colNumber == global::A.ADU.A(69687))
                    global::A.HOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(69692))
                    global::A.GOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(13692))
                    global::A.FOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(13697))
                    global::A.EOAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(13702))
                    global::A.DOAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69697))
                    global::A.FLAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69702))
                    global::A.COAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(26472))
                    global::A.BOAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69707))
                    global::A.AOAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69712))
                    global::A.ZNAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69717))
                    global::A.YNAB.A(CurrentTick, Convert.ToInt32(newVal));
                else if (colNumber == global::A.ADU.A(69722))
                {
                    // The pair form multiplies the two numbers and divides by 100000. For example,
                    // "200,50000" gives 200 * 50000 / 100000 = 100. Convert.ToInt64 rounds a
                    // fractional result to the nearest whole number rather than truncating it.
                    if (newVal.Contains(','))
                    {
                        float field1 = Convert.ToSingle(newVal.Split(',')[0]);
                        float field2 = Convert.ToSingle(newVal.Split(',')[1]);
                        global::A.PXW.A(CurrentTick, Convert.ToInt64(field1 * field2 / 100000));
                    }
                    else
                        global::A.PXW.A(CurrentTick, Convert.ToInt64(newVal));
                }
                else if (colNumber == global::A.ADU.A(69727))
                    global::A.MKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69732))
                    global::A.XNAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69737))
                    global::A.WNAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69742))
                    global::A.NMAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69747))
                    global::A.UNAB.A(CurrentTick, Convert.ToInt64(newVal));
                else if (colNumber == global::A.ADU.A(3178))
                    global::A.EKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69752))
                    global::A.RKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69757))
                    global::A.IKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69762))
                    global::A.TNAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69767))
                    global::A.KKAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69772))
                    global::A.PKAB.A(CurrentTick, newVal);
                else if (colNumber == global::A.ADU.A(69777)
                    || colNumber == global::A.ADU.A(69782)
                    || colNumber == global::A.ADU.A(69787)
                    || colNumber == global::A.ADU.A(69792)
                    || colNumber == global::A.ADU.A(69797)
                    || colNumber == global::A.ADU.A(69802)
                    || colNumber == global::A.ADU.A(69807))
                {
                    // Seven column keys share this branch, and each passes the same four parsed
                    // numbers to SNAB. SNAB is not told which of the seven keys matched.
                    if (newVal.Contains(','))
                    {
                        // At least four comma-separated parts are required, and any parts after
                        // the fourth are ignored. With fewer parts, the index throws into the
                        // catch; with no comma at all, nothing is set.
                        float field1 = Convert.ToSingle(newVal.Split(',')[0]);
                        float field2 = Convert.ToSingle(newVal.Split(',')[1]);
                        float field3 = Convert.ToSingle(newVal.Split(',')[2]);
                        float field4 = Convert.ToSingle(newVal.Split(',')[3]);
                        global::A.SNAB.A(CurrentTick, field1, field2, field3, field4);
                    }
                }
                else if (colNumber == global::A.ADU.A(69812))
                    global::A.RNAB.A(CurrentTick, Convert.ToSingle(newVal));
                else if (colNumber == global::A.ADU.A(69817))
                    global::A.QNAB.A(CurrentTick, Convert.ToSingle(newVal));
            }
            catch (Exception ex)
            {
                // The caught exception is passed through SDU and then to F on the object returned
                // by WBU, after which the method returns normally.
                global::A.WBU.A().F(global::A.SDU.A(ex));
            }
        }
    }
}
