/*
 * Updates context-menu items of the main window for one ShortCuts value. It looks up a key for
 * that value, uses the key to choose which menu item or items are affected, and passes each item a
 * string built from other values read from the same ShortCuts value. A null key, or a key that
 * matches no case, leaves every menu untouched. Most entries touch only contextMenu. The add-scrip
 * and add-blank-row entries also touch mktCMenu, and the copy entry touches only mktCMenu.
 */
using A;
using Pelralix.TradeTiger.Global;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Touches at most two menu items per call, and only when the key of e matches one of the
		/// cases below. Other ShortCuts values are ignored here, so nothing is reset for them.
		/// </summary>
		private void SetShortcutGesture(ShortCuts e)
		{
			// HVDB.A(e) gives the string that decides which menu item is targeted. Every later
			// step depends on it.
			string shortcutKey = HVDB.A(e);
			// A null key means e has no entry, and the method returns without calling ARU.A on
			// anything.
			if (shortcutKey != null)
			{
				// Dispatch has two stages. PCU.A turns the key into a uint, and the case labels
				// are values of it. Within every case, DKU.A must also return true for that case's
				// own string before anything happens, so a matching uint with an unexpected key
				// just reaches break. There is no default, so an unmatched key does nothing.
				switch (PCU.A(shortcutKey))
				{
				// A new case needs a label equal to PCU.A of its key, and that label must differ
				// from every existing one because C# rejects duplicate case labels. A wrong label
				// leaves the case unreachable.
				case 585524890u:
					if (DKU.A(shortcutKey, ADU.A(160423)))
					{
						// The string is chosen by SKU.A(GVDB.A(e), …). When that is true, YEU.A
						// combines five parts: a leading piece, UQW.A applied to GVDB.A(e), a
						// middle piece, FVDB.A(e), and a trailing piece. When it is false, LEU.A
						// combines only the leading piece, FVDB.A(e) and the trailing piece. On
						// the true path GVDB.A(e) is evaluated twice.
						ARU.A(contextMenu.mnuWPFChartZoomOut, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					// C# forbids falling into the next case, so each case ends with break whether
					// or not its guard passed.
					break;
				case 1952192537u:
					if (DKU.A(shortcutKey, ADU.A(160402)))
					{
						// Same string-building expression as the zoom-out case; only the target
						// menu item differs.
						ARU.A(contextMenu.mnuWPFChartZoomReset, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2745690745u:
					if (DKU.A(shortcutKey, ADU.A(160440)))
					{
						ARU.A(contextMenu.mnuWPFChartZoomIn, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 4090503843u:
					if (DKU.A(shortcutKey, ADU.A(160455)))
					{
						ARU.A(contextMenu.mnuWPFChartZoomBox, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2143505767u:
					if (DKU.A(shortcutKey, ADU.A(160472)))
					{
						// The period items are scattered among the cases: yearly here, and
						// half-yearly, quarterly, monthly, weekly, 5-day, daily and intraday
						// further down. Their order in the switch has no effect on which one runs.
						ARU.A(contextMenu.mnuWPFChartPeriodYearly, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1962243759u:
					if (DKU.A(shortcutKey, ADU.A(160522)))
					{
						ARU.A(contextMenu.mnuWPFChartVolume, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2328116027u:
					if (DKU.A(shortcutKey, ADU.A(155831)))
					{
						// The drawing-tool items are also spread through the switch: vertical,
						// trend, free, horizontal and retracement lines. Each has its own key and
						// label.
						ARU.A(contextMenu.mnuWPFChartVerticalLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2190831239u:
					if (DKU.A(shortcutKey, ADU.A(160890)))
					{
						ARU.A(contextMenu.mnuWPFChartLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 924452714u:
					if (DKU.A(shortcutKey, ADU.A(155810)))
					{
						ARU.A(contextMenu.mnuWPFChartTrendLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3921987238u:
					if (DKU.A(shortcutKey, ADU.A(160535)))
					{
						ARU.A(contextMenu.mnuWPFChartSymbol, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3398301834u:
					if (DKU.A(shortcutKey, ADU.A(160550)))
					{
						ARU.A(contextMenu.mnuWPFChartScripSummary, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3787427173u:
					if (DKU.A(shortcutKey, ADU.A(160577)))
					{
						// The save-file, save-image and save items are separate cases with
						// separate keys. Changing one does not affect the others.
						ARU.A(contextMenu.mnuWPFChartSaveFile, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 481974368u:
					if (DKU.A(shortcutKey, ADU.A(160612)))
					{
						ARU.A(contextMenu.mnuWPFChartSaveImage, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1344967120u:
					if (DKU.A(shortcutKey, ADU.A(160651)))
					{
						ARU.A(contextMenu.mnuWPFChartSave, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3403315211u:
					if (DKU.A(shortcutKey, ADU.A(160108)))
					{
						// Trading items such as buy and sell use the same inline text expression
						// as the chart items. Because that expression is repeated in every case, a
						// change to it must be copied into each case to keep them alike.
						ARU.A(contextMenu.mnuItemBuy, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3733551141u:
					if (DKU.A(shortcutKey, ADU.A(160115)))
					{
						ARU.A(contextMenu.mnuItemSell, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2610120808u:
					if (DKU.A(shortcutKey, ADU.A(143418)))
					{
						// Load scrip list uses the five-part form. Save scrip list further down
						// uses the shorter form instead.
						ARU.A(contextMenu.mnuItemLoadScripList, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1815194185u:
					if (DKU.A(shortcutKey, ADU.A(18608)))
					{
						// This key updates both contextMenu and mktCMenu. The string is rebuilt
						// for each call, so both items receive values computed from the same
						// ShortCuts value.
						ARU.A(contextMenu.mnuItemAddScrip, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
						ARU.A(mktCMenu.mnuItemAddScrip, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3783387980u:
					if (DKU.A(shortcutKey, ADU.A(118776)))
					{
						// Unlike most cases, the true branch here uses LEU.A with only the UQW.A
						// part, the middle piece and FVDB.A(e). It leaves out the leading and
						// trailing pieces that the five-part form adds. The false branch matches
						// the other cases.
						ARU.A(contextMenu.mnuItemAddAlert, SKU.A(GVDB.A(e), ADU.A(142906)) ? LEU.A(UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e)) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3974052761u:
					if (DKU.A(shortcutKey, ADU.A(157472)))
					{
						// Study add, modify and remove each have their own case and key. Assigning
						// one of them leaves the other two as they were.
						ARU.A(contextMenu.mnuWPFChartStudyAdd, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 762561954u:
					if (DKU.A(shortcutKey, ADU.A(160672)))
					{
						ARU.A(contextMenu.mnuWPFChartBar, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 44070068u:
					if (DKU.A(shortcutKey, ADU.A(18518)))
					{
						ARU.A(contextMenu.mnuWPFChartChangeScrip, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 886728465u:
					if (DKU.A(shortcutKey, ADU.A(155295)))
					{
						ARU.A(contextMenu.mnuWPFChartDataListing, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1822033215u:
					if (DKU.A(shortcutKey, ADU.A(160691)))
					{
						// Data listing and data window are separate cases, each guarded by its own
						// DKU.A value.
						ARU.A(contextMenu.mnuWPFChartDataWindow, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3452783390u:
					if (DKU.A(shortcutKey, ADU.A(160714)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodDaily, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3679095873u:
					if (DKU.A(shortcutKey, ADU.A(160737)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriod5Day, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1652680217u:
					if (DKU.A(shortcutKey, ADU.A(160764)))
					{
						// Like the add-alert case, the true branch here uses the shorter
						// three-part LEU.A form, without the leading and trailing pieces.
						ARU.A(contextMenu.mnuItemSaveScripList, SKU.A(GVDB.A(e), ADU.A(142906)) ? LEU.A(UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e)) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2858483099u:
					if (DKU.A(shortcutKey, ADU.A(155386)))
					{
						ARU.A(contextMenu.mnuWPFChartFreeLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2200598654u:
					if (DKU.A(shortcutKey, ADU.A(160793)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodHalfYearly, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 530285857u:
					if (DKU.A(shortcutKey, ADU.A(155405)))
					{
						ARU.A(contextMenu.mnuWPFChartHorizontalLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 2638659685u:
					if (DKU.A(shortcutKey, ADU.A(160828)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodIntraday, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1801778347u:
					if (DKU.A(shortcutKey, ADU.A(160847)))
					{
						ARU.A(contextMenu.mnuWPFChartCandleStick, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3640081257u:
					if (DKU.A(shortcutKey, ADU.A(160911)))
					{
						// The template-load item follows the standard five-part form when SKU.A
						// returns true.
						ARU.A(contextMenu.mnuWPFChartTemplateLoad, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3591819974u:
					if (DKU.A(shortcutKey, ADU.A(160975)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodMonthly, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 996378585u:
					if (DKU.A(shortcutKey, ADU.A(161056)))
					{
						// Remove-all-tools has its own key, independent of the keys of the
						// individual drawing tools.
						ARU.A(contextMenu.mnuWPFChartRemoveAllTools, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1062332874u:
					if (DKU.A(shortcutKey, ADU.A(161002)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodQuarterly, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1757361424u:
					if (DKU.A(shortcutKey, ADU.A(161031)))
					{
						ARU.A(contextMenu.mnuWPFChartStudyRemove, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 666905922u:
					if (DKU.A(shortcutKey, ADU.A(160950)))
					{
						ARU.A(contextMenu.mnuWPFChartStudyModify, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3385260633u:
					if (DKU.A(shortcutKey, ADU.A(161089)))
					{
						ARU.A(contextMenu.mnuWPFChartRetracementLine, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3007971976u:
					if (DKU.A(shortcutKey, ADU.A(161176)))
					{
						// Paste exists only on contextMenu, while copy, in the last case, exists
						// only on mktCMenu. Neither key reaches the other menu.
						ARU.A(contextMenu.mnuItemPaste, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1408616784u:
					if (DKU.A(shortcutKey, ADU.A(161122)))
					{
						ARU.A(contextMenu.mnuWPFChartRefreshChart, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 3214084674u:
					if (DKU.A(shortcutKey, ADU.A(161149)))
					{
						// As with add-scrip, one key updates the matching item on both menus, each
						// with its own freshly built string.
						ARU.A(contextMenu.mnuItemAddBlankRow, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
						ARU.A(mktCMenu.mnuItemAddBlankRow, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1597208551u:
					if (DKU.A(shortcutKey, ADU.A(15320)))
					{
						ARU.A(contextMenu.mnuItemViewGraph, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 176075886u:
					if (DKU.A(shortcutKey, ADU.A(160497)))
					{
						ARU.A(contextMenu.mnuWPFChartPeriodWeekly, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				case 1703884388u:
					if (DKU.A(shortcutKey, ADU.A(161187)))
					{
						// Only mktCMenu is touched for this key; contextMenu receives nothing.
						ARU.A(mktCMenu.mnuItemCopy, SKU.A(GVDB.A(e), ADU.A(142906)) ? YEU.A(new string[] { ADU.A(161196), UQW.A(GVDB.A(e), ADU.A(160145), ADU.A(160160)), ADU.A(160169), FVDB.A(e), ADU.A(161203) }) : LEU.A(ADU.A(161196), FVDB.A(e), ADU.A(161203)));
					}
					break;
				}
			}
		}
	}
}
