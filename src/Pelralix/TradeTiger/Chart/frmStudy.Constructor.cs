/*
 * Sets up a study dialog form: fields for option texts, data tables, item lists, strike-price
 * lists and selection text, plus a static string-to-float dictionary shared by every instance. The
 * constructor fills the five option texts, calls B, hooks key-press handlers on re and rf, runs
 * the other setup calls and finally attaches Y to dj. Two events keep their handler lists with
 * lock-free add and remove loops. Properties expose plain backing fields; CompareScripData has no
 * setter.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : global::System.Windows.Forms.Form
	{
        // Backing fields of the properties below, under the names their accessors read.
        private GraphContainer ew; // GraphContainer
        private bool ey; // BCombo
        private bool ez; // IsDualColorCC
        private ScripData fa; // CompareScripData
        private bool fi; // IsFromCompareChartAddScrip

		/// <summary>
		/// Field initializers run before the constructor body, so this five-slot empty array is
		/// always replaced by the constructor's filled array.
		/// </summary>
		private string[] optionTexts = new string[5];

		private global::System.Data.DataTable studyTable = new global::System.Data.DataTable();

		public global::System.Data.DataTable dt = new global::System.Data.DataTable(global::A.JJG.A(41909));

		private global::System.Collections.Generic.List<string> firstItemList = new global::System.Collections.Generic.List<string>();

		private global::System.Collections.Generic.List<string> secondItemList = new global::System.Collections.Generic.List<string>();

		private global::System.Collections.Generic.List<string> thirdItemList = new global::System.Collections.Generic.List<string>();

		private global::System.Collections.Generic.List<global::Pelralix.TradeTiger.Global.StrikePriceDetails> strikePrices = new global::System.Collections.Generic.List<global::Pelralix.TradeTiger.Global.StrikePriceDetails>();

		private global::System.Collections.Generic.List<global::Pelralix.TradeTiger.Global.StrikePriceDetails> compareStrikePrices = new global::System.Collections.Generic.List<global::Pelralix.TradeTiger.Global.StrikePriceDetails>();

		private string selectedValue = "";

		private string previousValue = "";

		private string currentKey = string.Empty;

		private global::System.Collections.Generic.Dictionary<int, float> periodValues = new global::System.Collections.Generic.Dictionary<int, float>();

		private string lastText = string.Empty;

		/// <summary>
		/// Static, so every frmStudy instance reads and writes the same dictionary, and its
		/// contents outlive any one form; a duplicate key written through the indexer overwrites
		/// the earlier value.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, float> ATRDailyDAta = new System.Collections.Generic.Dictionary<string, float>();

		public frmStudy()
		{
			// Each text comes from the same string lookup used elsewhere in the class, in a fixed
			// order, so code that indexes optionTexts depends on this order.
			this.optionTexts = new string[]
			{
				global::A.JJG.A(33378),
				global::A.JJG.A(35922),
				global::A.JJG.A(35925),
				global::A.JJG.A(35928),
				global::A.JJG.A(35931)
			};
			this.B();
			// re and rf are dereferenced here, so they must already be non-null after B runs, or
			// the constructor throws NullReferenceException.
			this.re.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.QB);
			this.rf.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.RB);
			global::A.YSG.A(this);
			this.nuc();
			this.E();
			this.F();
			global::A.XSG.A(this.dj, new global::System.EventHandler(this.Y));
		}

		public event frmStudy.OnOpenAddScripHandler OnOpenAddScrip
		{
			add
			{
				frmStudy.OnOpenAddScripHandler onOpenAddScripHandler = this.onOpenAddScrip;
				frmStudy.OnOpenAddScripHandler onOpenAddScripHandler2;
				// Lock-free add: it combines against a snapshot and stores the result only if the
				// field still holds that snapshot. If another thread changed the field first, the
				// loop retries against the newer list. For example, {a} plus b racing {a} plus c
				// ends as {a,c,b} or {a,b,c}, and neither handler is lost.
				do
				{
					onOpenAddScripHandler2 = onOpenAddScripHandler;
					frmStudy.OnOpenAddScripHandler value2 = (frmStudy.OnOpenAddScripHandler)global::System.Delegate.Combine(onOpenAddScripHandler2, value);
					onOpenAddScripHandler = global::System.Threading.Interlocked.CompareExchange<frmStudy.OnOpenAddScripHandler>(ref this.onOpenAddScrip, value2, onOpenAddScripHandler2);
				}
				while (onOpenAddScripHandler != onOpenAddScripHandler2);
			}
			remove
			{
				frmStudy.OnOpenAddScripHandler onOpenAddScripHandler = this.onOpenAddScrip;
				frmStudy.OnOpenAddScripHandler onOpenAddScripHandler2;
				// Delegate.Remove drops the last matching occurrence. If value is absent, the same
				// list is stored back and the loop exits. Removing the only handler leaves the
				// field null.
				do
				{
					onOpenAddScripHandler2 = onOpenAddScripHandler;
					frmStudy.OnOpenAddScripHandler value2 = (frmStudy.OnOpenAddScripHandler)global::System.Delegate.Remove(onOpenAddScripHandler2, value);
					onOpenAddScripHandler = global::System.Threading.Interlocked.CompareExchange<frmStudy.OnOpenAddScripHandler>(ref this.onOpenAddScrip, value2, onOpenAddScripHandler2);
				}
				while (onOpenAddScripHandler != onOpenAddScripHandler2);
			}
		}

		public event frmStudy.onSavePESettingsHandler onSavePESettings
		{
			// Same compare-and-swap add pattern as OnOpenAddScrip, applied to the field no.
			add
			{
				frmStudy.onSavePESettingsHandler onSavePESettingsHandler = this.no;
				frmStudy.onSavePESettingsHandler onSavePESettingsHandler2;
				do
				{
					onSavePESettingsHandler2 = onSavePESettingsHandler;
					frmStudy.onSavePESettingsHandler value2 = (frmStudy.onSavePESettingsHandler)global::System.Delegate.Combine(onSavePESettingsHandler2, value);
					onSavePESettingsHandler = global::System.Threading.Interlocked.CompareExchange<frmStudy.onSavePESettingsHandler>(ref this.no, value2, onSavePESettingsHandler2);
				}
				while (onSavePESettingsHandler != onSavePESettingsHandler2);
			}
			remove
			{
				frmStudy.onSavePESettingsHandler onSavePESettingsHandler = this.no;
				frmStudy.onSavePESettingsHandler onSavePESettingsHandler2;
				do
				{
					onSavePESettingsHandler2 = onSavePESettingsHandler;
					frmStudy.onSavePESettingsHandler value2 = (frmStudy.onSavePESettingsHandler)global::System.Delegate.Remove(onSavePESettingsHandler2, value);
					onSavePESettingsHandler = global::System.Threading.Interlocked.CompareExchange<frmStudy.onSavePESettingsHandler>(ref this.no, value2, onSavePESettingsHandler2);
				}
				while (onSavePESettingsHandler != onSavePESettingsHandler2);
			}
		}

		public GraphContainer GraphContainer
		{
			get
			{
				return this.ew;
			}
			set
			{
				this.ew = value;
			}
		}

		/// <summary>
		/// Static, so setting it on one form changes the value seen by all frmStudy instances.
		/// </summary>
		public static bool isModifyStudy
		{
			get
			{
				return frmStudy.ex;
			}
			set
			{
				frmStudy.ex = value;
			}
		}

		public bool BCombo
		{
			get
			{
				return this.ey;
			}
			set
			{
				this.ey = value;
			}
		}

		public bool IsDualColorCC
		{
			get
			{
				return this.ez;
			}
			set
			{
				this.ez = value;
			}
		}

		/// <summary>
		/// Read-only from outside; only code inside the class can assign fa, so callers cannot
		/// replace the compared scrip.
		/// </summary>
		public ScripData CompareScripData
		{
			get
			{
				return this.fa;
			}
		}

		public bool IsFromCompareChartAddScrip
		{
			get
			{
				return this.fi;
			}
			set
			{
				this.fi = value;
			}
		}
	}
}
