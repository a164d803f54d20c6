using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MenuContainer;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsEvents : UserControl
    {
        public static string getRequest()
        {
            NewEvents ObjRqst = new NewEvents();
            ObjRqst.Operation = Convert.ToChar(Constants.add);
            ObjRqst.UCD = Constants.ANRcvrClient;
            ObjRqst.ID = Convert.ToString(1);
            ObjRqst.RequestCode = Constants.Zero;
            // Unlike SendRequest, this passes a Zero marker through unchanged; the resulting value
            // is the same.
            ObjRqst.Parameter3 = !string.IsNullOrEmpty(NewsController.Reference.getAllNews.MaxVersion) ? Convert.ToString(NewsController.Reference.getAllNews.MaxVersion) : Constants.Zero;
            ObjRqst.Parameter4 = Constants.Zero;
            return ObjRqst.ToString();
        }

        public void ApplyAllnewsSettings()
        {
            try
            {
                NewsController.Reference.ClearDescriptionDetails();
                if (PagedController.Reference.PagedCollection.Count > 0)
                {
                    NewsFilter filterParams = GetFilter();
                    LoadNewsOnDispatcher();
                    gcNews.UnselectAll();
                    HideShowMsg();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Asks for the article body by NewsID and scrip name. It returns true even if building the
        /// request failed.
        /// </summary>
        private bool Reference_OnFeedReceived(NewsModel news)
        {
            try
            {
                if (news != null)
                {
                    NewEvents ObjRqst = new NewEvents();
                    ObjRqst.Operation = Convert.ToChar(Constants.add);
                    ObjRqst.UCD = Constants.ANRcvrClient;
                    ObjRqst.ID = Convert.ToString(1);
                    ObjRqst.RequestCode = Constants.DetailID;
                    ObjRqst.Parameter3 = news.NewsID.ToString();
                    ObjRqst.Parameter4 = news.ScripName;
                    if (initPrimary != null)
                    {
                        initPrimary(ObjRqst.ToString());
                    }
                    UAT.UATNewsNEvents uatnews = UAT.UATClientFactory.GetNewsNEventsInstance(0);
                    uatnews.LayoutName = String.Concat(Constants.UATNewsDetail, news.ScripName, Constants.Rows, news.NewsID.ToString());
                    UATPageEquityController.LogUATDataManager(uatnews);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(this, ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// Parameters: [0] scrip, [1] NewsInterval name, [2] text that replaces the scrip name. The
        /// period defaults to today. An unknown interval name throws inside Enum.Parse and returns
        /// null.
        /// </summary>
        public IEnumerable<NewsModel> GetDataForSmartSearch(bool isNewsModule, params object[] parameter)
        {
            try
            {
                NewsFilter filParms = new NewsFilter();
                if (parameter == null)
                {
                    return null;
                }
                string scripIdType = parameter[0].ToString();
                if (!string.IsNullOrEmpty(scripIdType))
                    filParms.ScripName = scripIdType;
                else
                    filParms.ScripName = Constants.AllScrip;
                filParms.SetDateTimeAsFilter(this.GetFromDate(NewsInterval.today));
                if (isNewsModule)
                {
                    string newsPeroiod = parameter[1].ToString();
                    string fixedSearchString = parameter[2].ToString();
                    if (!string.IsNullOrEmpty(newsPeroiod))
                    {
                        NewsInterval nwInter = (NewsInterval)Enum.Parse(typeof(NewsInterval), newsPeroiod);
                        filParms.SetDateTimeAsFilter(this.GetFromDate(nwInter));
                    }
                    if (!string.IsNullOrEmpty(fixedSearchString))
                        filParms.ScripName = fixedSearchString;
                }
                return NewsController.Reference.GetAllNewsAfterSmartSearch(filParms, 0, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CapturesException(Constants.NewsSmartSearchEngine, ex.Message + " - " + ex.StackTrace);
                return null;
            }
        }

    }
}
