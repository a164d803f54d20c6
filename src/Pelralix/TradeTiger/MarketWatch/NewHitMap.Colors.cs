using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    // NewHitMap's colour scale (ColorSet and the two sort-mode fields it reads): Trend.BGColor reads ColorSet.
    public partial class NewHitMap : UserControl
    {
        public static int SelecetdSortIndex = 0;
        public static int PrevSelecetdSortIndex = 0;

        /// <summary>
        /// To set colorsetter values
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        internal static Brush ColorSet(float f)
        {
            try
            {

                #region SelecetdSortIndex

                // In Custom mode (index 2) the colour scale follows the mode that was chosen
                // before Custom, which PrevSelecetdSortIndex records.
                List<ColorSetting> lstClrCond = Constants.ImagesColors;
                if (SelecetdSortIndex == 1)
                {
                    lstClrCond = Constants.ConditionsColors;
                }
                else if (SelecetdSortIndex == 2) // Custom Sort
                {

                    if (PrevSelecetdSortIndex == 1)
                    {
                        lstClrCond = Constants.ConditionsColors;
                    }
                    else
                    {
                        lstClrCond = Constants.ImagesColors;
                    }
                }

                #endregion

                int chDataP3 = 0;

                // Bands are read from a list of at least seven entries: entries 0 to 4 cover
                // negative values, entry 5 is the colour for exactly zero, and entries 6 onward
                // cover positive values. Each entry's Colorvalue is the bound compared against f.
                if (f < 0)
                {
                    // Walks the negative bands from 4 down to 0; band i matches when f lies in
                    // [Colorvalue of i-1, Colorvalue of i). Band 0 has no lower neighbour, so its
                    // floor is -2000 for the conditions scale or -100 for the images scale. For
                    // example, with bounds -5 and -2 in entries 0 and 1, f = -3 lands in band 1.
                    for (int i = 4; i >= 0; i--)
                    {
                        int max = Convert.ToInt32(lstClrCond[i].Colorvalue);
                        int min = 0;

                        // This floor test reads IsTradeChange, while the positive branch below
                        // reads SelecetdSortIndex, so the two sides can choose their floors from
                        // different settings.
                        if (Constants.IsTradeChange == 1 || PrevSelecetdSortIndex == 1)
                        {
                            min = -2000; // When Indicatior is Conditions than Sortvalue is -2000
                        }
                        else if (Constants.IsTradeChange == 0 || PrevSelecetdSortIndex == 0)
                        {
                            min = -100; // When Indicatior is Images than Sortvalue is -100
                        }

                        if (i > 0)
                        {
                            min = Convert.ToInt32(lstClrCond[i - 1].Colorvalue);
                        }
                        if (f < max && f >= min)
                        {
                            chDataP3 = i;
                            break;
                        }
                    }

                }
                else if (f == 0)
                {
                    chDataP3 = 5;
                }
                else if (f > 0)
                {
                    // Walks the positive bands upward; band i matches when f lies in (Colorvalue
                    // of i, Colorvalue of i+1]. The last band takes f+1 as its ceiling, so any
                    // value above its bound matches it. For example, with bounds 2 and 5 in
                    // entries 6 and 7, f = 3 lands in band 6.
                    for (int i = 6; i <= lstClrCond.Count - 1; i++)
                    {
                        int max = Convert.ToInt32(lstClrCond[i].Colorvalue);
                        int min = 0;

                        if (SelecetdSortIndex == 1 || PrevSelecetdSortIndex == 1)
                        {
                            min = 2000; // When Indicatior is Conditions than Sortvalue is 2000
                        }
                        else if (SelecetdSortIndex == 0 || PrevSelecetdSortIndex == 0)
                        {
                            min = 100; // When Indicatior is Images than Sortvalue is 100
                        }

                        if (i < lstClrCond.Count - 1)
                        {
                            min = Convert.ToInt32(lstClrCond[i + 1].Colorvalue);
                        }
                        else if (i == lstClrCond.Count - 1)
                        {
                            min = Convert.ToInt32(f + 1);
                        }
                        if (f > max && f <= min)
                        {
                            chDataP3 = i;
                            break;
                        }
                    }
                }
                // Falls back to index 0 when no band matches, so a value outside every band gets
                // the first colour rather than none; any exception, such as a short colour list or
                // a non-numeric Colorvalue, returns null and the tile is left without a
                // background.
                return lstClrCond[chDataP3].Colours;
            }
            catch
            {
                return null;
            }
        }
    }
}
