/*
 * Name-entry dialog: OK copies the text box into CalculatorName and calls WWB.A on the window,
 * Close only calls VWB.A, and the OWB.A theme is applied when one exists.
 */
using System.Windows;

namespace Pelralix.TradeTiger.RelativeStrength;

public partial class NewCalculatorWindow : Window
{
	private string m_CalculatorName;

	public string CalculatorName
	{
		get
		{
			return m_CalculatorName;
		}
		set
		{
			m_CalculatorName = value;
		}
	}

	public NewCalculatorWindow()
	{
		InitializeComponent();
		// Ensures that closing without OK leaves CalculatorName empty rather than null.
		CalculatorName = "";
		if (global::A.OWB.A() != null)
		{
			ApplyTheme(global::A.OWB.A());
		}
	}

	public void ApplyTheme(ResourceDictionary themeData)
	{
		Resources.MergedDictionaries.Clear();
		Resources.MergedDictionaries.Add(themeData);
	}

	private void buttonClose_Click(object sender, RoutedEventArgs e)
	{
		global::A.VWB.A(this);
	}

	private void buttonOk_Click(object sender, RoutedEventArgs e)
	{
		CalculatorName = txtBoxCalculatorName.Text;
		global::A.WWB.A(this);
	}
}
