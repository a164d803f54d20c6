/*
 * Builds the column definitions for several order, trade, turnover and limit reports, each as an
 * array of ReportColumnStructure stored in a NewReportColumns field. Every builder first allocates
 * its array and puts a fresh instance in each slot. It then assigns the header text, field name
 * and binding path, each fetched by numeric key from Global.LanguangeExtension.GetStringValue, and
 * on some columns DataType, DateFormatString or Priority. Five builders use fixed layouts, while
 * the two "New" builders size their array from a caller's list and pick the binding and field keys
 * by comparing each entry with a few looked-up strings. Each call replaces the array held in its
 * field, so the last call wins, and the two FNO order builders share one field; the first three
 * builders let exceptions reach the caller, while the others log them through
 * ExceptionUtility.LogError and return.
 */
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using System;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        //Series 10000
        public void CreateNetTurnOverDetailsColumnsAdmin()
        {
            // Builds the 17 net turnover detail columns. Slots 1 to 15 always get fixed settings,
            // but slots 0 and 16 are filled only when GlobalSettings.Instance.CustID or S2kID is
            // true, so with both false they keep whatever a newly constructed
            // ReportColumnStructure holds. The field is assigned before any slot is filled and
            // there is no try block, so a lookup that throws leaves the field pointing at a partly
            // filled array and the exception reaches the caller.
            this.NetTurnoverDetailsReportColumns = new ReportColumnStructure[17];

            // Every slot gets its own instance before any property is set; the indexed assignments
            // below assume no slot is null.
            for (int i = 0; i < this.NetTurnoverDetailsReportColumns.Length; i++)
            {
                this.NetTurnoverDetailsReportColumns[i] = new ReportColumnStructure();   
            }

            //The first column has the Custome Id and the Client Name
            if (GlobalSettings.Instance.CustID == true)
            {
                // CustID puts the Cust/ID header first and the S2K ID header in the last slot;
                // both slots use the same field and binding keys, so only the header text differs
                // between them.
                this.NetTurnoverDetailsReportColumns[0].ColumnName =  Global.LanguangeExtension.GetStringValue(1671); //"Cust/ID";
                this.NetTurnoverDetailsReportColumns[0].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.NetTurnoverDetailsReportColumns[0].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

                this.NetTurnoverDetailsReportColumns[16].ColumnName = Global.LanguangeExtension.GetStringValue(10498);// "S2K ID";
                this.NetTurnoverDetailsReportColumns[16].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.NetTurnoverDetailsReportColumns[16].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            }
            // This is a separate check after CustID, not an else branch, so when both flags are
            // true it runs second and its headers overwrite the ones above: S2K ID ends up in slot
            // 0 and Cust/ID in slot 16.
            if (GlobalSettings.Instance.S2kID == true)
            {
                this.NetTurnoverDetailsReportColumns[0].ColumnName = Global.LanguangeExtension.GetStringValue(10498);// "S2K ID";
                this.NetTurnoverDetailsReportColumns[0].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.NetTurnoverDetailsReportColumns[0].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

                this.NetTurnoverDetailsReportColumns[16].ColumnName =Global.LanguangeExtension.GetStringValue(1671); //"Cust/ID";
                this.NetTurnoverDetailsReportColumns[16].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID"; 
                this.NetTurnoverDetailsReportColumns[16].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            }
            
            // Slots 1 to 4 are text columns that all use field key 3842 with binding key 10140 and
            // leave DataType at its default.
            this.NetTurnoverDetailsReportColumns[1].ColumnName = Global.LanguangeExtension.GetStringValue(2004); //"Client";
            this.NetTurnoverDetailsReportColumns[1].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.NetTurnoverDetailsReportColumns[1].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
               
            this.NetTurnoverDetailsReportColumns[2].ColumnName =  Global.LanguangeExtension.GetStringValue(20);//"Segment";
            this.NetTurnoverDetailsReportColumns[2].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.NetTurnoverDetailsReportColumns[2].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

            this.NetTurnoverDetailsReportColumns[3].ColumnName =  Global.LanguangeExtension.GetStringValue(12969);//"Broker";
            this.NetTurnoverDetailsReportColumns[3].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.NetTurnoverDetailsReportColumns[3].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

            this.NetTurnoverDetailsReportColumns[4].ColumnName =  Global.LanguangeExtension.GetStringValue(15377);//"Branch";
            this.NetTurnoverDetailsReportColumns[4].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.NetTurnoverDetailsReportColumns[4].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

            // From slot 5 on come the quantity, rate and turnover columns, which mostly use
            // binding key 10122; DataType is set true on most of them, while slots 6 and 9 leave
            // it at its default.
            this.NetTurnoverDetailsReportColumns[5].ColumnName = Global.LanguangeExtension.GetStringValue(9278); //"Buy/Quantity";
            this.NetTurnoverDetailsReportColumns[5].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.NetTurnoverDetailsReportColumns[5].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[5].DataType = true;

            this.NetTurnoverDetailsReportColumns[6].ColumnName =  Global.LanguangeExtension.GetStringValue(9522); //"Buy/Quantity/DL";
            this.NetTurnoverDetailsReportColumns[6].FieldName =  Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[6].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);

            this.NetTurnoverDetailsReportColumns[7].ColumnName =  Global.LanguangeExtension.GetStringValue(9543); //"Sell/Quantity";
            this.NetTurnoverDetailsReportColumns[7].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[7].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[7].DataType = true;

            this.NetTurnoverDetailsReportColumns[8].ColumnName = Global.LanguangeExtension.GetStringValue(9323); //"Avg/Buy/Quantity";
            this.NetTurnoverDetailsReportColumns[8].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.NetTurnoverDetailsReportColumns[8].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[8].DataType = true;

            this.NetTurnoverDetailsReportColumns[9].ColumnName = Global.LanguangeExtension.GetStringValue(9566); //"Avg/Buy/Quantity/DL";
            this.NetTurnoverDetailsReportColumns[9].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[9].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

            this.NetTurnoverDetailsReportColumns[10].ColumnName =  Global.LanguangeExtension.GetStringValue(9589); // "Avg/Sell/Rate"
            this.NetTurnoverDetailsReportColumns[10].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[10].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);
            this.NetTurnoverDetailsReportColumns[10].DataType = true;

            this.NetTurnoverDetailsReportColumns[11].ColumnName = Global.LanguangeExtension.GetStringValue(9614); //"Avg/Buy/Rate";
            this.NetTurnoverDetailsReportColumns[11].FieldName =Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.NetTurnoverDetailsReportColumns[11].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[11].DataType = true;

            this.NetTurnoverDetailsReportColumns[12].ColumnName =Global.LanguangeExtension.GetStringValue(9637); //"Buy/Turnover (A)";
            this.NetTurnoverDetailsReportColumns[12].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[12].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[12].DataType = true;

            this.NetTurnoverDetailsReportColumns[13].ColumnName =Global.LanguangeExtension.GetStringValue(9654); //"Sell/Turnover (B)";
            this.NetTurnoverDetailsReportColumns[13].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[13].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[13].DataType = true;

            this.NetTurnoverDetailsReportColumns[14].ColumnName = Global.LanguangeExtension.GetStringValue(9669); //"Net/Turnover (C)";
            this.NetTurnoverDetailsReportColumns[14].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.NetTurnoverDetailsReportColumns[14].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
            this.NetTurnoverDetailsReportColumns[14].DataType = true;

            // The trade count column returns to the text field and binding keys and sets DataType
            // to false explicitly instead of leaving it at its default.
            this.NetTurnoverDetailsReportColumns[15].ColumnName =  Global.LanguangeExtension.GetStringValue(15337);//"No. of trades";
            this.NetTurnoverDetailsReportColumns[15].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.NetTurnoverDetailsReportColumns[15].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);
            this.NetTurnoverDetailsReportColumns[15].DataType = false;

        }//EoM NetTurnOverDetailsAdmin

        //Series 10100
        public void CreateIntradayLimitColumnsAdmin()
        {
            // Builds the seven intraday limit columns: three text columns for client, segment and
            // branch, then four limit columns that use binding key 10122 and set DataType true.
            // There is no try block, so an exception from a lookup reaches the caller with the
            // field already holding the new, partly filled array.
            this.IntradayLimitReportColumns = new ReportColumnStructure[7];

            // Same fill step as the other builders, so the indexed writes below never meet a null
            // slot.
            for (int i = 0; i < this.IntradayLimitReportColumns.Length; i++)
            {
                this.IntradayLimitReportColumns[i] = new ReportColumnStructure();
            }

            this.IntradayLimitReportColumns[0].ColumnName = Global.LanguangeExtension.GetStringValue(2004); //"Client";
            this.IntradayLimitReportColumns[0].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.IntradayLimitReportColumns[0].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

            this.IntradayLimitReportColumns[1].ColumnName =  Global.LanguangeExtension.GetStringValue(20);//"Segment";
            this.IntradayLimitReportColumns[1].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.IntradayLimitReportColumns[1].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

            this.IntradayLimitReportColumns[2].ColumnName =  Global.LanguangeExtension.GetStringValue(15377);//"Branch";
            this.IntradayLimitReportColumns[2].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.IntradayLimitReportColumns[2].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

            // In the limit columns the field key changes partway: the first two use 3866 and the
            // last two use 3855, all with binding key 10122.
            this.IntradayLimitReportColumns[3].ColumnName = Global.LanguangeExtension.GetStringValue(1368); //"BOD_Limit";
            this.IntradayLimitReportColumns[3].FieldName =Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.IntradayLimitReportColumns[3].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.IntradayLimitReportColumns[3].DataType = true;

            //Column name is being changed as per TradeTiger tab 5 C-150
            this.IntradayLimitReportColumns[4].ColumnName = Global.LanguangeExtension.GetStringValue(16437); //"Used_Payin_Limit_VT";
            this.IntradayLimitReportColumns[4].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.IntradayLimitReportColumns[4].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
            this.IntradayLimitReportColumns[4].DataType = true;

            //Column name is being changed as per TradeTiger tab 5 C-150
            this.IntradayLimitReportColumns[5].ColumnName = Global.LanguangeExtension.GetStringValue(16454); //"Balance_Payin_Limit_VT";
            this.IntradayLimitReportColumns[5].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.IntradayLimitReportColumns[5].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.IntradayLimitReportColumns[5].DataType = true;

            //Column name is being changed as per TradeTiger tab 5 C-150
            this.IntradayLimitReportColumns[6].ColumnName =Global.LanguangeExtension.GetStringValue(16467); //"Over_Limit_Value_VT";
            this.IntradayLimitReportColumns[6].FieldName =  Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.IntradayLimitReportColumns[6].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.IntradayLimitReportColumns[6].DataType = true;

        }//EoM CreateIntradayLimitColumnsAdmin

        //Series: 10200 - Cash Order Details
        public void CreateCashOrderDetailsColumns()
        {
            // Builds the eleven cash order detail columns. Unlike the other fixed layouts, every
            // column also gets a DateFormatString from its own lookup key and an explicit
            // Priority. The priorities run 0 to 10 with no repeats, but they follow array order
            // only from slot 3 on. Slot 0 gets 2, slot 1 gets 1 and slot 2 gets 0.
            this.CashOrderDetailsReportColumns = new ReportColumnStructure[11];

            for (int i = 0; i < this.CashOrderDetailsReportColumns.Length; i++)
            {
                this.CashOrderDetailsReportColumns[i] = new ReportColumnStructure();
            }

            this.CashOrderDetailsReportColumns[0].ColumnName =Global.LanguangeExtension.GetStringValue(16490); //"Order_No";
            this.CashOrderDetailsReportColumns[0].DateFormatString =Global.LanguangeExtension.GetStringValue(13419);
            this.CashOrderDetailsReportColumns[0].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[0].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            // Sorting the first three slots by ascending Priority gives Cust/ID (0), Order_Time
            // (1), Order_No (2), the reverse of their array positions.
            this.CashOrderDetailsReportColumns[0].Priority = 2;

            this.CashOrderDetailsReportColumns[1].ColumnName =Global.LanguangeExtension.GetStringValue(16505); //"Order_Time";
            this.CashOrderDetailsReportColumns[1].DateFormatString = Global.LanguangeExtension.GetStringValue(16530);
            this.CashOrderDetailsReportColumns[1].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[1].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[1].Priority = 1;

            this.CashOrderDetailsReportColumns[2].ColumnName =Global.LanguangeExtension.GetStringValue(16557); //"Cust/ID";
            // This DateFormatString comes from key 20, the same key used for the Segment header in
            // the two builders above.
            this.CashOrderDetailsReportColumns[2].DateFormatString = Global.LanguangeExtension.GetStringValue(20);
            this.CashOrderDetailsReportColumns[2].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[2].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[2].Priority = 0;

            this.CashOrderDetailsReportColumns[3].ColumnName =Global.LanguangeExtension.GetStringValue(16574); //"Symbol";
            this.CashOrderDetailsReportColumns[3].DateFormatString =Global.LanguangeExtension.GetStringValue(13348);
            this.CashOrderDetailsReportColumns[3].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[3].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[3].Priority = 3;

            // Slots 4 to 6 switch to binding key 10122, with field key 3866 for the order quantity
            // and 3855 for the filled quantity and the status; all the other slots stay on the
            // text keys.
            this.CashOrderDetailsReportColumns[4].ColumnName = Global.LanguangeExtension.GetStringValue(16597); //"Order_Qty";
            this.CashOrderDetailsReportColumns[4].DateFormatString = Global.LanguangeExtension.GetStringValue(13306);
            this.CashOrderDetailsReportColumns[4].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
            this.CashOrderDetailsReportColumns[4].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.CashOrderDetailsReportColumns[4].Priority = 4;

            this.CashOrderDetailsReportColumns[5].ColumnName =Global.LanguangeExtension.GetStringValue(16614); //"Filled_Qty";
            this.CashOrderDetailsReportColumns[5].DateFormatString =Global.LanguangeExtension.GetStringValue(13325);
            this.CashOrderDetailsReportColumns[5].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.CashOrderDetailsReportColumns[5].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.CashOrderDetailsReportColumns[5].Priority = 5;

            this.CashOrderDetailsReportColumns[6].ColumnName =Global.LanguangeExtension.GetStringValue(16635); //"Order_Status";
            this.CashOrderDetailsReportColumns[6].DateFormatString =Global.LanguangeExtension.GetStringValue(13448);
            this.CashOrderDetailsReportColumns[6].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
            this.CashOrderDetailsReportColumns[6].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);
            this.CashOrderDetailsReportColumns[6].Priority = 6;
            
            // Slots 7 to 10 return to field key 3842 and binding key 10140, and their priorities
            // equal their indexes.
            this.CashOrderDetailsReportColumns[7].ColumnName =Global.LanguangeExtension.GetStringValue(16660); //"Order_Type";
            this.CashOrderDetailsReportColumns[7].DateFormatString = Global.LanguangeExtension.GetStringValue(16685);
            this.CashOrderDetailsReportColumns[7].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[7].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[7].Priority = 7;

            this.CashOrderDetailsReportColumns[8].ColumnName = Global.LanguangeExtension.GetStringValue(16712); //"Location";
            this.CashOrderDetailsReportColumns[8].DateFormatString = Global.LanguangeExtension.GetStringValue(16735);
            this.CashOrderDetailsReportColumns[8].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[8].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[8].Priority = 8;

            this.CashOrderDetailsReportColumns[9].ColumnName = Global.LanguangeExtension.GetStringValue(16760); //"Server";
            this.CashOrderDetailsReportColumns[9].DateFormatString =Global.LanguangeExtension.GetStringValue(16777);
            this.CashOrderDetailsReportColumns[9].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[9].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[9].Priority = 9;

            this.CashOrderDetailsReportColumns[10].ColumnName =Global.LanguangeExtension.GetStringValue(16796); //"Error_Message";
            this.CashOrderDetailsReportColumns[10].DateFormatString =Global.LanguangeExtension.GetStringValue(13564);
            this.CashOrderDetailsReportColumns[10].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
            this.CashOrderDetailsReportColumns[10].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
            this.CashOrderDetailsReportColumns[10].Priority = 10;

        }//EoM CreateCashOrderDetailsColumns

        //Series: 10300 - Cash Trade Details
        public void CreateCashTradeDetailsColumns()
        {
            // Builds the thirteen cash trade detail columns inside a try block. If a lookup
            // throws, the exception is logged and the method returns, leaving
            // CashTradeDetailsReportColumns as the new array in which the slots not yet reached
            // keep their default values. None of the thirteen columns sets DataType,
            // DateFormatString or Priority.
            try
            {
                this.CashTradeDetailsReportColumns = new ReportColumnStructure[13];

                for (int i = 0; i < this.CashTradeDetailsReportColumns.Length; i++)
                {
                    this.CashTradeDetailsReportColumns[i] = new ReportColumnStructure();
                }

                this.CashTradeDetailsReportColumns[0].ColumnName =Global.LanguangeExtension.GetStringValue(16811); //"Trd_Time";
                this.CashTradeDetailsReportColumns[0].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[0].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

                // This header comes from key 16796, the same key used for the Error_Message header
                // in the cash order layout.
                this.CashTradeDetailsReportColumns[1].ColumnName =Global.LanguangeExtension.GetStringValue(16796);
                this.CashTradeDetailsReportColumns[1].FieldName =  Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[1].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                // This header is fetched with key 1; like every column here, it depends only on
                // what GetStringValue returns for that key.
                this.CashTradeDetailsReportColumns[2].ColumnName =Global.LanguangeExtension.GetStringValue(1);
                this.CashTradeDetailsReportColumns[2].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[2].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[3].ColumnName = Global.LanguangeExtension.GetStringValue(16557); //"Cust/ID";
                this.CashTradeDetailsReportColumns[3].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[3].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[4].ColumnName = Global.LanguangeExtension.GetStringValue(16826); //"Script";
                this.CashTradeDetailsReportColumns[4].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[4].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[5].ColumnName = Global.LanguangeExtension.GetStringValue(16841); //"Settlement";
                this.CashTradeDetailsReportColumns[5].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[5].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                // Only slots 6 to 8 use binding key 10122, with field key 3866 for the first and
                // 3855 for the other two; every other slot is on the text keys.
                this.CashTradeDetailsReportColumns[6].ColumnName =Global.LanguangeExtension.GetStringValue(16860); //"Trd_Qty";
                this.CashTradeDetailsReportColumns[6].FieldName =Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
                this.CashTradeDetailsReportColumns[6].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);

                this.CashTradeDetailsReportColumns[7].ColumnName =Global.LanguangeExtension.GetStringValue(16885); //"Trd_Qty_T";
                this.CashTradeDetailsReportColumns[7].FieldName =Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
                this.CashTradeDetailsReportColumns[7].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

                this.CashTradeDetailsReportColumns[8].ColumnName =Global.LanguangeExtension.GetStringValue(16914); //"Trd_Amt";
                this.CashTradeDetailsReportColumns[8].FieldName =Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
                this.CashTradeDetailsReportColumns[8].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

                this.CashTradeDetailsReportColumns[9].ColumnName = Global.LanguangeExtension.GetStringValue(16943); //"Brokerage";
                this.CashTradeDetailsReportColumns[9].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[9].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[10].ColumnName =Global.LanguangeExtension.GetStringValue(16972); //"TransCharge";
                this.CashTradeDetailsReportColumns[10].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[10].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[11].ColumnName =Global.LanguangeExtension.GetStringValue(16712); //"Location";
                this.CashTradeDetailsReportColumns[11].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[11].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.CashTradeDetailsReportColumns[12].ColumnName =Global.LanguangeExtension.GetStringValue(16760); //"Server";
                this.CashTradeDetailsReportColumns[12].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.CashTradeDetailsReportColumns[12].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);
                
            }
            catch (Exception Ex)
            {
                // The log text is the looked-up prefix followed by the exception message. Nothing
                // is rethrown, and the method returns void, so the caller gets no signal that the
                // layout stopped partway.
                ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17003) + Ex.Message);
            }//EoT
        }//EoM CreateCashTradeDetailsColumns

        //Series: 10400 - FNO Order Details
        public void CreateFNOOrderDetailsColumns()
        {
            // Builds a fixed eight-column layout for FNO order details. It writes the same
            // FNOOrderDetailsReportColumns field as CreateFNOOrderDetailsColumnsNew, so whichever
            // of the two runs last decides the columns. Only slots 2 to 4 use binding key 10122,
            // and no column sets DataType.
            try
            {
                this.FNOOrderDetailsReportColumns = new ReportColumnStructure[8];

                for (int i = 0; i < this.FNOOrderDetailsReportColumns.Length; i++)
                {
                    this.FNOOrderDetailsReportColumns[i] = new ReportColumnStructure();
                }

                this.FNOOrderDetailsReportColumns[0].ColumnName =Global.LanguangeExtension.GetStringValue(16490); //"Order_No";
                this.FNOOrderDetailsReportColumns[0].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.FNOOrderDetailsReportColumns[0].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.FNOOrderDetailsReportColumns[1].ColumnName =Global.LanguangeExtension.GetStringValue(17104); //"Order_Qty_&_Time";
                this.FNOOrderDetailsReportColumns[1].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.FNOOrderDetailsReportColumns[1].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);

                this.FNOOrderDetailsReportColumns[2].ColumnName =Global.LanguangeExtension.GetStringValue(16597); //"Order_Qty";
                this.FNOOrderDetailsReportColumns[2].FieldName =Global.LanguangeExtension.GetStringValue(3866); //"D_Level";
                this.FNOOrderDetailsReportColumns[2].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

                this.FNOOrderDetailsReportColumns[3].ColumnName =Global.LanguangeExtension.GetStringValue(16614); //"Filled_Qty";
                this.FNOOrderDetailsReportColumns[3].FieldName = Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
                this.FNOOrderDetailsReportColumns[3].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

                this.FNOOrderDetailsReportColumns[4].ColumnName = Global.LanguangeExtension.GetStringValue(16635); //"Order_Status";
                this.FNOOrderDetailsReportColumns[4].FieldName =  Global.LanguangeExtension.GetStringValue(3855); //"T_Level";
                this.FNOOrderDetailsReportColumns[4].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10122);

                this.FNOOrderDetailsReportColumns[5].ColumnName =Global.LanguangeExtension.GetStringValue(17121); //"Product_Type";
                this.FNOOrderDetailsReportColumns[5].FieldName = Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.FNOOrderDetailsReportColumns[5].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.FNOOrderDetailsReportColumns[6].ColumnName =Global.LanguangeExtension.GetStringValue(17138); //"Exchange_Cd";
                this.FNOOrderDetailsReportColumns[6].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.FNOOrderDetailsReportColumns[6].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

                this.FNOOrderDetailsReportColumns[7].ColumnName = Global.LanguangeExtension.GetStringValue(17163); //"Cover_Order";
                this.FNOOrderDetailsReportColumns[7].FieldName =Global.LanguangeExtension.GetStringValue(3842); //"Cust_ID";
                this.FNOOrderDetailsReportColumns[7].ColumnBindingPath =Global.LanguangeExtension.GetStringValue(10140);

            }
            catch (Exception Ex)
            {
                // Uses prefix key 17178, the same prefix every FNO builder logs with, so the log
                // entry alone does not show which builder failed.
                ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17178) + Ex.Message);
            }//EoT
        }//EoM 

        //Series: 10400 - FNO Order Details
        public void CreateFNOOrderDetailsColumnsNew(List<string> DeravihOrderDetailsNew)
        {
            // Builds one FNO order detail column per list entry, in list order, using each entry
            // as both the header and the DateFormatString. The keys come from comparing the entry
            // with looked-up strings. Three of them select binding key 10122, field key 3855 and
            // DataType true, a fourth selects 10122 with 3866, and any other entry falls back to
            // 10140 with 3842. For example, in a list of three entries where only the second
            // equals the text for key 10133, slots 0 and 2 become text columns and slot 1 gets
            // field key 3866.
            try
            {
                // A null list makes Count() throw before the field is assigned, so the outer catch
                // logs it and the previous array stays in place. An empty list gives a zero-length
                // array and the loop does nothing. Duplicate entries are not merged, so each one
                // gets its own slot.
                this.FNOOrderDetailsReportColumns = new ReportColumnStructure[DeravihOrderDetailsNew.Count()];

                for (int i = 0; i < this.FNOOrderDetailsReportColumns.Length; i++)
                {
                    this.FNOOrderDetailsReportColumns[i] = new ReportColumnStructure();
                }

                // index advances only for entries that finish without an exception, because the
                // increment is the last statement of the inner try.
                int index = 0;
                foreach (string DOrderData in DeravihOrderDetailsNew)
                {
                    // The inner try lets the loop go on past a bad entry. A null entry, for
                    // instance, sets ColumnName and DateFormatString to null, then throws on
                    // Equals. index is not advanced, so the next entry is written into that same
                    // slot, and after k such failures the last k slots keep their constructor
                    // defaults.
                    try
                    {
                        this.FNOOrderDetailsReportColumns[index].ColumnName = DOrderData;
                        this.FNOOrderDetailsReportColumns[index].DateFormatString = DOrderData;
                        // string Equals is an ordinal, case-sensitive comparison, so an entry
                        // matches only if it equals the looked-up text exactly, including case and
                        // any spaces.
                        if (DOrderData.Equals(Global.LanguangeExtension.GetStringValue(10091)) ||
                            DOrderData.Equals(Global.LanguangeExtension.GetStringValue(10102)) ||
                            DOrderData.Equals(Global.LanguangeExtension.GetStringValue(10111)))
                        {
                            this.FNOOrderDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
                            this.FNOOrderDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3855);
                            this.FNOOrderDetailsReportColumns[index].DataType = true; // Bug 22859 - FNO Order Details Report: Format is not mentioned for the Price fields. 
                        }
                        else if (DOrderData.Equals(Global.LanguangeExtension.GetStringValue(10133))) // Mantis-12758 - Report settings
                        {
                            // An entry equal to the text for key 10133 gets the same binding key
                            // as the three above but field key 3866, and DataType is left unset.
                            this.FNOOrderDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
                            this.FNOOrderDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"3866"
                        }
                        else
                        {
                            // Any entry matching none of the four looked-up strings becomes a text
                            // column with field key 3842 and binding key 10140.
                            this.FNOOrderDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
                            this.FNOOrderDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3842);
                        }

                        index++;
                    }
                    catch (Exception)
                    {
                        // This log appends the failing entry's text after the prefix but not the
                        // exception message, unlike the trade builder below.
                        ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17178) + DOrderData);
                    }
                }//EoF foreach
            }
            catch (Exception Ex)
            {
                // Reached only for failures outside the per-entry loop, such as a null list,
                // because entry failures are caught inside.
                ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17178) + Ex.Message);
            }//EoT
        }//EoM 

        //Series: 10500 - FNO Trade Details
        public void CreateFNOTradeDetailsColumnsNew(List<string> DeravihTradeDetailsNew)
        {
            // Follows CreateFNOOrderDetailsColumnsNew step for step but writes
            // FNOTradeDetailsReportColumns. It uses the same four matching keys, the same fallback
            // and the same rule that a failed entry's slot is reused by the next entry, leaving
            // trailing slots at their defaults.
            try
            {
                // As in the order builder, a null list is logged by the outer catch without
                // replacing the field, and an empty list gives a zero-length array.
                this.FNOTradeDetailsReportColumns = new ReportColumnStructure[DeravihTradeDetailsNew.Count()];

                for (int i = 0; i < this.FNOTradeDetailsReportColumns.Length; i++)
                {
                    this.FNOTradeDetailsReportColumns[i] = new ReportColumnStructure();
                }

                int index = 0;
                foreach (string DTradeData in DeravihTradeDetailsNew)
                {
                    try
                    {
                        this.FNOTradeDetailsReportColumns[index].ColumnName = DTradeData;
                        // The header text is also stored as the DateFormatString, so both
                        // properties hold the entry itself.
                        this.FNOTradeDetailsReportColumns[index].DateFormatString = DTradeData;
                        // Compared against the same three keys as the order builder, so an entry
                        // name shared by both reports is classified the same way in each.
                        if (DTradeData.Equals(Global.LanguangeExtension.GetStringValue(10091)) ||
                            DTradeData.Equals(Global.LanguangeExtension.GetStringValue(10102)) ||
                            DTradeData.Equals(Global.LanguangeExtension.GetStringValue(10111)))
                        {
                            this.FNOTradeDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
                            this.FNOTradeDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3855);
                            this.FNOTradeDetailsReportColumns[index].DataType = true; // Bug 22859 - FNO Order Details Report: Format is not mentioned for the Price fields. 
                        }
                        else if (DTradeData.Equals(Global.LanguangeExtension.GetStringValue(10133))) // Mantis-12758 - Report settings
                        {
                            this.FNOTradeDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10122);
                            this.FNOTradeDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3866); //"3866"
                        }
                        else
                        {
                            this.FNOTradeDetailsReportColumns[index].ColumnBindingPath = Global.LanguangeExtension.GetStringValue(10140);
                            this.FNOTradeDetailsReportColumns[index].FieldName = Global.LanguangeExtension.GetStringValue(3842);
                        }

                        index++;
                    }
                    catch (Exception Ex)
                    {
                        // This log appends both the failing entry and the exception message; a
                        // null entry adds nothing to the text, because string concatenation treats
                        // null as empty.
                        ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17178) + DTradeData + Ex.Message);
                    }
                }//EoF foreach
            }
            catch (Exception Ex)
            {
                // Same prefix key 17178 as the other FNO log calls; only the exception message
                // tells the failures apart.
                ExceptionUtility.LogError(this, Global.LanguangeExtension.GetStringValue(17178) + Ex.Message);
            }//EoT
        }//EoM 

    }//EoC
}//EoN
