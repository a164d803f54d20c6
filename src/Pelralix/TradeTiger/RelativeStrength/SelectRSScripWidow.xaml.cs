/*
 * Shows two selectable lists, bullish and bearish. SetBullishBearish wraps each RSIDataSelective
 * in a new RSScripDetails for the matching view. An Add button copies the selected row's QXB.A
 * value into ScripName and calls VWB.A, and a Close button calls WWB.A. Callers read ScripName
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength;

public partial class AddRSScrip : Window
{
	/// <summary>
	/// Stays empty unless an Add button is clicked while a row is selected.
	/// </summary>
	public string ScripName = string.Empty;

	/// <summary>
	/// Reused across calls: it is cleared and refilled in place rather than replaced.
	/// </summary>
	private List<RSScripDetails> BullishList = new List<RSScripDetails>();

	private List<RSScripDetails> BearishList = new List<RSScripDetails>();

	public AddRSScrip()
	{
		InitializeComponent();
		if (global::A.OWB.A() != null)
		{
			ApplyTheme(global::A.OWB.A());
		}
	}

	public void SetBullishBearish(List<RSIDataSelective> bullishList, List<RSIDataSelective> bearishList)
	{
		try
		{
			// A null argument leaves that side's list and view unchanged, so one side can be
			// updated alone.
			if (bullishList != null)
			{
				BullishList.Clear();
				foreach (RSIDataSelective current in bullishList)
				{
					RSScripDetails item = new RSScripDetails();
					global::A.KXB.A(item, global::A.LXB.A(current));
					global::A.JXB.A(item, global::TradeTiger.StringTable.Get(257));
					global::A.IXB.A(item, global::TradeTiger.StringTable.Get(316));
					// Every item gets the same two table strings and false; only the LXB.A value
					// differs between items.
					global::A.HXB.A(item, false);
					BullishList.Add(item);
				}
				// Setting ItemsSource to null first forces a rebind; assigning the same List
				// instance again would not refresh the view after the refill.
				listViewBullish.ItemsSource = null;
				listViewBullish.ItemsSource = BullishList;
			}
			if (bearishList != null)
			{
				BearishList.Clear();
				foreach (RSIDataSelective current2 in bearishList)
				{
					RSScripDetails item2 = new RSScripDetails();
					global::A.KXB.A(item2, global::A.LXB.A(current2));
					global::A.JXB.A(item2, global::TradeTiger.StringTable.Get(257));
					global::A.IXB.A(item2, global::TradeTiger.StringTable.Get(316));
					global::A.HXB.A(item2, false);
					BearishList.Add(item2);
				}
				listViewBearish.ItemsSource = null;
				listViewBearish.ItemsSource = BearishList;
			}
		}
		catch (Exception ex)
		{
			// An exception leaves any list that was already rebound in place.
			global::A.DXB.A(GeneralEvents.Reference, global::TradeTiger.StringTable.Get(351), ex);
		}
	}

	public void ApplyTheme(ResourceDictionary themeData)
	{
		Resources.MergedDictionaries.Clear();
		Resources.MergedDictionaries.Add(themeData);
	}

	private void buttonAddBullish_Click(object sender, RoutedEventArgs e)
	{
		if (listViewBullish.SelectedItem != null)
		{
			// Without a selection, ScripName keeps its previous value, yet VWB.A still runs.
			ScripName = global::A.QXB.A((RSScripDetails)listViewBullish.SelectedItem);
		}
		global::A.VWB.A(this);
	}

	private void buttonCloseBullish_Click(object sender, RoutedEventArgs e)
	{
		global::A.WWB.A(this);
	}

	private void buttonAddBearish_Click(object sender, RoutedEventArgs e)
	{
		if (listViewBearish.SelectedItem != null)
		{
			ScripName = global::A.QXB.A((RSScripDetails)listViewBearish.SelectedItem);
		}
		global::A.VWB.A(this);
	}

	private void buttonCloseBearish_Click(object sender, RoutedEventArgs e)
	{
		global::A.WWB.A(this);
	}

	private void Button_Click(object sender, RoutedEventArgs e)
	{
	}
}
