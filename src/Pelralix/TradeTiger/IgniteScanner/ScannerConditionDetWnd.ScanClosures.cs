/*
 * Nested helper classes of ScannerConditionDetWnd that carry captured state for deferred work and
 * for predicates passed to Where and FirstOrDefault over condition sets, condition collections,
 * studies and index codes. DRR.A and FRR.A do most of the work. Each first compares a value from
 * its captured state with igMain's current values and passes it to MXS or KXS only when it is
 * larger. Each then searches DMS.A(igMain) for a ConditionSet and a ConditionCollection, using
 * predicates from its captured instance. DRR.A, when isModify is set, builds query text from the
 * form's conditions, stores the new collection in dk and raises OnScanRegisterRequest. FRR.A
 * copies dk's values into the matching stored collection, or queues additions on the dispatcher
 * through JDS.A. Most other classes hold one field and compare it through IVR.A.
 */
using A;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.IgniteScanner
{
	public partial class ScannerConditionDetWnd : UserControl
	{
		private sealed partial class DRR
		{
			/// <summary>
			/// Runs the save of the condition being edited: grows the grid's date range if needed,
			/// marks the stored collection for this scan as the current one, and, only when isModify is
			/// set, builds the scan query text, passes it to cv and resets the form.
			/// </summary>
			internal void A()
			{
				try
				{
					// The first branch compares with RLS.A and writes through MXS.A, the other
					// compares with QLS.A and writes through KXS.A; in both, a value from kx
					// replaces the current one only when it is larger, so this step never lowers
					// it.
					if (GVR.A(this.lg.kw, USR.A(19467)) || GVR.A(this.lg.kw, USR.A(19472)))
					{
						if (LXS.A(this.lg.kx) > RLS.A(ScannerConditionDetWnd.igMain))
						{
							MXS.A(ScannerConditionDetWnd.igMain, LXS.A(this.lg.kx));
						}
					}
					else if (LXS.A(this.lg.kx) > QLS.A(ScannerConditionDetWnd.igMain))
					{
						KXS.A(ScannerConditionDetWnd.igMain, LXS.A(this.lg.kx));
					}
					// The enumerator is walked by hand and passed to BUR.A in finally, so that
					// call still runs when a step throws or the loop breaks early.
					IEnumerator<ConditionSet> enumerator = CMS.A(DMS.A(ScannerConditionDetWnd.igMain));
					try
					{
						while (enumerator.MoveNext())
						{
							ConditionSet current = enumerator.Current;
							ConditionCollection conditionCollection = null;
							// The same test, VMS.A() or the IGNITE_PREMIUM module in
							// UserInfo.DicModule, also picks lg.C or lg.D in the second loop and
							// decides whether ep.Text is passed to DOS.A further down.
							if (VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_PREMIUM))
							{
								conditionCollection = ULS.A(current).Where(new Func<ConditionCollection, bool>(this.lg.A)).FirstOrDefault<ConditionCollection>();
							}
							else
							{
								conditionCollection = ULS.A(current).Where(new Func<ConditionCollection, bool>(this.lg.B)).FirstOrDefault<ConditionCollection>();
							}
							if (conditionCollection != null)
							{
								// When isModify is set, the loop stops at the first match without
								// selecting it or refreshing the grid, because the collection is
								// rebuilt from the form below.
								if (this.lg.la.isModify)
								{
									break;
								}
								// lf keeps the matched set; TLS.A then receives the set's
								// collection list and the matched collection, and TOS.A is called
								// on igMain.
								this.lf = current;
								TLS.A(ULS.A(current), conditionCollection);
								TOS.A(ScannerConditionDetWnd.igMain);
								// When the match's OTR.B value is in PredefinedScanners, that
								// entry is removed and FXR.A is called with fi and a new IOS.A()
								// result.
								if (ScannerConstant.PredefinedScanners.Contains(OTR.B(conditionCollection)))
								{
									ScannerConstant.PredefinedScanners.Remove(OTR.B(conditionCollection));
									FXR.A(this.lg.la.fi, IOS.A());
								}
								break;
							}
						}
					}
					finally
					{
						if (enumerator != null)
						{
							BUR.A(enumerator);
						}
					}
					if (this.lg.la.isModify)
					{
						// text is the separator appended after each condition's term; it starts as
						// USR.A(17842) and becomes USR.A(19278) when eu is checked.
						string text = USR.A(17842);
						ConditionCollection conditionCollection2 = IOS.A();
						if (this.lg.la.IsMentor)
						{
							// For a mentor, er.Text is stored unchanged when KTR.A of it passes
							// JTR.A with USR.A(32); otherwise USR.A(19097) is put in front of it.
							if (JTR.A(KTR.A(this.lg.la.er.Text), USR.A(32)))
							{
								GOS.A(conditionCollection2, this.lg.la.er.Text);
							}
							else
							{
								GOS.A(conditionCollection2, USR.A(19097) + this.lg.la.er.Text);
							}
						}
						else
						{
							GOS.A(conditionCollection2, this.lg.la.eq.Text);
						}
						EOS.A(conditionCollection2, this.lg.la.et.IsChecked == true);
						// DOS.A may be called twice on the same collection: first with a value
						// chosen by IsMentor, then with ep.Text under the premium test, and that
						// second call runs last.
						DOS.A(conditionCollection2, this.lg.la.IsMentor ? USR.A(19267) : USR.A(19252));
						COS.A(conditionCollection2, this.lg.la.GetSelectedIndexNames());
						if (VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_PREMIUM))
						{
							DOS.A(conditionCollection2, this.lg.la.ep.Text);
						}
						// The as cast yields null when ANS.A(fi) is not an
						// ObservableCollection<Condition>, and LTR.B then receives that null.
						LTR.B(conditionCollection2, ANS.A(this.lg.la.fi) as ObservableCollection<Condition>);
						StringBuilder stringBuilder = MDS.A();
						if (this.lg.la.eu.IsChecked == true)
						{
							text = USR.A(19278);
						}
						IEnumerator<Condition> enumerator2 = XNS.A(TTR.B(conditionCollection2));
						try
						{
							while (enumerator2.MoveNext())
							{
								Condition current2 = enumerator2.Current;
								// A condition whose IUR.A is null adds no term, but it is still
								// passed to AppendOperatorText below.
								if (IUR.A(current2) != null)
								{
									// When ZUR.A(IUR.A(current2)) is a key in gq, its mapped value
									// becomes text2; otherwise the name itself goes into the same
									// slot of the term.
									if (ScannerConstant.gq.ContainsKey(ZUR.A(IUR.A(current2))))
									{
										string text2 = ScannerConstant.gq[ZUR.A(IUR.A(current2))];
										// text2 is rewritten only when KUR's name passes GVR.A
										// with USR.A(19304) and IUR's name does not. The first
										// test that holds on gq's value for KUR's name then
										// decides: containing '3' turns every '1' into '3';
										// matching USR.A(19321) replaces USR.A(19326); containing
										// 'D' turns 'M' into 'D'; containing 'W' turns 'M' into
										// 'W'. For example, a value containing both '3' and 'D'
										// gets only the '1' to '3' change.
										if (GVR.A(ZUR.A(KUR.A(current2)), USR.A(19304)))
										{
											if (!GVR.A(ZUR.A(IUR.A(current2)), USR.A(19304)))
											{
												if (ScannerConstant.gq[ZUR.A(KUR.A(current2))].Contains('3'))
												{
													text2 = text2.Replace('1', '3');
												}
												else
												{
													if (GVR.A(ScannerConstant.gq[ZUR.A(KUR.A(current2))], USR.A(19321)))
													{
														text2 = text2.Replace(USR.A(19326), USR.A(19321));
													}
													else
													{
														if (ScannerConstant.gq[ZUR.A(KUR.A(current2))].Contains('D'))
														{
															text2 = text2.Replace('M', 'D');
														}
														else
														{
															if (ScannerConstant.gq[ZUR.A(KUR.A(current2))].Contains('W'))
															{
																text2 = text2.Replace('M', 'W');
															}
														}
													}
												}
											}
										}
										// Each term is USR.A(19346), gq's value for OUR.B,
										// USR.A(19346), gq's value for KUR's name, USR.A(16361),
										// text2 and USR.A(19349), followed by a second
										// USR.A(19349) and the separator. The gq indexer throws
										// KeyNotFoundException for an absent key, and the outer
										// catch then handles it.
										stringBuilder.Append(string.Concat(new string[]
										{
											USR.A(19346),
											ScannerConstant.gq[BVR.A(OUR.B(current2))],
											USR.A(19346),
											ScannerConstant.gq[ZUR.A(KUR.A(current2))],
											USR.A(16361),
											text2,
											USR.A(19349)
										})).Append(USR.A(19349)).Append(text);
									}
									else
									{
										stringBuilder.Append(string.Concat(new string[]
										{
											USR.A(19346),
											ScannerConstant.gq[BVR.A(OUR.B(current2))],
											USR.A(19346),
											ScannerConstant.gq[ZUR.A(KUR.A(current2))],
											USR.A(16361),
											ZUR.A(IUR.A(current2)),
											USR.A(19349)
										})).Append(USR.A(19349)).Append(text);
									}
								}
								// AppendOperatorText may return a different builder, so the loop
								// keeps using the returned one.
								stringBuilder = ScannerConditionDetWnd.AppendOperatorText(current2, stringBuilder);
							}
						}
						finally
						{
							if (enumerator2 != null)
							{
								BUR.A(enumerator2);
							}
						}
						// RNS.A receives a start of SNS.A(stringBuilder) minus 4 and a count of 4,
						// so it works on the last four characters of the built text.
						RNS.A(stringBuilder, SNS.A(stringBuilder) - 4, 4);
						Constants.IgniteScannerTimeFrame igniteScannerTimeFrame = ONS.A(this.lg.la);
						// dk holds the new collection before the request is raised.
						this.lg.la.dk = conditionCollection2;
						if (this.lg.la.OnScanRegisterRequest != null)
						{
							// Raised only when a handler is attached. It receives the built text,
							// the collection's OTR.B, NNS.A and MNS.A values, the user type from
							// IsMentor and the time frame from ONS.A.
							this.lg.la.OnScanRegisterRequest(BVR.A(stringBuilder), OTR.B(conditionCollection2), NNS.A(conditionCollection2), MNS.A(conditionCollection2), this.lg.la.IsMentor ? Constants.ScanUserType.IGNITE_MENTOR : Constants.ScanUserType.IGNITE_MENTEE, igniteScannerTimeFrame);
						}
						// A second pass reuses the enumerator variable; the first matching stored
						// collection gets the new collection's MNS.A value through COS.A, and
						// TOS.A is called on igMain.
						enumerator = CMS.A(DMS.A(ScannerConditionDetWnd.igMain));
						try
						{
							while (enumerator.MoveNext())
							{
								ConditionSet current3 = enumerator.Current;
								ConditionCollection conditionCollection3 = null;
								if (VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_PREMIUM))
								{
									conditionCollection3 = ULS.A(current3).Where(new Func<ConditionCollection, bool>(this.lg.C)).FirstOrDefault<ConditionCollection>();
								}
								else
								{
									conditionCollection3 = ULS.A(current3).Where(new Func<ConditionCollection, bool>(this.lg.D)).FirstOrDefault<ConditionCollection>();
								}
								if (conditionCollection3 != null)
								{
									COS.A(conditionCollection3, MNS.A(conditionCollection2));
									TOS.A(ScannerConditionDetWnd.igMain);
									break;
								}
							}
						}
						finally
						{
							if (enumerator != null)
							{
								BUR.A(enumerator);
							}
						}
						// isModify is cleared before the buttons are toggled, which takes the form out
						// of build mode. Only fa and eh stay enabled.
						this.lg.la.isModify = false;
						DYR.A(this.lg.la.fc, false);
						DYR.A(this.lg.la.fj, false);
						PMS.A(this.lg.la.fj, false);
						DYR.A(this.lg.la.fb, false);
						DYR.A(this.lg.la.ew, false);
						DYR.A(this.lg.la.ez, false);
						DYR.A(this.lg.la.fa, true);
						DYR.A(this.lg.la.eh, true);
						DYR.A(this.lg.la.ey, false);
					}
				}
				catch (Exception ex)
				{
					// The exception's parts are joined with fixed strings and passed to KVR.A with
					// this window, and the method then returns without rethrowing; ERR.A and FRR.A
					// handle errors the same way.
					KVR.A(GeneralEvents.Reference, this.lg.la, USR.A(19642) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
				}
			}
		}
		/// <summary>
		/// Holds lh, B, C, D and the window li as inputs for FRR.A; its predicates compare a set's
		/// ITR.B or a collection's OTR.B with li.dk after both sides pass through XVR.A and KTR.A.
		/// </summary>
		private sealed class ERR
		{
			public string lh;
			public string B;
			public string C;
			public string D;
			public ScannerConditionDetWnd li;
			public ERR()
			{
			}
			internal bool A(ConditionSet e)
			{
				return IVR.A(KTR.A(XVR.A(ITR.B(e))), KTR.A(XVR.A(NNS.A(this.li.dk))));
			}
			internal bool A(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(OTR.B(this.li.dk))));
			}
			internal void A()
			{
				try
				{
					// ge is made visible, and QMS.A is then called on fk with true.
					IWR.A(this.li.ge, Visibility.Visible);
					QMS.A(this.li.fk, true);
				}
				catch (Exception ex)
				{
					KVR.A(GeneralEvents.Reference, this.li, USR.A(27811) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
				}
			}
		}
		private sealed class FRR
		{
			/// <summary>
			/// lj holds the set that is found or created, and it is read later by the queued
			/// dispatcher callbacks.
			/// </summary>
			public ConditionSet lj;
			public ScannerConditionDetWnd.ERR lk;
			public FRR()
			{
			}
			internal void A()
			{
				try
				{
					if (GVR.A(this.lk.lh, USR.A(19467)) || GVR.A(this.lk.lh, USR.A(19472)))
					{
						if (LXS.A(this.lk.B) > RLS.A(ScannerConditionDetWnd.igMain))
						{
							MXS.A(ScannerConditionDetWnd.igMain, LXS.A(this.lk.B));
						}
					}
					else if (LXS.A(this.lk.B) > QLS.A(ScannerConditionDetWnd.igMain))
					{
						KXS.A(ScannerConditionDetWnd.igMain, LXS.A(this.lk.B));
					}
					// The static dh, di and dj take lh, C and D before dk is checked, so they are
					// set even when dk is null.
					ScannerConditionDetWnd.dh = this.lk.lh;
					ScannerConditionDetWnd.di = this.lk.C;
					ScannerConditionDetWnd.dj = this.lk.D;
					if (this.lk.li.dk != null)
					{
						OXS.A(this.lk.li.dk, this.lk.lh);
					}
					// There are three outcomes. When a set and a collection matching dk are found,
					// dk's values are copied into the collection. When only a set is found, dk is
					// queued to be added to it. When there is no matching set, or DMS.A(igMain) is
					// empty, a new set holding dk is queued to be added to DMS.A(igMain).
					if (OMS.A(DMS.A(ScannerConditionDetWnd.igMain)) > 0)
					{
						this.lj = DMS.A(ScannerConditionDetWnd.igMain).Where(new Func<ConditionSet, bool>(this.lk.A)).FirstOrDefault<ConditionSet>();
						if (this.lj != null)
						{
							ConditionCollection conditionCollection = ULS.A(this.lj).Where(new Func<ConditionCollection, bool>(this.lk.A)).FirstOrDefault<ConditionCollection>();
							if (conditionCollection != null)
							{
								OXS.A(conditionCollection, JNS.A(this.lk.li.dk));
								LTR.B(conditionCollection, TTR.B(this.lk.li.dk));
								GOS.A(conditionCollection, OTR.B(this.lk.li.dk));
								DOS.A(conditionCollection, NNS.A(this.lk.li.dk));
								EOS.A(conditionCollection, UMS.A(this.lk.li.dk));
								// dk's ROS.A value is filled from the stored collection only when
								// dk has none and the stored one has one; an existing value on dk
								// is kept.
								if (ROS.A(this.lk.li.dk) == null)
								{
									if (ROS.A(conditionCollection) != null)
									{
										BOS.A(this.lk.li.dk, ROS.A(conditionCollection));
									}
								}
							}
							else
							{
								// The addition runs later through JDS.A with CYR.B(li) at Normal
								// priority; the callback reads this.lj when it runs, and lj is not
								// reassigned later in this method.
								JDS.A(CYR.B(this.lk.li), DispatcherPriority.Normal, new ThreadStart(delegate
								{
									ULS.A(this.lj).Add(this.lk.li.dk);
								}));
							}
						}
						else
						{
							// The new set gets dk's NNS.A value through GTR.B and holds dk before
							// it is queued, so it is complete when the callback adds it.
							this.lj = NMS.A();
							GTR.B(this.lj, NNS.A(this.lk.li.dk));
							ULS.A(this.lj).Add(this.lk.li.dk);
							JDS.A(CYR.B(this.lk.li), DispatcherPriority.Normal, new ThreadStart(delegate
							{
								DMS.A(ScannerConditionDetWnd.igMain).Add(this.lj);
							}));
						}
					}
					else
					{
						this.lj = NMS.A();
						GTR.B(this.lj, NNS.A(this.lk.li.dk));
						ULS.A(this.lj).Add(this.lk.li.dk);
						JDS.A(CYR.B(this.lk.li), DispatcherPriority.Normal, new ThreadStart(delegate
						{
							DMS.A(ScannerConditionDetWnd.igMain).Add(this.lj);
						}));
					}
					// For a mentor whose OTR.B(dk) is not yet listed, APS.A(dk) is added to
					// PredefinedScanners once. Because && binds tighter than ||, the condition
					// holds either for a premium user whose KTR.A of OTR.B passes JTR.A, or for
					// any user whose JNS.A(dk) passes JTR.A with USR.A(19472).
					if (this.lk.li.IsMentor)
					{
						if (!ScannerConstant.PredefinedScanners.Contains(OTR.B(this.lk.li.dk)))
						{
							if ((VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_PREMIUM)) && JTR.A(KTR.A(OTR.B(this.lk.li.dk)), USR.A(32)) || JTR.A(JNS.A(this.lk.li.dk), USR.A(19472)))
							{
								if (!ScannerConstant.PredefinedScanners.Contains(APS.A(this.lk.li.dk)))
								{
									ScannerConstant.PredefinedScanners.Add(APS.A(this.lk.li.dk));
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					KVR.A(GeneralEvents.Reference, this.lk.li, USR.A(27910) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
				}
			}
		}
		private sealed class GRR
		{
			public ConditionCollection ll;
			public GRR()
			{
			}
			internal bool A(ConditionSet e)
			{
				// Matches a set whose ITR.B equals ll's NNS.A by IVR.A, after both sides pass
				// through XVR.A and KTR.A.
				return IVR.A(KTR.A(XVR.A(ITR.B(e))), KTR.A(XVR.A(NNS.A(this.ll))));
			}
		}
		private sealed class HRR
		{
			public Condition lm;
			public HRR()
			{
			}
			/// <summary>
			/// A compares a study's ZUR.A with XUR.A of lm, and B compares it with UUR.A of lm.
			/// </summary>
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), XUR.A(this.lm));
			}
			internal bool B(Study e)
			{
				return IVR.A(ZUR.A(e), UUR.A(this.lm));
			}
		}
		private sealed class IRR
		{
			public string[] ln;
			public int lo;
			public Func<IndexCode, bool> lp;
			public IRR()
			{
			}
			internal bool A(Pelralix.TradeTiger.Global.IndexCode e)
			{
				// ln[lo] is read each time the predicate runs, so a later change to lo changes
				// what it matches, and an lo outside ln throws IndexOutOfRangeException.
				return IVR.A(PTS.A(e), this.ln[this.lo]);
			}
		}
		private sealed class JRR
		{
			public ComboBox lq;
			public JRR()
			{
			}
			internal bool A(Study e)
			{
				// RCS.A of the combo box is read on each call, not when the instance is created.
				return IVR.A(ZUR.A(e), RCS.A(this.lq));
			}
		}
		private sealed class KRR
		{
			/// <summary>
			/// Like several classes below, this holds one Study and matches others by comparing
			/// ZUR.A values through IVR.A.
			/// </summary>
			public Study lr;
			public KRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.lr));
			}
		}
		private sealed class LRR
		{
			public Study ls;
			public LRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.ls));
			}
		}
		private sealed class MRR
		{
			public Study lt;
			public MRR()
			{
			}
			internal bool A(Study e)
			{
				// Adds a QUR.A test of the study's name against leftOperations' name, which runs
				// only when the name match holds.
				return IVR.A(ZUR.A(e), ZUR.A(this.lt)) && QUR.A(ZUR.A(e), ZUR.A(ScannerConditionDetWnd.leftOperations));
			}
		}
		private sealed class NRR
		{
			public Study lu;
			public NRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.lu));
			}
		}
		private sealed class ORR
		{
			public KeyEventArgs lv;
			public ORR()
			{
			}
			internal bool A(Study e)
			{
				// The event's RAS.A value is cast directly to TextBox, so any other type throws
				// InvalidCastException.
				return IVR.A(ZUR.A(e), HOS.A((TextBox)RAS.A(this.lv)));
			}
		}
		private sealed class PRR
		{
			public Study lw;
			public PRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.lw));
			}
		}
		private sealed class QRR
		{
			public ScannerConditionDetWnd lx;
			public string ly;
			public List<string[]> lz;
		}
		private sealed class RRR
		{
			public string ma;
			public string mb;
			public string C;
			public Func<ConditionCollection, bool> mc;
			public Func<ConditionCollection, bool> md;
			public RRR()
			{
			}
			/// <summary>
			/// A needs the NNS.A, OTR.B and JNS.A values to match, while B drops the NNS.A test. So
			/// two collections that differ only in NNS.A can both pass B, but at most one of them
			/// passes A for a given ma.
			/// </summary>
			internal bool A(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(NNS.A(e))), KTR.A(XVR.A(this.ma))) && IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.mb))) && IVR.A(JNS.A(e), this.C);
			}
			internal bool B(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.mb))) && IVR.A(JNS.A(e), this.C);
			}
		}
		private sealed class SRR
		{
			public string[] me;
			public int mf;
			public Func<IndexCode, bool> mg;
			public SRR()
			{
			}
			/// <summary>
			/// Reads me[mf] on each call, as IRR does, so mf must be a valid index of me when the
			/// predicate runs.
			/// </summary>
			internal bool A(Pelralix.TradeTiger.Global.IndexCode e)
			{
				return IVR.A(PTS.A(e), this.me[this.mf]);
			}
		}
		private sealed class TRR
		{
			public string[] mh;
			public string mi;
			public Func<ConditionCollection, bool> mj;
			public TRR()
			{
			}
			internal bool A(ConditionCollection e)
			{
				// Passes when NNS.A matches mh[0] and either OTR.B or APS.A matches mi; mh needs
				// at least one element.
				return IVR.A(KTR.A(XVR.A(NNS.A(e))), KTR.A(XVR.A(this.mh[0]))) && (IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.mi))) || IVR.A(KTR.A(XVR.A(APS.A(e))), KTR.A(XVR.A(this.mi))));
			}
		}
		private sealed class URR
		{
			public string[] mk;
			public string ml;
			public Func<ConditionCollection, bool> mm;
			public Func<ConditionCollection, bool> mn;
			public URR()
			{
			}
			internal bool A(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(NNS.A(e))), KTR.A(XVR.A(this.mk[0]))) && (IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.ml))) || IVR.A(KTR.A(XVR.A(APS.A(e))), KTR.A(XVR.A(this.ml))));
			}
			internal bool B(ConditionCollection e)
			{
				// B ignores NNS.A and APS.A and checks only OTR.B against ml.
				return IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.ml)));
			}
		}
		private sealed class VRR
		{
			public string mo;
			public string[] mp;
			public Func<ConditionCollection, bool> mq;
			public VRR()
			{
			}
			internal bool A(ConditionCollection e)
			{
				// Same test as TRR.A with the order swapped: the OTR.B or APS.A check runs first,
				// and mp[0] is read only when it holds.
				return (IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.mo))) || IVR.A(KTR.A(XVR.A(APS.A(e))), KTR.A(XVR.A(this.mo)))) && IVR.A(KTR.A(XVR.A(NNS.A(e))), KTR.A(XVR.A(this.mp[0])));
			}
		}
		private sealed class WRR
		{
			public Study mr;
			public WRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.mr));
			}
		}
		private sealed class XRR
		{
			public Study ms;
			public XRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.ms));
			}
		}
		private sealed class YRR
		{
			public Study mt;
			public YRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.mt));
			}
			internal bool B(Study e)
			{
				// B also requires HUR.A to match, so a study with the same name but a different
				// HUR.A passes A and fails B.
				return IVR.A(ZUR.A(e), ZUR.A(this.mt)) && IVR.A(HUR.A(e), HUR.A(this.mt));
			}
		}
		private sealed class ZRR
		{
			public Study mu;
			public ZRR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.mu));
			}
		}
		private sealed class ASR
		{
			public Condition mv;
			public ASR()
			{
			}
			internal bool A(Study e)
			{
				// All three tests must hold and are checked in order: JUR.A equal to
				// leftOperations' with ==, QUR.A on the names, then IVR.A on HUR.A against OUR.B
				// of mv.
				return JUR.A(e) == JUR.A(ScannerConditionDetWnd.leftOperations) && QUR.A(ZUR.A(e), ZUR.A(KUR.A(this.mv))) && IVR.A(HUR.A(e), OUR.B(this.mv));
			}
		}
		private sealed class BSR
		{
			public Study mw;
			public BSR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.mw));
			}
		}
		private sealed class CSR
		{
			public ScannerConditionDetWnd mx;
			public KeyEventArgs my;
			public CSR()
			{
			}
			internal bool A(ConditionSet e)
			{
				// The set overload compares with ep.Text, the collection overload with the text of
				// the key event's TextBox, and B with er.Text.
				return IVR.A(KTR.A(XVR.A(ITR.B(e))), KTR.A(XVR.A(this.mx.ep.Text)));
			}
			internal bool A(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(BVR.A(HOS.A((TextBox)RAS.A(this.my))))));
			}
			internal bool B(ConditionCollection e)
			{
				return IVR.A(KTR.A(XVR.A(OTR.B(e))), KTR.A(XVR.A(this.mx.er.Text)));
			}
		}
		private sealed class FSR
		{
			public Study nb;
			public FSR()
			{
			}
			internal bool A(Study e)
			{
				return IVR.A(ZUR.A(e), ZUR.A(this.nb));
			}
		}
		private sealed class GSR
		{
			public Condition nc;
			public Func<Study, bool> nd;
			public GSR()
			{
			}
			internal bool A(Study e)
			{
				// JUR.A is compared with == against KUR.A of nc, and the QUR.A name test runs only
				// when that holds.
				return JUR.A(e) == JUR.A(KUR.A(this.nc)) && QUR.A(ZUR.A(e), ZUR.A(KUR.A(this.nc)));
			}
			internal bool B(Study e)
			{
				// The study name and the condition's name both go through XVR and are trimmed
				// before they are compared.
				return IVR.A(KTR.A(XVR.A(ZUR.A(e))), KTR.A(XVR.A(ZUR.A(KUR.A(this.nc)))));
			}
		}
		private sealed class HSR
		{
			public Study ne;
			public HSR()
			{
			}
			internal bool A(Study e)
			{
				// Same single-Study name match as the other holder classes, through IVR.A.
				return IVR.A(ZUR.A(e), ZUR.A(this.ne));
			}
		}
	}
}
