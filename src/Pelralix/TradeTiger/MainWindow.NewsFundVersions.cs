/*
 * Eight methods compute one long each from the news stores: four read the value collection
 * obtained for HeckylDataStore.NCDicNewsData and four the one for BCDicNewsData. Each method
 * flattens every collection in that value collection into one list. It then keeps either News
 * items or OtherNews items that pass a predicate, sorts them descending by one key, projects a
 * second long, and drops repeats. The result is OHDB.A of that list at index 0 when PHDB.A of it
 * is positive, and 0 otherwise or on any exception. No method takes arguments, and the only state
 * they write is the set of delegate fields under MainWindow.c, which are filled on first use and
 * reused afterwards.
 */
using A;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// The result is 0 both when PHDB.A of the query result is not positive and when any step
		/// throws, so callers cannot tell an empty store from a failure by the value alone.
		/// </summary>
		public long NCNewsVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				// Every value here is a separate ObservableCollection, and all of them are merged,
				// so items stored under different dictionary keys compete for the same first
				// position.
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.NCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				// The selector delegate is built only while bsv is still null and is then stored
				// there, so later calls reuse the same instance instead of allocating a new one.
				if ((selector = MainWindow.c.bsv) == null)
				{
					selector = (MainWindow.c.bsv = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.C));
				}

				// Reading inside out: SelectMany flattens the collections, ToList takes a
				// snapshot, OfType<News> drops other types and nulls, OrderByDescending sorts by
				// bnr.A (stable, so ties keep their flattened order), Select takes bnr.B, and
				// Distinct keeps each value's first occurrence. For example, selected values 7, 7,
				// 5 in sorted order become [7, 5]. Because the key and the projection are
				// different members, the first entry belongs to the item with the largest key,
				// which need not be the largest value.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<News, long>(Enumerable.OrderByDescending<News, long>(Enumerable.OfType<News>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.bsw ?? (MainWindow.c.bsw = new Func<News, long>(MainWindow.c.bnr.A))), MainWindow.c.bsx ?? (MainWindow.c.bsx = new Func<News, long>(MainWindow.c.bnr.B)))));
				// Only a positive PHDB.A result leads to reading index 0; otherwise OHDB.A is
				// never called.
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(151935);
					// NOV.A takes its argument by ref, which needs a variable, so the value is
					// first copied into num. The returned result comes from a second OHDB.A call,
					// so any change NOV.A makes to num does not reach the caller.
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					// The empty branch passes a different ADU.A string to D and returns 0.
					WBU.A().D(ADU.A(151970));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152007);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				// An exception from any step ends up here, including one raised if a source
				// collection changes while SelectMany enumerates it. The text from SDU.A and the
				// ADU.A string are combined by EJU.A and passed to F.
				logger.F(EJU.A(text, arg));
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// Same pipeline as NCNewsVersion but over BCDicNewsData, with its own delegate fields bsy,
		/// bsz and bta. The key and projection members here are C and D rather than A and B, so the
		/// two methods need not sort or select the same way.
		/// </summary>
		public long BCNewsVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.BCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.bsy) == null)
				{
					selector = (MainWindow.c.bsy = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.D));
				}

				// The first list entry is the projected value of the News item with the largest C
				// key, after Distinct has removed any repeats.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<News, long>(Enumerable.OrderByDescending<News, long>(Enumerable.OfType<News>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.bsz ?? (MainWindow.c.bsz = new Func<News, long>(MainWindow.c.bnr.C))), MainWindow.c.bta ?? (MainWindow.c.bta = new Func<News, long>(MainWindow.c.bnr.D)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152068);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152103));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152140);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				// Failures return 0 here just as an empty result does.
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// Unlike the News methods, this one keeps OtherNews items and filters them with bnr.A
		/// before sorting, so only accepted items contribute.
		/// </summary>
		public long NCEventsVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.NCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btb) == null)
				{
					selector = (MainWindow.c.btb = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.E));
				}

				// The predicate bnr.A is applied before sorting, bnr.oyh gives the sort key, and
				// bnr.B gives the selected value. For example, if three items pass with keys 30,
				// 20, 10 and selected values 4, 9, 4, the ordered projection is 4, 9, 4, Distinct
				// leaves [4, 9], and index 0 holds 4.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.btc ?? (MainWindow.c.btc = new Func<OtherNews, bool>(MainWindow.c.bnr.A))), MainWindow.c.btd ?? (MainWindow.c.btd = new Func<OtherNews, long>(MainWindow.c.bnr.oyh))), MainWindow.c.bte ?? (MainWindow.c.bte = new Func<OtherNews, long>(MainWindow.c.bnr.B)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152203);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152240));
					// With no items left after the filter, this branch runs and the method returns
					// 0.
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152279);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// BCDicNewsData counterpart of NCEventsVersion. Its predicate is bnr.oyi instead of bnr.A,
		/// so the two methods may accept different items even from identical stores.
		/// </summary>
		public long BCEventsVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.BCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btf) == null)
				{
					selector = (MainWindow.c.btf = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.F));
				}

				// Where runs after OfType, so the predicate only ever receives non-null OtherNews
				// instances. Keys come from bnr.C and values from bnr.D.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.btg ?? (MainWindow.c.btg = new Func<OtherNews, bool>(MainWindow.c.bnr.oyi))), MainWindow.c.bth ?? (MainWindow.c.bth = new Func<OtherNews, long>(MainWindow.c.bnr.C))), MainWindow.c.bti ?? (MainWindow.c.bti = new Func<OtherNews, long>(MainWindow.c.bnr.D)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152344);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152381));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152420);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				// The catch path returns 0 after reporting through F, as in the other methods.
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// Same OtherNews pipeline over NCDicNewsData, with predicate bnr.oyj and key and
		/// projection members E and F, cached in btj through btm.
		/// </summary>
		public long NCStakeBSVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.NCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btj) == null)
				{
					selector = (MainWindow.c.btj = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.G));
				}

				// ToList forces the flattening to finish before filtering starts, so the source
				// collections are enumerated once per call and every later stage works on that
				// snapshot.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.btk ?? (MainWindow.c.btk = new Func<OtherNews, bool>(MainWindow.c.bnr.oyj))), MainWindow.c.btl ?? (MainWindow.c.btl = new Func<OtherNews, long>(MainWindow.c.bnr.E))), MainWindow.c.btm ?? (MainWindow.c.btm = new Func<OtherNews, long>(MainWindow.c.bnr.F)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152485);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					// Reached when no OtherNews item passes bnr.oyj, or when PHDB.A gives no
					// positive value for the list.
					WBU.A().D(ADU.A(152526));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152569);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// BCDicNewsData counterpart of NCStakeBSVersion, with predicate bnr.oyk and key and
		/// projection members G and H, cached in btn through btq.
		/// </summary>
		public long BCStakeBSVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.BCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btn) == null)
				{
					selector = (MainWindow.c.btn = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.H));
				}

				// Because Distinct runs after sorting, duplicate projected values cannot change
				// which value comes first; they only shorten the list.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.bto ?? (MainWindow.c.bto = new Func<OtherNews, bool>(MainWindow.c.bnr.oyk))), MainWindow.c.btp ?? (MainWindow.c.btp = new Func<OtherNews, long>(MainWindow.c.bnr.G))), MainWindow.c.btq ?? (MainWindow.c.btq = new Func<OtherNews, long>(MainWindow.c.bnr.H)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152638);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152679));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152722);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				result = 0L;
			}
			return result;
		}

		public long NCFundVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.NCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btr) == null)
				{
					selector = (MainWindow.c.btr = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.I));
				}

				// Ties on the bnr.I key keep the order the items had after flattening, so which
				// tied item comes first depends on how the dictionary enumerates its values.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.bts ?? (MainWindow.c.bts = new Func<OtherNews, bool>(MainWindow.c.bnr.oyl))), MainWindow.c.btt ?? (MainWindow.c.btt = new Func<OtherNews, long>(MainWindow.c.bnr.I))), MainWindow.c.btu ?? (MainWindow.c.btu = new Func<OtherNews, long>(MainWindow.c.bnr.J)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152791);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152826));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152863);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				// As elsewhere, a thrown exception yields 0 rather than propagating to the caller.
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// BCDicNewsData counterpart of NCFundVersion, with predicate bnr.oym and key and
		/// projection members K and L, cached in btv through bty.
		/// </summary>
		public long BCFundVersion()
		{
			long result;
			try
			{
				List<long> source = RHDB.A();
				Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection newsCollections = QHDB.A(HeckylDataStore.BCDicNewsData);
				Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>> selector;
				if ((selector = MainWindow.c.btv) == null)
				{
					selector = (MainWindow.c.btv = new Func<ObservableCollection<NewsDataStore>, IEnumerable<NewsDataStore>>(MainWindow.c.bnr.J));
				}

				// Sorting is descending by bnr.K, so index 0 holds the bnr.L value of the accepted
				// item with the largest key.
				source = Enumerable.ToList<long>(Enumerable.Distinct<long>(Enumerable.Select<OtherNews, long>(Enumerable.OrderByDescending<OtherNews, long>(Enumerable.Where<OtherNews>(Enumerable.OfType<OtherNews>(Enumerable.ToList<NewsDataStore>(Enumerable.SelectMany<ObservableCollection<NewsDataStore>, NewsDataStore>(newsCollections, selector))), MainWindow.c.btw ?? (MainWindow.c.btw = new Func<OtherNews, bool>(MainWindow.c.bnr.oym))), MainWindow.c.btx ?? (MainWindow.c.btx = new Func<OtherNews, long>(MainWindow.c.bnr.K))), MainWindow.c.bty ?? (MainWindow.c.bty = new Func<OtherNews, long>(MainWindow.c.bnr.L)))));
				if (PHDB.A(source) > 0)
				{
					WBU logger = WBU.A();
					string message = ADU.A(152926);
					long num = OHDB.A(source, 0);
					logger.D(EJU.A(message, NOV.A(ref num)));
					result = OHDB.A(source, 0);
				}
				else
				{
					WBU.A().D(ADU.A(152961));
					result = 0L;
				}
			}
			catch (Exception exception)
			{
				WBU logger = WBU.A();
				string text = ADU.A(152998);
				Exception ex = exception;
				string arg;
				if (exception == null)
				{
					arg = null;
				}
				else
				{
					arg = SDU.A(ex);
				}
				logger.F(EJU.A(text, arg));
				// Exceptions are reported through F and turned into 0, matching the empty-result
				// value.
				result = 0L;
			}
			return result;
		}
	}
}
