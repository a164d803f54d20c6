using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Portfolio
{
	public class PortfolioSummaryViewModel : INotifyPropertyChanged
	{
		private Assets m_SelectedAsset;

		private ObservableCollection<object> m_EquityMFSummaryData;

		// <summary>
		// Portfolio List
		// </summary>
		private List<ReportServices.Portfolio> m_PortfolioList;

		private List<string> m_AssetList;


		public event PropertyChangedEventHandler PropertyChanged;

		// <summary>
		// Manual Feed of Equity MF Summary Data.
		// </summary>
		public ObservableCollection<object> equityMFSummaryData
		{
			get
			{
				return m_EquityMFSummaryData;
			}
			private set
			{
				m_EquityMFSummaryData = value;
			}
		}

		public PortfolioSummaryViewModel()
		{
			TradeTools.BeginInvoke(new Action(LoadSummaryData));
			ReportServices.PortfolioCustomData.OnEquityMFSummaryCompleted += LoadSummaryData;
		}

		private void LoadSummaryData()
		{
			equityMFSummaryData = new ObservableCollection<object>();

			IEnumerable<Dictionary<string, object>> summaryRows = ReportServices.PortfolioCustomData.Reference.GetEquityMFData();

			foreach (Dictionary<string, object> row in summaryRows)
			{
				foreach (KeyValuePair<string, object> item in row)
				{
					equityMFSummaryData.Add(item.Value);
				}
			}
			FirePropertyChanged("equityMFSummaryData");
		}

		private void FirePropertyChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		// <summary>
		// Asset Type (Eq, MF, Deposit, Commodity, FX etc)
		// </summary>
		public Assets SelectedAsset
		{
			get
			{
				return m_SelectedAsset;
			}
			set
			{
				if (m_SelectedAsset != value)
				{
					m_SelectedAsset = value;
					this.FirePropertyChanged("SelectedAsset");
				}
			}
		}

		public List<string> assetList
		{
			get
			{
				return m_AssetList;
			}
			set
			{
				m_AssetList = value;
			}
		}

		public List<string> AssetList
		{
			get
			{
				return assetList;
			}
			set
			{
				if (assetList != value)
				{
					assetList = value;
					this.FirePropertyChanged("AssetList");
				}
			}
		}

		public List<ReportServices.Portfolio> portfolioList
		{
			get
			{
				return m_PortfolioList;
			}
			set
			{
				m_PortfolioList = value;
			}
		}

		public List<ReportServices.Portfolio> PortfolioList
		{
			get
			{
				return portfolioList;
			}
			set
			{
				if (portfolioList != value)
				{
					portfolioList = value;
					this.FirePropertyChanged("PortfolioList");
				}
			}
		}

		public void GetMFSummaryData()
		{
		}
	}
}
namespace Pelralix.TradeTiger.Portfolio.Properties
{
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
