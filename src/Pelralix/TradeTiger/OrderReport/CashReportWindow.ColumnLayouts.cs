/*
 * Three private methods configure a DevExpress GridControl passed in by the caller. Each one looks
 * up columns of the grid by a key from NEGB.A and runs every column through a fixed series of
 * calls: first with running integers, then with true, then (in the cash method) with numeric
 * values, then with a second key. When keepLayout is true, which is not the default, the integer,
 * true and numeric steps are skipped and only the steps outside that block run.
 * ApplyOrderColumnLayout picks one of two column sets from the report kind that YFIB.A returns,
 * and other kinds leave the grid unchanged. Each method catches any exception and hands a message
 * built from it to TEGB.A with GeneralEvents.Reference, so a failing step ends the rest of that
 * method without reaching the caller.
 */
namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindow : global::System.Windows.Controls.UserControl
	{
		/// <summary>
		/// With keepLayout false, eighteen columns get literal integers 0 to 17, then true, then a
		/// numeric value, and the steps from the second-key pairing onward run either way. Only
		/// keys 9566 and 9589 are null-checked before use. The other keys are used directly, so
		/// they are expected to exist whenever the key 20 column does.
		/// </summary>
		private void ApplyCashColumnLayout(global::DevExpress.Xpf.Grid.GridControl grid, bool keepLayout = false)
		{
			try
			{
				// The method goes on only when WUHB.A, applied to the grid's PYGB.A result, gives
				// a value above zero. With zero or less it returns without logging anything.
				bool flag = global::A.WUHB.A(global::A.PYGB.A(grid)) > 0;
				if (flag)
				{
					// Key 20 is the gate. If its lookup yields null, nothing below runs and the
					// method returns quietly.
					bool flag2 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)) == null;
					if (!flag2)
					{
						bool flag3 = !keepLayout;
						if (flag3)
						{
							// The integers are literals, not counters, so inserting a column in
							// this list means renumbering every later call by hand.
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), 0);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), 1);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), 2);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15377)), 3);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9614)), 4);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9680)), 5);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9654)), 6);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9669)), 7);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9637)), 8);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9278)), 9);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9522)), 10);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9543)), 11);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9323)), 12);
							// If the column for 9566 is absent, integer 13 is simply not used and
							// the later numbers do not shift. For example, 9589 still gets 14 and
							// 9105 still gets 15, leaving a gap in the sequence.
							bool flag4 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)) != null;
							if (flag4)
							{
								global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)), 13);
							}
							bool flag5 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)) != null;
							if (flag5)
							{
								global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)), 14);
							}
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9105)), 15);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9130)), 16);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), 17);
							// This is a second pass over the same eighteen keys in the same order,
							// passing true to each, with the same two keys guarded again.
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15377)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9614)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9680)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9654)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9669)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9637)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9278)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9522)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9543)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9323)), true);
							bool flag6 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)) != null;
							if (flag6)
							{
								global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)), true);
							}
							bool flag7 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)) != null;
							if (flag7)
							{
								global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)), true);
							}
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9105)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9130)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), true);
							// This third pass pairs each column with a VUHB.A value built from a
							// literal, for example 140.0 for key 15337. Key 12969 gets its value
							// last, at the end of the pass, not at its place in the list order.
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), global::A.VUHB.A(80.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), global::A.VUHB.A(140.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15377)), global::A.VUHB.A(110.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9614)), global::A.VUHB.A(110.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9680)), global::A.VUHB.A(90.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9654)), global::A.VUHB.A(90.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9669)), global::A.VUHB.A(90.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9637)), global::A.VUHB.A(120.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9278)), global::A.VUHB.A(80.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9522)), global::A.VUHB.A(110.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9543)), global::A.VUHB.A(90.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9323)), global::A.VUHB.A(100.0));
							bool flag10 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)) != null;
							if (flag10)
							{
								global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)), global::A.VUHB.A(110.0));
							}
							bool flag11 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)) != null;
							if (flag11)
							{
								global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)), global::A.VUHB.A(90.0));
							}
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9105)), global::A.VUHB.A(120.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9130)), global::A.VUHB.A(80.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), global::A.VUHB.A(100.0));
							global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), global::A.VUHB.A(80.0));
						}
						// These pairings run even when keepLayout is true. Keys 20 and 12969 are
						// paired with a second key equal to their lookup key, while every other
						// column gets a different second key.
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), global::A.NEGB.A(20));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), global::A.NEGB.A(15356));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), global::A.NEGB.A(12969));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15377)), global::A.NEGB.A(15400));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9614)), global::A.NEGB.A(15494));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9680)), global::A.NEGB.A(15477));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9654)), global::A.NEGB.A(15540));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9669)), global::A.NEGB.A(15557));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9637)), global::A.NEGB.A(15519));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9278)), global::A.NEGB.A(14646));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9522)), global::A.NEGB.A(15425));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9543)), global::A.NEGB.A(14855));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9323)), global::A.NEGB.A(14678));
						bool flag8 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)) != null;
						if (flag8)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566)), global::A.NEGB.A(15450));
						}
						bool flag9 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)) != null;
						if (flag9)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589)), global::A.NEGB.A(14874));
						}
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9105)), global::A.NEGB.A(15570));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9130)), global::A.NEGB.A(10509));
						global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), global::A.NEGB.A(13699));
						// Only the columns for keys 20 and 15337 get DefaultBoolean.False, and the
						// next three calls pass false for keys 20, 2004 and 15337.
						global::A.XUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), global::DevExpress.Utils.DefaultBoolean.False);
						global::A.XUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), global::DevExpress.Utils.DefaultBoolean.False);
						global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), false);
						global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), false);
						global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), false);
						// Five columns each get their own new TextEditSettings, each given the
						// same key 3596 through WGIB.A before SGIB.A attaches it. The lookups for
						// 9669, 9654 and 9680 are used without a null check.
						global::DevExpress.Xpf.Grid.GridColumn firstColumn = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9669));
						global::DevExpress.Xpf.Editors.Settings.TextEditSettings firstSettings = global::A.UGIB.A();
						global::A.WGIB.A(firstSettings, global::A.NEGB.A(3596));
						global::A.SGIB.A(firstColumn, firstSettings);
						global::DevExpress.Xpf.Grid.GridColumn secondColumn = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9589));
						global::DevExpress.Xpf.Editors.Settings.TextEditSettings secondSettings = global::A.UGIB.A();
						global::A.WGIB.A(secondSettings, global::A.NEGB.A(3596));
						if (secondColumn != null)
						{
							global::A.SGIB.A(secondColumn, secondSettings);
						}
						global::DevExpress.Xpf.Grid.GridColumn thirdColumn = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9654));
						global::DevExpress.Xpf.Editors.Settings.TextEditSettings thirdSettings = global::A.UGIB.A();
						global::A.WGIB.A(thirdSettings, global::A.NEGB.A(3596));
						global::A.SGIB.A(thirdColumn, thirdSettings);
						// This lookup and the one for key 9589 may return null, as earlier blocks
						// treat those columns as optional, so their settings are applied only when found.
						global::DevExpress.Xpf.Grid.GridColumn fourthColumn = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9566));
						global::DevExpress.Xpf.Editors.Settings.TextEditSettings fourthSettings = global::A.UGIB.A();
						global::A.WGIB.A(fourthSettings, global::A.NEGB.A(3596));
						if (fourthColumn != null)
						{
							global::A.SGIB.A(fourthColumn, fourthSettings);
						}
						global::DevExpress.Xpf.Grid.GridColumn fifthColumn = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(9680));
						global::DevExpress.Xpf.Editors.Settings.TextEditSettings fifthSettings = global::A.UGIB.A();
						global::A.WGIB.A(fifthSettings, global::A.NEGB.A(3596));
						global::A.SGIB.A(fifthColumn, fifthSettings);
						// When keepLayout is false, the block above passed true for key 20. This
						// call passes false for that same column on every run, so its final value
						// is false whatever keepLayout says. The column for 15337 then gets the
						// literal 84.0.
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), false);
						global::A.YUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(15337)), 84.0);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// The message is built by IFGB.A from KFGB.A and JFGB.A of the exception, with key
				// 1664 between them. The other two methods use UEGB.A for both parts.
				global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(67574), global::A.IFGB.A(global::A.KFGB.A(ex), global::A.NEGB.A(1664), global::A.JFGB.A(ex)));
			}
		}

		/// <summary>
		/// Compares YFIB.A(this) with ReportsName.TradeBook and then with ReportsName.PendingOrder;
		/// any other value falls through both branches and the grid is not touched. Unlike the cash
		/// method, there is no check on the grid's contents before the lookups start.
		/// </summary>
		private void ApplyOrderColumnLayout(global::DevExpress.Xpf.Grid.GridControl grid, bool keepLayout = false)
		{
			try
			{
				bool flag = global::A.YFIB.A(this) == global::Pelralix.TradeTiger.Global.ReportsName.TradeBook;
				if (flag)
				{
					bool flag2 = !keepLayout;
					if (flag2)
					{
						// Nine TradeBook columns get integers 0 to 8 in this order and then true.
						// For 16557 and 16841, the false calls follow straight after their true
						// calls, before the rest get true.
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), 0);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), 1);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16826)), 2);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67659)), 3);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67676)), 4);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), 5);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), 6);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), 7);
						global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), 8);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), true);
						global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), false);
						global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), false);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16826)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67659)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67676)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), true);
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), true);
						// The column for key 51342 is passed false only when UYHB.A returns true
						// for it. The same check closes the PendingOrder block and the detail
						// method's block.
						bool flag3 = global::A.UYHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)));
						if (flag3)
						{
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)), false);
						}
					}
					// These pairings run whether or not keepLayout is set, and none of these
					// lookups is null-checked. Key 16557 gets the second key that the cash method
					// pairs with key 20, and 16841 gets the one it pairs with 15337.
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), global::A.NEGB.A(20));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), global::A.NEGB.A(15356));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), global::A.NEGB.A(67807));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16826)), global::A.NEGB.A(12969));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67659)), global::A.NEGB.A(67820));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67676)), global::A.NEGB.A(67837));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), global::A.NEGB.A(12295));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), global::A.NEGB.A(67874));
					global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), global::A.NEGB.A(12268));
				}
				else
				{
					// The PendingOrder list shares keys 16557, 67711, 67724, 67753 and 67782 with
					// TradeBook and adds 67905. Its integers run 0 to 5 in a different order; for
					// example, 67711 gets 1 here but 5 in the TradeBook list.
					bool flag4 = global::A.YFIB.A(this) == global::Pelralix.TradeTiger.Global.ReportsName.PendingOrder;
					if (flag4)
					{
						bool flag5 = !keepLayout;
						if (flag5)
						{
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), 0);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), 1);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67905)), 2);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), 3);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), 4);
							global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), 5);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67905)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), true);
							global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), true);
							bool flag6 = global::A.UYHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)));
							if (flag6)
							{
								global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)), false);
							}
						}
						// Here each lookup is checked for null before its second key is paired, so
						// a missing column skips only its own step, unlike the TradeBook branch.
						bool flag7 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)) != null;
						if (flag7)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16557)), global::A.NEGB.A(20));
						}
						bool flag8 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)) != null;
						if (flag8)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67711)), global::A.NEGB.A(67807));
						}
						bool flag9 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67905)) != null;
						if (flag9)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67905)), global::A.NEGB.A(67918));
						}
						bool flag10 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)) != null;
						if (flag10)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67724)), global::A.NEGB.A(12295));
						}
						bool flag11 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)) != null;
						if (flag11)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67753)), global::A.NEGB.A(67874));
						}
						bool flag12 = global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)) != null;
						if (flag12)
						{
							global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), global::A.NEGB.A(12268));
						}
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// The message combines UEGB.A of the exception twice with key 1664 between, then
				// goes to TEGB.A under its own key.
				global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(67931), global::A.IFGB.A(global::A.UEGB.A(ex), global::A.NEGB.A(1664), global::A.UEGB.A(ex)));
			}
		}

		/// <summary>
		/// Pairs second keys for ten columns before keepLayout is checked, so these pairings happen
		/// on every run. With keepLayout false, the same ten columns then get integers 0 to 9
		/// through both RUHB.A and VGIB.A, and then true. There is no report-kind check and no null
		/// guard on any lookup.
		/// </summary>
		private void ApplyDetailColumnLayout(global::DevExpress.Xpf.Grid.GridControl grid, bool keepLayout = false)
		{
			try
			{
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), global::A.NEGB.A(15356));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), global::A.NEGB.A(12268));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68008)), global::A.NEGB.A(68049));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68094)), global::A.NEGB.A(68111));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68130)), global::A.NEGB.A(68167));
				// Key 68208 is paired with itself as the second key, as keys 20 and 12969 are in
				// the cash method.
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68208)), global::A.NEGB.A(68208));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68215)), global::A.NEGB.A(68242));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68271)), global::A.NEGB.A(68290));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68317)), global::A.NEGB.A(68354));
				global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68395)), global::A.NEGB.A(68430));
				bool flag = !keepLayout;
				if (flag)
				{
					// The integer order here matches the order of the pairing calls above, running
					// from 16841 as 0 through 68395 as 9.
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), 0);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), 1);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68008)), 2);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68094)), 3);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68130)), 4);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68208)), 5);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68215)), 6);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68271)), 7);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68317)), 8);
					global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68395)), 9);
					// This VGIB.A pass repeats the exact integers of the RUHB.A pass, so both
					// lists must change together when a column is added or moved.
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), 0);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), 1);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68008)), 2);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68094)), 3);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68130)), 4);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68208)), 5);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68215)), 6);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68271)), 7);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68317)), 8);
					global::A.VGIB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68395)), 9);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(67782)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68008)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68094)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68130)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68208)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68215)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68271)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68317)), true);
					global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(68395)), true);
					// The 51342 check follows the same rule as in the order method: false is
					// passed only when UYHB.A reports true for that column.
					bool flag2 = global::A.UYHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)));
					if (flag2)
					{
						global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(51342)), false);
					}
				}
				// This sits outside the keepLayout block, so the column for 16841 gets false on
				// every call, including when keepLayout is true.
				global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(16841)), false);
			}
			catch (global::System.Exception ex)
			{
				// The message is built the same way as in the order method, with its own key for
				// TEGB.A, so failures from each method can be told apart.
				global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(68469), global::A.IFGB.A(global::A.UEGB.A(ex), global::A.NEGB.A(1664), global::A.UEGB.A(ex)));
			}
		}
	}
}
