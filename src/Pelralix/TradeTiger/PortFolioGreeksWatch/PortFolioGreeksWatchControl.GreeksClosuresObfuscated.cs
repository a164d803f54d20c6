/*
 * Nested helper classes of PortFolioGreeksWatchControl: U copies values from a greeks entry of
 * kd.kTokenvGreeks into a matching row of kd.dt and then of kd.dthedge, V hands a formatted form
 * of its kf value to a member of its control, W offers predicates over DerScripMaster and
 * CurrencyScripMaster entries, and X installs numeric masks on grid columns. Each class takes its
 * inputs through public fields, and V, W and X have empty constructors, so those fields must be
 * assigned before their methods run. In U.A both dictionary keys and both row filters embed a
 * string formed from one token read from kc.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
	public partial class PortFolioGreeksWatchControl : System.Windows.Controls.UserControl
	{
		private sealed partial class U
		{
			/// <summary>
			/// Runs two passes: one for dt and gridPortfolio behind three nested checks, then one
			/// for dthedge and gridHedgePortfolio, which is reached even when the first pass wrote
			/// nothing.
			/// </summary>
			internal void A()
			{
				string text = global::A.JB.A(1392);
				// token is read once and reused through FF.A in every key and filter string below,
				// while GF.A(ref this.kc) is called again wherever its own value is needed.
				int token = global::A.GF.A(ref this.kc);
				// arg is the first pass's dictionary key; it is reassigned for the second pass, so
				// the two passes look up different keys.
				string arg = global::A.XD.A(text, global::A.FF.A(ref token));
				if (global::A.QS.A(global::A.MW.A(this.kd), arg))
				{
					if (global::A.OJ.A(global::A.DG.A(ref this.kc), global::A.JB.A(1933)))
					{
						if (global::A.IF.A(this.kd.kTokenvGreeks, global::A.PB.A(arg)))
						{
							// The one-element placeholder is always replaced by the JF.A result
							// before use; only the Length check decides whether array[0] may be
							// read.
							DataRow[] array = new DataRow[1];
							if (global::A.BI.A(global::A.LT.A(this.kd), global::A.GF.A(ref this.kc)))
							{
								DataTable dt = this.kd.dt;
								bool flag = false;
								try
								{
									// flag is passed by reference and tested in finally, so DF.A
									// runs on dt only when LF.A set it, and still runs if the
									// lookup or the row write throws.
									global::A.LF.A(dt, ref flag);
									array = global::A.JF.A(this.kd.dt, global::A.XD.A(global::A.JB.A(1368), global::A.FF.A(ref token)));
									if (array.Length != 0)
									{
										string text2 = global::A.PB.A(arg);
										Pelralix.TradeTiger.PortFolioGreeksWatch.PortFolioGreeksWatchControl.greeks kTokenvGreeks = global::A.JR.A(this.kd.kTokenvGreeks, text2);
										// The row is written only when OF.A of the entry equals
										// the row column converted by GL.A; on a mismatch dt is
										// left unchanged, but the calls after this block still
										// run.
										if (global::A.OF.A(ref kTokenvGreeks) == global::A.GL.A(global::A.PB.A(global::A.WB.A(array[0], global::A.JB.A(1385)))))
										{
											// price is copied to a local because TK.A takes it by
											// ref, which needs a variable rather than a call
											// result.
											double price = global::A.PG.A(ref kTokenvGreeks);
											// The 24 values go to the row in this order. Values
											// guarded by RG.A become 0.0 when RG.A returns true;
											// PP.A through IP.A are each scaled by OF.A (0.5 with
											// 40 gives 20.0), and JG.A is scaled by 100.0 (0.25
											// gives 25.0). The thirteenth value uses the same
											// row-column expression the guard above compared, but
											// only when both DC.A checks hold. The text value
											// joins seven parts with JB.A(3792) separators when
											// the first DC.A check fails, three parts otherwise.
											// The twenty-third value takes RH.A when QH.A holds,
											// CG.A otherwise.
											global::A.HR.A(array[0], new object[]
											{
												global::A.HG.A(ref kTokenvGreeks),
												global::A.HP.A(ref kTokenvGreeks),
												global::A.GF.A(ref this.kc),
												(!global::A.RG.A(global::A.PG.A(ref kTokenvGreeks))) ? global::A.PG.A(ref kTokenvGreeks) : 0.0,
												global::A.DG.A(ref kTokenvGreeks),
												global::A.QP.A(ref kTokenvGreeks),
												(!global::A.RG.A(global::A.QG.A(ref kTokenvGreeks))) ? global::A.QG.A(ref kTokenvGreeks) : 0.0,
												(!global::A.RG.A(global::A.CG.A(ref kTokenvGreeks))) ? global::A.CG.A(ref kTokenvGreeks) : 0.0,
												global::A.OF.A(ref kTokenvGreeks),
												global::A.IG.A(ref kTokenvGreeks),
												global::A.NG.A(ref kTokenvGreeks),
												(!global::A.RG.A(global::A.JG.A(ref kTokenvGreeks))) ? (global::A.JG.A(ref kTokenvGreeks) * 100.0) : 0.0,
												(!global::A.DC.A(global::A.PB.A(global::A.WB.A(array[0], global::A.JB.A(6237))), global::A.JB.A(1529)) || !global::A.DC.A(global::A.PB.A(global::A.WB.A(array[0], global::A.JB.A(1460))), global::A.JB.A(1471))) ? ((!global::A.RG.A(global::A.PP.A(ref kTokenvGreeks))) ? (global::A.PP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0) : global::A.GL.A(global::A.PB.A(global::A.WB.A(array[0], global::A.JB.A(1385)))),
												(!global::A.RG.A(global::A.OP.A(ref kTokenvGreeks))) ? (global::A.OP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.NP.A(ref kTokenvGreeks))) ? (global::A.NP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.MP.A(ref kTokenvGreeks))) ? (global::A.MP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.LP.A(ref kTokenvGreeks))) ? (global::A.LP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.KP.A(ref kTokenvGreeks))) ? (global::A.KP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.JP.A(ref kTokenvGreeks))) ? (global::A.JP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												(!global::A.RG.A(global::A.IP.A(ref kTokenvGreeks))) ? (global::A.IP.A(ref kTokenvGreeks) * global::A.OF.A(ref kTokenvGreeks)) : 0.0,
												global::A.HI.A(ref kTokenvGreeks),
												(!global::A.DC.A(global::A.PB.A(global::A.WB.A(array[0], global::A.JB.A(6237))), global::A.JB.A(1529))) ? global::A.EDB.A(new string[]
												{
													global::A.PB.A(global::A.HP.A(ref kTokenvGreeks)),
													global::A.JB.A(3792),
													global::A.PB.A(global::A.IG.A(ref kTokenvGreeks)),
													global::A.JB.A(3792),
													global::A.PB.A(global::A.DG.A(ref kTokenvGreeks)),
													global::A.JB.A(3792),
													global::A.TK.A(ref price)
												}) : global::A.DD.A(global::A.PB.A(global::A.HP.A(ref kTokenvGreeks)), global::A.JB.A(3792), global::A.PB.A(global::A.IG.A(ref kTokenvGreeks))),
												(!global::A.QH.A(global::A.TQ.A(this.kd), global::A.GF.A(ref this.kc))) ? global::A.CG.A(ref kTokenvGreeks) : global::A.RH.A(global::A.TQ.A(this.kd), global::A.GF.A(ref this.kc)),
												global::A.KT.A(ref kTokenvGreeks)
											});
											// GQ.A and BM.A follow the row write and run only when
											// a row was actually written.
											global::A.GQ.A(this.kd.dt);
											global::A.BM.A(this.kd.gridPortfolio, this.kd.dt);
										}
									}
								}
								finally
								{
									if (flag)
									{
										global::A.DF.A(dt);
									}
								}
							}
							// Runs whenever the key was found, even when the BI.A check skipped
							// the table block or no row matched.
							if (global::A.LQ.A(this.kd.eu) != null)
							{
								global::A.DR.A(this.kd, global::A.PB.A(global::A.LQ.A(this.kd.eu)));
							}
							global::A.JEB.A(this.kd.gridPortfolio);
						}
					}
				}
				string text3 = global::A.JB.A(1435);
				arg = global::A.XD.A(text3, global::A.FF.A(ref token));
				// The second pass goes on when any one of the three checks holds: the new key, the
				// bare FF.A token string, or BI.A on EP.A of kd.
				if (!global::A.QS.A(global::A.MW.A(this.kd), arg) && !global::A.QS.A(global::A.MW.A(this.kd), global::A.FF.A(ref token)) && !global::A.BI.A(global::A.EP.A(this.kd), global::A.GF.A(ref this.kc)))
				{
					return;
				}
				if (global::A.OJ.A(global::A.DG.A(ref this.kc), global::A.JB.A(1933)))
				{
					Dictionary<string, Pelralix.TradeTiger.PortFolioGreeksWatch.PortFolioGreeksWatchControl.greeks> kTokenvGreeks = this.kd.kTokenvGreeks;
					string text4 = global::A.JB.A(1435);
					// The key rebuilt from text4 has the same parts as the reassigned arg, so this
					// check and the JR.A lookup below use one key.
					if (global::A.IF.A(kTokenvGreeks, global::A.XD.A(text4, global::A.FF.A(ref token))))
					{
						DataRow[] array2 = new DataRow[1];
						if (global::A.BI.A(global::A.EP.A(this.kd), global::A.GF.A(ref this.kc)))
						{
							DataTable dthedge = this.kd.dthedge;
							bool flag2 = false;
							try
							{
								// Same flag and finally pairing as the first pass, now on dthedge,
								// so DF.A runs only if LF.A set flag2.
								global::A.LF.A(dthedge, ref flag2);
								array2 = global::A.JF.A(this.kd.dthedge, global::A.XD.A(global::A.JB.A(1407), global::A.FF.A(ref token)));
								if (array2.Length != 0)
								{
									string text5 = global::A.PB.A(arg);
									Pelralix.TradeTiger.PortFolioGreeksWatch.PortFolioGreeksWatchControl.greeks kTokenvGreeks2 = global::A.JR.A(this.kd.kTokenvGreeks, text5);
									// As in the first pass, the row is written only when OF.A
									// matches the converted row column, here read from a different
									// column.
									if (global::A.OF.A(ref kTokenvGreeks2) == global::A.GL.A(global::A.PB.A(global::A.WB.A(array2[0], global::A.JB.A(1426)))))
									{
										double price2 = global::A.PG.A(ref kTokenvGreeks2);
										// Unlike the first pass, 25 values are written. PG.A, QG.A
										// and CG.A go in without an RG.A guard, the thirteenth and
										// text values test a single DC.A condition, and GP.A and
										// FP.A fill the places taken there by the single QH.A or
										// RH.A choice.
										global::A.HR.A(array2[0], new object[]
										{
											global::A.HG.A(ref kTokenvGreeks2),
											global::A.HP.A(ref kTokenvGreeks2),
											global::A.GF.A(ref this.kc),
											global::A.PG.A(ref kTokenvGreeks2),
											global::A.DG.A(ref kTokenvGreeks2),
											global::A.QP.A(ref kTokenvGreeks2),
											global::A.QG.A(ref kTokenvGreeks2),
											global::A.CG.A(ref kTokenvGreeks2),
											global::A.OF.A(ref kTokenvGreeks2),
											global::A.IG.A(ref kTokenvGreeks2),
											global::A.NG.A(ref kTokenvGreeks2),
											(!global::A.RG.A(global::A.JG.A(ref kTokenvGreeks2))) ? (global::A.JG.A(ref kTokenvGreeks2) * 100.0) : 0.0,
											(!global::A.DC.A(global::A.PB.A(global::A.WB.A(array2[0], global::A.JB.A(3517))), global::A.JB.A(1529))) ? ((!global::A.RG.A(global::A.PP.A(ref kTokenvGreeks2))) ? (global::A.PP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0) : global::A.GL.A(global::A.PB.A(global::A.WB.A(array2[0], global::A.JB.A(1426)))),
											(!global::A.RG.A(global::A.OP.A(ref kTokenvGreeks2))) ? (global::A.OP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.NP.A(ref kTokenvGreeks2))) ? (global::A.NP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.MP.A(ref kTokenvGreeks2))) ? (global::A.MP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.LP.A(ref kTokenvGreeks2))) ? (global::A.LP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.KP.A(ref kTokenvGreeks2))) ? (global::A.KP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.JP.A(ref kTokenvGreeks2))) ? (global::A.JP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											(!global::A.RG.A(global::A.IP.A(ref kTokenvGreeks2))) ? (global::A.IP.A(ref kTokenvGreeks2) * global::A.OF.A(ref kTokenvGreeks2)) : 0.0,
											global::A.HI.A(ref kTokenvGreeks2),
											(!global::A.DC.A(global::A.PB.A(global::A.WB.A(array2[0], global::A.JB.A(3517))), global::A.JB.A(1529))) ? global::A.EDB.A(new string[]
											{
												global::A.PB.A(global::A.HP.A(ref kTokenvGreeks2)),
												global::A.JB.A(3792),
												global::A.PB.A(global::A.IG.A(ref kTokenvGreeks2)),
												global::A.JB.A(3792),
												global::A.PB.A(global::A.DG.A(ref kTokenvGreeks2)),
												global::A.JB.A(3792),
												global::A.TK.A(ref price2)
											}) : global::A.DD.A(global::A.PB.A(global::A.HP.A(ref kTokenvGreeks2)), global::A.JB.A(3792), global::A.PB.A(global::A.IG.A(ref kTokenvGreeks2))),
											global::A.GP.A(ref kTokenvGreeks2),
											global::A.FP.A(ref kTokenvGreeks2),
											global::A.KT.A(ref kTokenvGreeks2)
										});
										global::A.GQ.A(this.kd.dthedge);
										global::A.BM.A(this.kd.gridHedgePortfolio, this.kd.dthedge);
									}
								}
							}
							finally
							{
								if (flag2)
								{
									global::A.DF.A(dthedge);
								}
							}
						}
						// As in the first pass, this and the JEB.A call run whenever the key was
						// found, whether or not a row was written.
						if (global::A.LQ.A(this.kd.eu) != null)
						{
							global::A.DR.A(this.kd, global::A.PB.A(global::A.LQ.A(this.kd.eu)));
						}
						global::A.JEB.A(this.kd.gridHedgePortfolio);
					}
				}
			}
		}

		private sealed class V
		{
			public V()
			{
			}

			/// <summary>
			/// Passes kf by ref to MX.A, gives that result and the JB.A(11274) string to LX.A, and
			/// hands the outcome with ke.fw to SI.A; ke must be set first, or reading ke.fw throws
			/// NullReferenceException.
			/// </summary>
			internal void A()
			{
				DateTime time = global::A.MX.A(ref this.kf);
				global::A.SI.A(this.ke.fw, global::A.LX.A(ref time, global::A.JB.A(11274)));
			}

			public PortFolioGreeksWatchControl ke;

			public DateTime kf;
		}

		private sealed class W
		{
			public W()
			{
			}

			/// <summary>
			/// All three tests must hold; &amp;&amp; stops at the first failure, so e.Name is
			/// compared with kh[0] last. kh[1] is always read, so kh needs at least two elements.
			/// </summary>
			internal bool A(DerScripMaster e)
			{
				return global::A.DC.A(global::A.QCB.A(e), this.kh[1]) && global::A.KEB.A(global::A.GC.A(global::A.VDB.A(e)), global::A.PX.A(this.kg)) && global::A.DC.A(e.Name, this.kh[0]);
			}

			/// <summary>
			/// Unlike A, EC.A is applied to QCB.A before the kh[4] comparison, and ZDB.A of e must
			/// equal kh[6] converted by UK.A with QC.A(). kh[4] is always read, so kh needs at
			/// least five elements, and seven for the third test to be reached.
			/// </summary>
			internal bool B(DerScripMaster e)
			{
				return global::A.DC.A(global::A.EC.A(global::A.QCB.A(e)), this.kh[4]) && global::A.KEB.A(global::A.GC.A(global::A.VDB.A(e)), global::A.PX.A(this.kg)) && global::A.ZDB.A(e) == global::A.UK.A(this.kh[6], global::A.QC.A()) && global::A.DC.A(e.Name, this.kh[0]);
			}

			internal bool A(CurrencyScripMaster e)
			{
				// Same tests as the DerScripMaster overload, with Name read through a cast to
				// DerScripMaster.
				return global::A.DC.A(global::A.QCB.A(e), this.kh[1]) && global::A.KEB.A(global::A.GC.A(global::A.VDB.A(e)), global::A.PX.A(this.kg)) && global::A.DC.A(((DerScripMaster)e).Name, this.kh[0]);
			}

			internal bool B(CurrencyScripMaster e)
			{
				// Unlike the DerScripMaster B, QCB.A is compared with kh[4] directly and kh[6] is
				// converted by YF.A alone.
				return global::A.DC.A(global::A.QCB.A(e), this.kh[4]) && global::A.KEB.A(global::A.GC.A(global::A.VDB.A(e)), global::A.PX.A(this.kg)) && global::A.ZDB.A(e) == global::A.YF.A(this.kh[6]) && global::A.DC.A(((DerScripMaster)e).Name, this.kh[0]);
			}

			public ManualTradeReport kg;

			/// <summary>
			/// Read by index 0, 1, 4 and 6 in the predicates above.
			/// </summary>
			public string[] kh;
		}

		private sealed partial class X
		{
		    /// <summary>
		    /// Seven columns get the kj mask and sixteen get the fixed mask, each through
		    /// SetNumericMask; ten further members get the fixed mask only as DisplayFormat. ki
		    /// must be set, or the first call throws.
		    /// </summary>
		    internal void ApplyNumericMasks()
		    {
		        string fixedMask = global::A.JB.A(11764);

		        SetNumericMask(ki.fl, kj);
		        SetNumericMask(ki.fk, kj);
		        SetNumericMask(ki.M, fixedMask);
		        SetNumericMask(ki.N, fixedMask);
		        SetNumericMask(ki.P, fixedMask);
		        SetNumericMask(ki.O, fixedMask);
		        SetNumericMask(ki.fo, fixedMask);
		        SetNumericMask(ki.Q, fixedMask);
		        SetNumericMask(ki.R, fixedMask);
		        SetNumericMask(ki.fp, fixedMask);
		        SetNumericMask(ki.L, kj);
		        SetNumericMask(ki.fs, kj);

		        ki.dz.DisplayFormat = fixedMask;
		        ki.ed.DisplayFormat = fixedMask;
		        ki.ea.DisplayFormat = fixedMask;
		        ki.eb.DisplayFormat = fixedMask;
		        ki.ec.DisplayFormat = fixedMask;

		        SetNumericMask(ki.EB, kj);
		        SetNumericMask(ki.FB, kj);
		        SetNumericMask(ki.KB, fixedMask);
		        SetNumericMask(ki.LB, fixedMask);
		        SetNumericMask(ki.NB, fixedMask);
		        SetNumericMask(ki.MB, fixedMask);
		        SetNumericMask(ki.OB, fixedMask);
		        SetNumericMask(ki.QB, fixedMask);
		        SetNumericMask(ki.PB, fixedMask);
		        SetNumericMask(ki.RB, fixedMask);
		        SetNumericMask(ki.JB, kj);

		        ki.ee.DisplayFormat = fixedMask;
		        ki.J.DisplayFormat = fixedMask;
		        ki.G.DisplayFormat = fixedMask;
		        ki.H.DisplayFormat = fixedMask;
		        ki.I.DisplayFormat = fixedMask;
		    }

		    private static void SetNumericMask(GridColumn column, string mask)
		    {
		        // Each call replaces the column's EditSettings with a new TextEditSettings. With
		        // MaskUseAsDisplayFormat set, DevExpress also uses the numeric mask to format
		        // values that are not being edited.
		        column.EditSettings = new TextEditSettings
		        {
		            Mask = mask,
		            MaskType = MaskType.Numeric,
		            MaskUseAsDisplayFormat = true
		        };
		    }
		}

		private sealed partial class X
		{
			public X()
			{
			}

			public PortFolioGreeksWatchControl ki;

			/// <summary>
			/// The caller-supplied mask, used for the seven columns that do not take the
			/// JB.A(11764) mask.
			/// </summary>
			public string kj;
		}
	}
}
