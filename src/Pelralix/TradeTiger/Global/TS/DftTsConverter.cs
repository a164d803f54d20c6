/*
 * Builds the text lines of a report from an array of records. For DPSR, it first adds a header of
 * upper-cased CashDPSRTSRptStruct property names joined by VVD.A(4212), then adds one line per
 * record through CashDPSRTSRptStruct.ToString. Any other report name, a null array or an empty
 * array leaves the list empty.
 */
using global::A;
using Pelralix.TradeTiger.Global.DFT;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.Global.TS
{
    public class DftTsConverter<T> : List<string>
    {
        public DftTsConverter(ReportsName reportName, params T[] dftRptStructure)
        {

            Clear();
            if (dftRptStructure == null || dftRptStructure.Length == 0)
            {

                return;
            }


            if (reportName == ReportsName.DPSR)
            {
                PropertyInfo[] headersList = typeof(CashDPSRTSRptStruct).GetProperties();
                var headersMeta = string.Join(VVD.A(4212), headersList.Select(e => e.Name.ToUpper()).ToArray());

                if (!string.IsNullOrEmpty(headersMeta))
                {

                    // The header ends with the same record delimiter as each data line.
                    Add(headersMeta + Constants.RecordDelimiter[0]);
                }



                for (int i = 0; i < dftRptStructure.Length; i++)
                {


                    var dpsr = new CashDPSRTSRptStruct(dftRptStructure[i] as CashDPSRDFTRptStruct);

                    if (dpsr != null)
                    {
                        Add(dpsr.ToString());
                    }
                }
            }


        }

    }
}
