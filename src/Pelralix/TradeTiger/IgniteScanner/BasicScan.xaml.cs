/*
 * Drives a scan-conditions editor control: it dispatches delete and save requests for scans,
 * starts scan runs on a background worker, and keeps the conditions grid (fi), the index selection
 * and the state of many controls in step with the item chosen in the tree. Tree selections go
 * through TreeViewMain_SelectedItemChanged, which loads a chosen ConditionCollection into the
 * editor, empties it for other values, or rebuilds the conditions of dr when nothing is selected.
 * The collection loaded last is stored in dr. The isModify and IsMentor flags switch between
 * editing and fresh-build behaviour. Several methods catch exceptions and pass a message built
 * from the exception to KVR.A instead of rethrowing.
 */
namespace Pelralix.TradeTiger.IgniteScanner
{
	using A;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Grid;
	using Pelralix.TradeTiger.CustomMessageBox;
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Global.UAT;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Threading;

	public partial class ScannerConditionDetWnd : UserControl
	{
		/// <summary>
		/// Packs the scan fields and this control into a CRR, hands request.A to JDS.A with
		/// DispatcherPriority.Normal, and returns whatever request.lf holds afterwards. Because lf
		/// starts as null, null comes back both when the dispatched step leaves it unset and when
		/// an exception is caught and logged.
		/// </summary>
		public ConditionSet DeleteScan(string scanId, string scanName, string tradeType, string updatedTime)
		{
			CRR scan = new CRR();
			scan.kw = scanId;
			scan.kx = updatedTime;
			scan.ky = tradeType;
			scan.kz = scanName;
			scan.la = this;
			try
			{
				DRR request = new DRR();
				request.lg = scan;
				request.lf = null;
				// The value returned by JDS.A is not used; the result is read only from
				// request.lf.
				object obj = JDS.A(CYR.B(this), DispatcherPriority.Normal, new ThreadStart(request.A));
				return request.lf;
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(19642) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
			}
			return null;
		}
		/// <summary>
		/// Saves a scan on the UI dispatcher and then refreshes igMain. For non-mentor users it
		/// also runs a second dispatched step, updates OnScanRunRequest, and sends a usage record. The usage
		/// record has its own try block, so a tracking failure never loses the saved set that is
		/// returned.
		/// </summary>
		public ConditionSet AddScannCond(string scanId, string scName, string ttType, string updateTime)
		{
			// The ERR built here is reached again through request.lk, both for the second
			// dispatched step and for the usage record.
			ERR scan = new ERR();
			scan.lh = scanId;
			scan.B = updateTime;
			scan.C = scName;
			scan.D = ttType;
			scan.li = this;
			try
			{
				FRR request = new FRR();
				request.lk = scan;
				request.lj = null;
				object obj = JDS.A(CYR.B(this), DispatcherPriority.Normal, new ThreadStart(request.A));
				TOS.A(igMain);
				if (!this.IsMentor)
				{
					// This second dispatch runs the A method of the ERR itself, not the FRR's A.
					object obj2 = JDS.A(CYR.B(this), DispatcherPriority.Normal, new ThreadStart(request.lk.A));
					if (this.OnScanRunRequest != null)
					{
						// Only the scan ID comes from the request. The name and trade type are
						// read from dk through OTR.B and NNS.A, so a listener gets dk's values
						// rather than the scName and ttType arguments.
						SOS.A(this.OnScanRunRequest, request.lk.lh, OTR.B(this.dk), NNS.A(this.dk));
					}
					try
					{
						UATScanner_Data uATScanner_Data = KNS.A();
						uATScanner_Data.ScanID = request.lk.lh;
						// Predefined is chosen by testing INS.A(id, 0, 2) against a fixed string
						// with JTR.A and storing one of two fixed values. RunScan repeats the same
						// test.
						uATScanner_Data.Predefined = ((JTR.A(INS.A(request.lk.lh, 0, 2), USR.A(19467)) ? USR.A(19488) : USR.A(19477)));
						uATScanner_Data.Status = USR.A(20036);
						// Access passes when VMS.A() holds or UserInfo.DicModule grants
						// IGNITE_SCANNER. The same test picks the filter in RaiseTreeItemEvent.
						uATScanner_Data.IsIgniteUser = VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_SCANNER);
						uATScanner_Data.TimeFrame = ROS.A(this.dk);
						uATScanner_Data.IsAllCriteria = UMS.A(this.dk);
						uATScanner_Data.ScanName = OTR.B(this.dk);
						uATScanner_Data.TradeType = NNS.A(this.dk);
						uATScanner_Data.LstConditions = XDS.A();
						// Each condition in dk becomes one string built by XES.A from five parts.
						// Two values taken from the condition sit on either side of the comparison
						// operator from RUR.B, with the same separator string between each pair.
						IEnumerator<Condition> enumerator = XNS.A(TTR.B(this.dk));
						try
						{
							while (CUR.A(enumerator))
							{
								Condition obj3 = WNS.A(enumerator);
								QKS.A(uATScanner_Data.LstConditions, XES.A(new string[]
								{
									ZUR.A(KUR.A(obj3)),
									USR.A(15927),
									RKS.A(RUR.B(obj3)),
									USR.A(15927),
									ZUR.A(IUR.A(obj3))
								}));
							}
						}
						finally
						{
							// Disposing through BUR.A in finally releases the enumerator even when
							// building a condition string throws.
							if (enumerator != null)
							{
								BUR.A(enumerator);
							}
						}
						HDS.A(uATScanner_Data);
					}
					catch (Exception ex)
					{
						KVR.A(GeneralEvents.Reference, this, USR.A(20043) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
					}
				}
				ConditionSet result = request.lj;
				return result;
			}
			catch (Exception ex2)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(20168) + NVR.A(ex2) + USR.A(361) + MVR.A(ex2) + USR.A(16256));
			}
			return null;
		}
		/// <summary>
		/// Clears mentor mode before any other step, so the rest of the screen treats this run as a
		/// normal user scan. The background worker is started only when it is idle; if a scan is
		/// already running, no second run is queued, but OnScanRunRequest is still updated and usage is still
		/// reported.
		/// </summary>
		public void RunScan(string scanID, string scanName, string tradeType)
		{
			this.IsMentor = false;
			// fk is selected before the worker check, so it changes even when a run is already in
			// progress.
			this.fk.IsSelected = true;
			if (!this.backgroundWorker1.IsBusy)
			{
				this.backgroundWorker1.RunWorkerAsync();
				// ge is made visible only together with a new run.
				// TreeViewMain_SelectedItemChanged collapses it again and cancels a busy worker.
				this.ge.Visibility = Visibility.Visible;
			}
			if (this.OnScanRunRequest != null)
			{
				SOS.A(this.OnScanRunRequest, scanID, scanName, tradeType);
			}
			// Unlike AddScannCond, this record carries no time frame, name, trade type or
			// conditions. It is not inside a try block, so a failure here reaches the caller.
			UATScanner_Data uATScanner_Data = KNS.A();
			uATScanner_Data.ScanID = scanID;
			uATScanner_Data.Predefined = ((JTR.A(INS.A(scanID, 0, 2), USR.A(19467)) ? USR.A(19488) : USR.A(19477)));
			uATScanner_Data.Status = USR.A(20036);
			uATScanner_Data.IsIgniteUser = VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_SCANNER);
			HDS.A(uATScanner_Data);
		}
		/// <summary>
		/// Walks the condition sets of igMain in order. For the first set holding a collection that
		/// passes the filter for the user's access level, it hands eh and an event argument with
		/// that collection as NewValue to HNS.A. If no set matches, it calls UOS.A with nulls and
		/// shows an information message.
		/// </summary>
		public void RaiseTreeItemEvent()
		{
			try
			{
				DYR.A(this.eh, true);
				DYR.A(this.ei, true);
				bool flag = false;
				IEnumerator<ConditionSet> enumerator = CMS.A(DMS.A(igMain));
				try
				{
					while (CUR.A(enumerator))
					{
						ConditionSet obj = BMS.A(enumerator);
						ConditionCollection obj2 = null;
						// Users passing the access test filter with c.hs.A and others with c.hs.B.
						// Only the first matching collection of a set is taken.
						if (VMS.A() || ZVR.A(UserInfo.DicModule, Constants.eAccessModule.IGNITE_SCANNER))
						{
							obj2 = ULS.A(obj).Where(new Func<ConditionCollection, bool>(c.hs.A)).FirstOrDefault<ConditionCollection>();
						}
						else
						{
							obj2 = ULS.A(obj).Where(new Func<ConditionCollection, bool>(c.hs.B)).FirstOrDefault<ConditionCollection>();
						}
						if (obj2 != null)
						{
							flag = true;
							RoutedPropertyChangedEventArgs<object> routedPropertyChangedEventArgs = new RoutedPropertyChangedEventArgs<object>(null, obj2);
							HNS.A(this, this.eh, routedPropertyChangedEventArgs);
							// Stopping here means sets after the first match are never examined.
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
				// flag stays false when igMain yields no sets or when no set has a matching
				// collection.
				if (!flag)
				{
					UOS.A(this, null, null);
					CustomMessageBox.MessageBoxResult messageBoxResult = OZR.A(USR.A(20197), PZR.A(), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
				}
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(20308) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
			}
		}
		/// <summary>
		/// Handles three cases. A ConditionCollection is loaded into the editor, any other non-null
		/// value empties the grid and resets controls, and a null e or NewValue rebuilds dr's
		/// conditions into new Condition objects. A busy background worker is cancelled first. ee
		/// is selected at the end of every path except the early return and a caught exception.
		/// </summary>
		private void TreeViewMain_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			try
			{
				this.ge.Visibility = Visibility.Collapsed;
				if (this.backgroundWorker1.IsBusy)
				{
					this.backgroundWorker1.CancelAsync();
				}
				IEnumerator<Condition> enumerator;
				if (e != null && e.NewValue != null)
				{
					GRR selection = new GRR();
					selection.ll = (e.NewValue as ConditionCollection);
					if (selection.ll != null)
					{
						this.SelectIndexes(MNS.A(selection.ll));
						// When VMS.A() is false and JNS.A of the collection matches a fixed
						// string, the method returns once indexes are selected. Nothing else is
						// loaded, dr is not updated and ee is not selected.
						if (!VMS.A() && JTR.A(JNS.A(selection.ll), USR.A(19472)))
						{
							return;
						}
						DPS.A(selection.ll, true);
						if (this.ev.Visibility == Visibility.Collapsed)
						{
							this.ev.Visibility = Visibility.Visible;
						}
						if (this.ex.Visibility == Visibility.Collapsed)
						{
							this.ex.Visibility = Visibility.Visible;
						}
						if (this.fa.Visibility == Visibility.Collapsed)
						{
							this.fa.Visibility = Visibility.Visible;
						}
						// A null from ROS.A gets a fixed default written onto the collection
						// through BOS.A, so the collection itself changes, not only
						// cmbBarFromDateAxis.
						if (ROS.A(selection.ll) == null)
						{
							BOS.A(selection.ll, USR.A(17895));
							CPS.A(this.cmbBarFromDateAxis, ROS.A(selection.ll));
						}
						else
						{
							CPS.A(this.cmbBarFromDateAxis, ROS.A(selection.ll));
						}
						try
						{
							enumerator = XNS.A(TTR.B(selection.ll));
							try
							{
								while (CUR.A(enumerator))
								{
									Condition condition = WNS.A(enumerator);
									// Only when FVR.A holds for KOS.A and fails for OUR.B is the
									// OUR.B value applied through AVR.B and IUR.A's value reset
									// from HUR.A.
									if (FVR.A(KOS.A(condition)))
									{
										if (!FVR.A(OUR.B(condition)))
										{
											AVR.B(condition, OUR.B(condition));
											GUR.A(IUR.A(condition), HUR.A(IUR.A(condition)));
										}
									}
									ComparisionOperator comparisionOperator = RUR.B(condition);
									// When QUR.A holds for the operator's name and OUR.B's string,
									// the operator is replaced by parsing that string. A string
									// that names no ComparisionOperator member makes Enum.Parse
									// throw, and the remaining conditions are then skipped.
									if (QUR.A(comparisionOperator.ToString(), OUR.B(condition)))
									{
										MUR.B(condition, (ComparisionOperator)Enum.Parse(typeof(ComparisionOperator), OUR.B(condition)));
									}
									D(condition);
								}
							}
							finally
							{
								if (enumerator != null)
								{
									BUR.A(enumerator);
								}
							}
						}
						catch (Exception ex)
						{
							// This catch covers only the condition loop, so the rest of the
							// loading still runs after a failure in it.
							KVR.A(GeneralEvents.Reference, this, USR.A(20357) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
						}
						DYR.A(this.ev, true);
						DYR.A(this.ex, true);
						DYR.A(this.fa, true);
						DYR.A(this.ew, false);
						DYR.A(this.fb, false);
						this.EnableButton(true);
						DYR.A(this.fc, false);
						PMS.A(this.fj, false);
						DYR.A(this.fj, false);
						// Storing the collection in dr lets a later call with no selection rebuild
						// its conditions.
						dr = selection.ll;
						BPS.A(dr);
						DYR.A(this.eq, false);
						DYR.A(this.ep, false);
						IMS.A(this.eq, APS.A(selection.ll));
						dh = JNS.A(selection.ll);
						di = OTR.B(selection.ll);
						dj = NNS.A(selection.ll);
						// et and eu get opposite values. Negating this bool? cannot give null
						// because it is built from a plain bool.
						bool? meetAll = new bool?(UMS.A(selection.ll));
						TMS.A(this.et, meetAll);
						TMS.A(this.eu, !meetAll);
						if (NNS.A(selection.ll) != null)
						{
							// ep is changed only when QUR.A holds for the collection's trade type
							// and ep's, both passed through XVR.A and KTR.A. The new item is the
							// first set in igMain that selection.A accepts.
							if (QUR.A(KTR.A(XVR.A(NNS.A(selection.ll))), KTR.A(XVR.A(RCS.A(this.ep)))))
							{
								LBS.A(this.ep, DMS.A(igMain).FirstOrDefault(new Func<ConditionSet, bool>(selection.A)));
							}
						}
						if (!this.IsMentor)
						{
							// For non-mentor users, ex is turned off when GVR.A holds for the
							// collection's name and a fixed string.
							if (GVR.A(KTR.A(OTR.B(selection.ll)), USR.A(32)))
							{
								DYR.A(this.ex, false);
							}
						}
						this.fi.ItemsSource = TTR.B(dr);
					}
					else
					{
						this.fi.ItemsSource = WTR.A();
						YOS.A();
						ZOS.A(this.eq);
						YWR.A(this.ep, -1);
						DYR.A(this.ev, false);
						DYR.A(this.ex, false);
						DYR.A(this.fa, false);
						DYR.A(this.ew, false);
					}
				}
				else
				{
					YOS.A();
					// New Condition objects collect in conditions. The grid first gets an empty
					// list and receives conditions only after the loop ends, so an exception in
					// the loop leaves it empty.
					ObservableCollection<Condition> conditions = WTR.A();
					this.fi.ItemsSource = WTR.A();
					enumerator = XNS.A(TTR.B(dr));
					try
					{
						while (CUR.A(enumerator))
						{
							HRR current = new HRR();
							current.lm = WNS.A(enumerator);
							Condition condition2 = XOS.A();
							// Each copy gets new Study objects. Their study types are found by
							// current.A in ConditionManager.ConditionList and by current.B in
							// GeneralList; FirstOrDefault leaves the default StudyType when
							// nothing matches.
							StudyType studyType = ConditionManager.ConditionList.Where(new Func<Study, bool>(current.A)).Select(new Func<Study, StudyType>(c.hs.avs)).FirstOrDefault<StudyType>();
							Condition condition3 = condition2;
							Study study2 = new Study();
							CVR.A(study2, XUR.A(current.lm));
							AWR.A(study2, studyType);
							YUR.B(condition3, study2);
							WUR.B(condition2, XUR.A(current.lm));
							StudyType studyType2 = ConditionManager.GeneralList.Where(new Func<Study, bool>(current.B)).Select(new Func<Study, StudyType>(c.hs.avt)).FirstOrDefault<StudyType>();
							Condition condition4 = condition2;
							Study study3 = new Study();
							CVR.A(study3, UUR.A(current.lm));
							AWR.A(study3, studyType2);
							VUR.B(condition4, study3);
							TUR.B(condition2, UUR.A(current.lm));
							SUR.B(condition2, OUR.B(current.lm));
							GUR.A(IUR.A(condition2), HUR.A(IUR.A(current.lm)));
							WOS.A(condition2);
							UTR.A(conditions, condition2);
							D(condition2);
						}
					}
					finally
					{
						if (enumerator != null)
						{
							BUR.A(enumerator);
						}
					}
					this.fi.ItemsSource = conditions;
					DYR.A(this.ew, true);
				}
				this.ee.IsSelected = true;
			}
			catch (Exception ex2)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(20357) + NVR.A(ex2) + USR.A(361) + MVR.A(ex2) + USR.A(16256));
			}
		}
		/// <summary>
		/// Converts a comma-separated list of index codes into selections, then rebinds chkCmbIndices's and
		/// gh's EditValue two-way to that selection. Codes with no match in dv are added as null.
		/// The existing binding is cleared first, so the rebind starts from the new list.
		/// </summary>
		private void SelectIndexes(string val)
		{
			try
			{
				if (QUR.A(val, USR.A(16887)))
				{
					IRR selection = new IRR();
					QPS.A(PPS.A(this));
					selection.ln = YHS.A(val, new char[]
					{
						','
					});
					selection.lo = 0;
					while (selection.lo < selection.ln.Length)
					{
						OPS.A(PPS.A(this), this.lstIndices.FirstOrDefault(new Func<Pelralix.TradeTiger.Global.IndexCode, bool>(selection.A)));
						selection.lo++;
					}
					NPS.A(this.chkCmbIndices, BaseEdit.EditValueProperty);
					Binding binding = MPS.A();
					KPS.A(binding, LPS.A(this));
					IPS.A(binding, JPS.A(USR.A(20436), new object[0]));
					HPS.A(binding, BindingMode.TwoWay);
					GPS.A(binding, UpdateSourceTrigger.PropertyChanged);
					// The same Binding instance is applied to chkCmbIndicesFilter as well, so both
					// editors are bound to one source property.
					BindingExpressionBase bindingExpressionBase = FPS.A(this.chkCmbIndices, BaseEdit.EditValueProperty, binding);
					BindingExpressionBase bindingExpressionBase2 = FPS.A(this.chkCmbIndicesFilter, BaseEdit.EditValueProperty, binding);
				}
				else
				{
					// When QUR.A fails for the input, chkCmbIndices goes through QNS.A and PNS.A,
					// the same pair BuildNew ends with.
					QNS.A(this.chkCmbIndices);
					PNS.A(this.chkCmbIndices);
				}
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(20467) + BVR.A(ex));
			}
		}
		private void btnBuildNew_Click(object sender, RoutedEventArgs e)
		{
			this.BuildNew();
		}
		/// <summary>
		/// A Yes/No prompt appears when FYR.A holds for fj, the user is not a mentor, and the grid
		/// holds at least one condition, FVR.A fails for eq's value, or UAS.A(ep) is zero or more.
		/// No or None keeps the editor as it was, though isModify has already been set false.
		/// </summary>
		public void BuildNew()
		{
			this.isModify = false;
			if (FYR.A(this.fj) && !this.IsMentor && ((ANS.A(this.fi) != null && STR.A((ObservableCollection<Condition>)ANS.A(this.fi)) > 0) || (!FVR.A(HOS.A(this.eq)) || UAS.A(this.ep) >= 0)))
			{
				CustomMessageBox.MessageBoxResult messageBoxResult = OZR.A(USR.A(20482), OVR.A(USR.A(20605), PZR.A()), CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.None);
				if (messageBoxResult == CustomMessageBox.MessageBoxResult.No || messageBoxResult == CustomMessageBox.MessageBoxResult.None)
				{
					return;
				}
			}
			bool b = WBS.A(this.ep);
			this.ev.Visibility = Visibility.Collapsed;
			this.ex.Visibility = Visibility.Collapsed;
			DYR.A(this.ey, false);
			this.fa.Visibility = Visibility.Collapsed;
			this.EnableButton(true);
			DYR.A(this.fc, true);
			PMS.A(this.fj, true);
			DYR.A(this.fj, true);
			YWR.A(this.cmbBarFromDateAxis, 7);
			IMS.A(this.eq, string.Empty);
			DYR.A(this.eq, true);
			DYR.A(this.ei, true);
			DYR.A(this.ez, false);
			DYR.A(this.fb, false);
			LBS.A(this.ep, null);
			DYR.A(this.ep, true);
			LBS.A(this.fd, null);
			LBS.A(this.fg, null);
			// fg is cleared through LBS.A and then given cy through HMS.A.
			HMS.A(this.fg, this.cy);
			LBS.A(this.fe, null);
			DYR.A(this.eh, true);
			TMS.A(this.et, new bool?(true));
			YOS.A();
			this.ClearConditions();
			DYR.A(this.ew, false);
			QNS.A(this.chkCmbIndices);
			PNS.A(this.chkCmbIndices);
		}
		private void ClearConditions()
		{
			this.fi.ItemsSource = WTR.A();
		}
		/// <summary>
		/// Asks for confirmation. Only Yes empties the grid and passes false to DYR.A for ez and
		/// ew. Unlike BuildNew, it leaves the indexes and the other inputs untouched.
		/// </summary>
		private void btnClearAll_Click(object sender, RoutedEventArgs e)
		{
			CustomMessageBox.MessageBoxResult messageBoxResult = OZR.A(USR.A(20626), PZR.A(), CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.None);
			if (messageBoxResult == CustomMessageBox.MessageBoxResult.No || messageBoxResult == CustomMessageBox.MessageBoxResult.None)
			{
				return;
			}
			DYR.A(this.ez, false);
			DYR.A(this.ew, false);
			this.ClearConditions();
		}
		/// <summary>
		/// Acts only for mentors, when UAS.A(ep) is above -1 and GZR.A(er) is not null. It takes
		/// the first set in igMain accepted by ValidateIsGreaterthanOpLoadedUseClosingData1 and the
		/// first collection in it accepted by ValidateIsGreaterthanOpLoadedUseClosingData. A match
		/// loads the editor and sets isModify true; no match empties the grid and turns off ey, ew
		/// and ez.
		/// </summary>
		private void CmbScanName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (this.IsMentor)
				{
					if (UAS.A(this.ep) > -1)
					{
						if (GZR.A(this.er) != null)
						{
							DYR.A(this.ew, false);
							ConditionSet obj = DMS.A(igMain).FirstOrDefault(new Func<ConditionSet, bool>(this.ValidateIsGreaterthanOpLoadedUseClosingData1));
							ConditionCollection cond = null;
							cond = ULS.A(obj).FirstOrDefault(new Func<ConditionCollection, bool>(this.ValidateIsGreaterthanOpLoadedUseClosingData));
							if (cond != null)
							{
								ConditionCollection copy = SPS.A(cond);
								this.SelectIndexes(MNS.A(cond));
								// The grid gets the conditions of SPS.A's result rather than
								// cond's, while the indexes and the et/eu state come from cond.
								this.fi.ItemsSource = TTR.B(copy);
								bool? meetAll = new bool?(UMS.A(cond));
								this.et.IsChecked = meetAll;
								this.eu.IsChecked = !meetAll;
								this.fi.IsEnabled = true;
								this.fc.IsEnabled = true;
								this.fj.IsEnabled = true;
								PMS.A(this.fj, true);
								this.ey.IsEnabled = true;
								this.ew.IsEnabled = true;
								this.ez.IsEnabled = true;
								this.isModify = true;
								// When FVR.A holds for ROS.A(cond), USR.A(17895) is used instead.
								// TreeViewMain_SelectedItemChanged stores the same string when
								// ROS.A is null.
								if (!FVR.A(ROS.A(cond)))
								{
									HMS.A(this.cmbBarFromDateAxis, ROS.A(cond));
								}
								else
								{
									HMS.A(this.cmbBarFromDateAxis, USR.A(17895));
								}
							}
							else
							{
								this.fi.ItemsSource = WTR.A();
								this.ey.IsEnabled = false;
								this.ew.IsEnabled = false;
								this.ez.IsEnabled = false;
								this.fc.IsEnabled = true;
								this.fi.IsEnabled = true;
								this.fj.IsEnabled = true;
								PMS.A(this.fj, true);
								this.fd.IsEnabled = true;
								this.fg.IsEnabled = true;
								this.fe.IsEnabled = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				KVR.A(GeneralEvents.Reference, this, USR.A(20701) + NVR.A(ex) + USR.A(361) + MVR.A(ex) + USR.A(16256));
			}
		}
		private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}
	}
}
