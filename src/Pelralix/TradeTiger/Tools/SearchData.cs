/*
 * Builds a keyword-to-alias lookup from the workbook SystemDirectory\Query.xlsx through Excel
 * automation. It reads every worksheet except four named ones and treats each row from the second
 * on as pipe-separated aliases in column 2 and pipe-separated keywords in column 3. It adds each
 * lowercased keyword to the static DicFAQs with that row's aliases. Failures are only logged, and
 * the finally block closes the workbook and quits Excel in all cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Tools
{
    public class SearchData
    {
        /// <summary>
        /// Holds the current row's keywords only; it is replaced at the start of every row.
        /// </summary>
        static List<string> Keyword = new List<string>();
        /// <summary>
        /// Keys are lowercased with the current culture, so lookups must lowercase too. Nothing
        /// here clears it, so a second load appends every alias again.
        /// </summary>
        public static Dictionary<string, List<string>> DicFAQs = new Dictionary<string, List<string>>();
        static List<string> Aliasname = new List<string>();


        public static void LoadFAQsFromExcel()
        {
            Microsoft.Office.Interop.Excel.Application excelObj = null;
            Microsoft.Office.Interop.Excel.Workbook wb = null;
            try
            {
                // loading faq's from excel files.

                excelObj = new Microsoft.Office.Interop.Excel.Application();

                // This relative path resolves against the process's current directory.
                string ExcelData = Path.GetFullPath(@"SystemDirectory\Query.xlsx");

                wb = excelObj.Workbooks.Open(ExcelData);

                int count = wb.Worksheets.Count;
                // Excel collections are 1-based, so the loop runs from 1 to Count inclusive.
                for (int Sheet = 1; Sheet <= count; Sheet++)
                {
                    dynamic obj_sheet = wb.Worksheets[Sheet];

                    Microsoft.Office.Interop.Excel.Range usedRange = obj_sheet.UsedRange;

                    //this is returning the total no of columns in excel                       
                    int col_count = usedRange.Columns.Count;
                    // this is returning the total no of rows in excel

                    int rowcount = usedRange.Rows.Count;

                    string SheetName = obj_sheet.Name;
                    // Sheets with these four names are skipped and contribute nothing.
                    switch (SheetName)
                    {
                        case "Rapid Market Data":
                        case "IPO":
                        case "Corporate Actions":
                        case "Account":
                            break;
                        default:
                            // Row 1 is treated as a header. Cell indices are relative to the used
                            // range's top-left cell, so column 2 is the sheet's column B only when
                            // the range starts at column A.
                            for (int j = 2; j <= rowcount; j++)
                            {
                                // Resetting both lists per row keeps a row with an empty cell from
                                // reusing the previous row's aliases or keywords. A row with no
                                // keyword cell adds nothing.
                                Aliasname = new List<string>();
                                Keyword = new List<string>();

                                for (int i = 2; i <= col_count; i++)
                                {

                                    // Empty cells have a null Value2 and are skipped.
                                    if (usedRange.Cells[j, i] != null && usedRange.Cells[j, i].Value2 != null)
                                    {
                                        if (i == 2)
                                        {
                                            string aliasText = usedRange.Cells[j, i].Value2.ToString();
                                            // For example, "Buy | Purchase" becomes "Buy" and
                                            // "Purchase" after trimming, and "a||b" also yields an
                                            // empty entry.
                                            string[] spggiltKeywords = aliasText.Split('|');
                                            Aliasname = new List<string>();
                                            foreach (string str in spggiltKeywords)
                                            {
                                                Aliasname.Add(str.Trim());
                                            }

                                        }
                                        else if (i == 3)
                                        {
                                            string keywordText = usedRange.Cells[j, i].Value2.ToString();
                                            string[] gettKeyString = keywordText.Split('|');
                                            Keyword = new List<string>();
                                            foreach (string str in gettKeyString)
                                            {
                                                Keyword.Add(str.Trim());
                                            }
                                        }
                                    }
                                }

                                // For example, keywords "Order|Trade" with alias "Place Order" map
                                // both "order" and "trade" to ["Place Order"]. A later row keyed
                                // "ORDER" with alias "New Order" appends to the "order" list, and
                                // repeated aliases are kept.
                                foreach (String key in Keyword)
                                {
                                    if (!DicFAQs.ContainsKey(key.ToLower()))
                                    {
                                        // Each keyword gets its own copy of this row's aliases.
                                        DicFAQs.Add(key.ToLower(), Aliasname.ToList());
                                    }
                                    else
                                    {
                                        foreach (String alias in Aliasname.ToList())
                                        {
                                            DicFAQs[key.ToLower()].Add(alias);
                                        }
                                    }
                                }
                            }

                            // Releases this sheet's used-range wrapper. The sheet object is left
                            // to the collection in the finally block.
                            int released = Marshal.ReleaseComObject(usedRange);
                            break;
                    }


                }
            }
            catch (Exception ex)
            {

                // Entries added before the failure stay in DicFAQs.
                GeneralEvents.Reference.WriteLog("AHAHA", ex.Message + "@W!2#2$&$#()!" + ex.StackTrace);
            }
            finally
            {
                // Collecting and running finalizers frees the remaining wrappers obtained through
                // dynamic before the workbook and Excel are closed, also after a failure.
                GC.Collect();

                GC.WaitForPendingFinalizers();

                // cleanup 

                if (wb != null)
                {
                    // The workbook is closed and released before Excel is told to quit.
                    wb.Close();

                    int dd = Marshal.ReleaseComObject(wb);
                }

                if (excelObj != null)
                {
                    excelObj.Quit();
                    int ddx = Marshal.ReleaseComObject(excelObj);
                }
            }

        }
    }
}
