/*
 * Holds the fields of a call-update message as strings in a dictionary keyed by the names of
 * `Param` values. The parameterless constructor creates all 24 keys with empty values. The array
 * constructor fills the same 24 keys from positions 1 to 24 of a split message. Each field
 * property reads or writes one dictionary entry. `ToString` turns the dictionary back into a
 * message: a type prefix, then key/value pairs, then a terminator. `Header` and `IsParsed` are
 * kept outside the dictionary, so they never appear in that text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class ResUpdateCallCommand
    {

        #region ParameterList
        /// <summary>
        /// Field storage; every field property and ToString go through this dictionary, so a key
        /// set here is a key written out.
        /// </summary>
        private Dictionary<string, string> parameter;
        private bool isParsed;
        private MessengerHeader header;

        public ResUpdateCallCommand()
        {
            parameter = new Dictionary<string, string>();
            parameter[Param.Sender.ToString()] = string.Empty;
            parameter[Param.Exchange.ToString()] = string.Empty;
            parameter[Param.InstType.ToString()] = string.Empty;
            parameter[Param.ScripCode.ToString()] = string.Empty;
            parameter[Param.ScripName.ToString()] = string.Empty;
            parameter[Param.OrdType.ToString()] = string.Empty;
            parameter[Param.BuyRange.ToString()] = string.Empty;
            parameter[Param.BuyPrice.ToString()] = string.Empty;
            parameter[Param.SellRange.ToString()] = string.Empty;
            parameter[Param.SellPrice.ToString()] = string.Empty;
            parameter[Param.CMP.ToString()] = string.Empty;
            parameter[Param.Target1.ToString()] = string.Empty;
            parameter[Param.Target2.ToString()] = string.Empty;
            parameter[Param.StopLoss.ToString()] = string.Empty;
            parameter[Param.RecomBy.ToString()] = string.Empty;
            parameter[Param.RecChannel.ToString()] = string.Empty;
            parameter[Param.RecType.ToString()] = string.Empty;
            parameter[Param.CallValidity.ToString()] = string.Empty;
            parameter[Param.TimeFrame.ToString()] = string.Empty;
            parameter[Param.Msg.ToString()] = string.Empty;
            parameter[Param.CreatedDate.ToString()] = string.Empty;
            parameter[Param.UpdatedDate.ToString()] = string.Empty;
            parameter[Param.Status.ToString()] = string.Empty;
            parameter[Param.CloseCallType.ToString()] = string.Empty;
        }

        /// <summary>
        /// Maps the array by position, skipping index 0. For example, a 25-entry array puts
        /// param[1] into Sender and param[24] into CloseCallType, each trimmed. With 24 or fewer
        /// entries, no field is filled.
        /// </summary>
        public ResUpdateCallCommand(string[] param)
        {
            SystemLog.LogInvocation(this, false);
            try
            {
                // Index 24 is the highest one read, so at least 25 entries are needed before any
                // indexing is attempted.
                if (param.Length > 24)
                {
                    // This constructor does not run the parameterless one, so the dictionary is
                    // created here before the first write.
                    if (parameter == null)
                        parameter = new Dictionary<string, string>();

                    parameter[Param.Sender.ToString()] = param[1].Trim();
                    parameter[Param.Exchange.ToString()] = param[2].Trim();
                    parameter[Param.InstType.ToString()] = param[3].Trim();
                    parameter[Param.ScripCode.ToString()] = param[4].Trim();
                    parameter[Param.ScripName.ToString()] = param[5].Trim();
                    parameter[Param.OrdType.ToString()] = param[6].Trim();
                    parameter[Param.BuyRange.ToString()] = param[7].Trim();
                    parameter[Param.BuyPrice.ToString()] = param[8].Trim();
                    parameter[Param.SellRange.ToString()] = param[9].Trim();
                    parameter[Param.SellPrice.ToString()] = param[10].Trim();
                    parameter[Param.CMP.ToString()] = param[11].Trim();
                    parameter[Param.Target1.ToString()] = param[12].Trim();
                    parameter[Param.Target2.ToString()] = param[13].Trim();
                    parameter[Param.StopLoss.ToString()] = param[14].Trim();
                    parameter[Param.RecomBy.ToString()] = param[15].Trim();
                    parameter[Param.RecChannel.ToString()] = param[16].Trim();
                    parameter[Param.RecType.ToString()] = param[17].Trim();
                    parameter[Param.CallValidity.ToString()] = param[18].Trim();
                    parameter[Param.TimeFrame.ToString()] = param[19].Trim();
                    parameter[Param.Msg.ToString()] = param[20].Trim();
                    parameter[Param.CreatedDate.ToString()] = param[21].Trim();
                    parameter[Param.UpdatedDate.ToString()] = param[22].Trim();
                    parameter[Param.Status.ToString()] = param[23].Trim();
                    parameter[Param.CloseCallType.ToString()] = param[24].Trim();
                    // Called with true only after all 24 fields have been stored; a failure
                    // part-way through goes to the catch block, which calls it with false.
                    SystemLog.LogInvocation(this, true);
                }
            }
            catch (Exception Ex)
            {
                // Any exception during mapping, such as a null array, is swallowed here; the
                // object is still constructed with whatever fields were stored before the failure.
                SystemLog.LogInvocation(this, false);
            }
        }

        /// <summary>
        /// Stored apart from the field dictionary, so it has no effect on ToString output.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }

            set { isParsed = value; }
        }

        /// <summary>
        /// Kept outside the dictionary, so it is not part of the text that ToString builds.
        /// </summary>
        public MessengerHeader Header
        {
            get { return header; }

            set { header = value; }
        }

        /// <summary>
        /// Each field property reads and writes the entry named after its Param value. After the
        /// parameterless constructor, or an array of 25 or more entries, all 24 keys exist, so
        /// reads find a value.
        /// </summary>
        public string Sender
        {
            get { return parameter[Param.Sender.ToString()]; }

            set { parameter[Param.Sender.ToString()] = value; }
        }

        /// <summary>
        /// Exchange:Exchange Code
        /// </summary>
        public string Exchange
        {
            get { return parameter[Param.Exchange.ToString()]; }

            set { parameter[Param.Exchange.ToString()] = value; }
        }

        public string InstType
        {
            get { return parameter[Param.InstType.ToString()]; }

            set { parameter[Param.InstType.ToString()] = value; }
        }

        public string ScripCode
        {
            get { return parameter[Param.ScripCode.ToString()]; }

            set { parameter[Param.ScripCode.ToString()] = value; }
        }

        public string ScripName
        {
            get { return parameter[Param.ScripName.ToString()]; }

            set { parameter[Param.ScripName.ToString()] = value; }
        }

        public string OrdType
        {
            get { return parameter[Param.OrdType.ToString()]; }

            set { parameter[Param.OrdType.ToString()] = value; }
        }

        public string BuyRange
        {
            get { return parameter[Param.BuyRange.ToString()]; }

            set { parameter[Param.BuyRange.ToString()] = value; }
        }

        public string BuyPrice
        {
            get { return parameter[Param.BuyPrice.ToString()]; }

            set { parameter[Param.BuyPrice.ToString()] = value; }
        }

        public string SellRange
        {
            get { return parameter[Param.SellRange.ToString()]; }

            set { parameter[Param.SellRange.ToString()] = value; }
        }

        public string SellPrice
        {
            get { return parameter[Param.SellPrice.ToString()]; }

            set { parameter[Param.SellPrice.ToString()] = value; }
        }

        /// <summary>
        /// Like every other field, the value is held as the raw trimmed text; no numeric parsing or
        /// validation happens in this class.
        /// </summary>
        public string CMP
        {
            get { return parameter[Param.CMP.ToString()]; }

            set { parameter[Param.CMP.ToString()] = value; }
        }

        public string Target1
        {
            get { return parameter[Param.Target1.ToString()]; }

            set { parameter[Param.Target1.ToString()] = value; }
        }

        public string Target2
        {
            get { return parameter[Param.Target2.ToString()]; }

            set { parameter[Param.Target2.ToString()] = value; }
        }

        public string StopLoss
        {
            get { return parameter[Param.StopLoss.ToString()]; }

            set { parameter[Param.StopLoss.ToString()] = value; }
        }

        public string RecomBy
        {
            get { return parameter[Param.RecomBy.ToString()]; }

            set { parameter[Param.RecomBy.ToString()] = value; }
        }

        public string RecChannel
        {
            get { return parameter[Param.RecChannel.ToString()]; }

            set { parameter[Param.RecChannel.ToString()] = value; }
        }

        public string RecType
        {
            get { return parameter[Param.RecType.ToString()]; }

            set { parameter[Param.RecType.ToString()] = value; }
        }

        public string CallValidity
        {
            get { return parameter[Param.CallValidity.ToString()]; }

            set { parameter[Param.CallValidity.ToString()] = value; }
        }

        public string TimeFrame
        {
            get { return parameter[Param.TimeFrame.ToString()]; }

            set { parameter[Param.TimeFrame.ToString()] = value; }
        }

        /// <summary>
        /// Stored and written out unchanged, so any separator characters inside the text pass
        /// straight into ToString output.
        /// </summary>
        public string Msg
        {
            get { return parameter[Param.Msg.ToString()]; }

            set { parameter[Param.Msg.ToString()] = value; }
        }

        public string CreatedDate
        {
            get { return parameter[Param.CreatedDate.ToString()]; }

            set { parameter[Param.CreatedDate.ToString()] = value; }
        }

        public string UpdatedDate
        {
            get { return parameter[Param.UpdatedDate.ToString()]; }

            set { parameter[Param.UpdatedDate.ToString()] = value; }
        }

        public string Status
        {
            get { return parameter[Param.Status.ToString()]; }

            set { parameter[Param.Status.ToString()] = value; }
        }

        public string CloseCallType
        {
            get { return parameter[Param.CloseCallType.ToString()]; }

            set { parameter[Param.CloseCallType.ToString()] = value; }
        }

        /// <summary>
        /// Builds the message text from the dictionary. Field order follows the dictionary's
        /// enumeration order, not the property order.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new StringBuilder();
            var returnValue = string.Empty;
            try
            {
                // The prefix comes from Chain.Type applied to this object, ahead of all fields.
                stringBuilder.Append(Chain.Type(this));

                foreach (var element in parameter)
                {
                    // Each pair becomes key, value separator, value, field separator. For example,
                    // Sender set to "X" adds "Sender", the value separator, "X" and the field
                    // separator; empty fields still emit their key and both separators.
                    stringBuilder.Append(element.Key + ValueSeperator.DefaultChar + element.Value + Seperator.DefaultChar);
                }

                // The terminator goes after the last field separator and marks the end of the
                // message.
                stringBuilder.Append(MessageType.MessageTerminator);

                returnValue = stringBuilder.ToString();

                // The builder is cleared only after its text has been copied into returnValue, so
                // the returned string is unaffected.
                stringBuilder.Length = 0;

                return returnValue;

            }
            catch (Exception ex)
            {
                // On any failure the error is logged and an empty string is returned in place of a
                // partial message.
                GenericUtilities.WriteError(GeneralEvents.Reference, this, ex.ToString());
                return string.Empty;
            }
        }
        # endregion ParameterList
    }
}
