using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsController
    {
        public static void CreateNewsController()
        {
            try
            {
                if (Reference == null)
                    Reference = new NewsController();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.UpdateMessageBox(MessageConstants.cMessageCreate(MessageConstants.cNewsController), Messages.cGetErrorMessage(ex));
            }
        }

        public void AddNews(NewsModel news = null)
        {
            try
            {
                NewsEvents.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    if (news != null)
                    {
                        IEnumerable<NewsModel> lstnews = NewsListBase.Where(x => ((x.NewsVersion == news.NewsVersion) && (x.Symbol == news.Symbol)));
                        if (lstnews != null)
                        {
                            if (lstnews.Count() > 0)
                            {
                                foreach (var newsModel in lstnews)
                                {
                                    newsModel.Description = news.Description;
                                    NewsEvents.Refernce.expandNewsList.Description = news.Description;
                                }
                            }
                            else
                            {
                                NewsListBase.Add(news);
                            }
                        }
                        else
                        {
                            NewsListBase.Add(news);
                        }

                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        public void UpdateNews(string symbol, string version, string description)
        {
            try
            {
                NewsEvents.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    IEnumerable<NewsModel> lstnews = NewsListBase.Where(x => ((x.NewsVersion == version) && (x.Symbol == symbol)));
                    if (lstnews != null)
                    {
                        if (lstnews.Count() > 0)
                        {
                            foreach (var newsModel in lstnews)
                            {
                                newsModel.Description = description;


                                if ((PagedController.Reference.SelectedNews == null) || ((symbol == PagedController.Reference.SelectedNews.Symbol) && (version == PagedController.Reference.SelectedNews.NewsVersion)))
                                {
                                    NewsEvents.Refernce.expandNewsList.Description = description;

                                }
                            }
                        }
                    }
                }));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        public void LoadData()
        {
            try
            {
                if (File.Exists(allNewsDir + "\\news.News"))
                {
                    using (FileStream fs = new FileStream(allNewsDir + "\\news.News", FileMode.Open))
                    {
                        var bf = new BinaryFormatter();
                        getAllNews = (NewsNEventsModel<NewsModel>)bf.Deserialize(fs);
                        if (getAllNews != null)
                        {
                            System.Collections.ObjectModel.ObservableCollection<NewsModel> final = new System.Collections.ObjectModel.ObservableCollection<NewsModel>(getAllNews.NEModel.Where(all => all.NewsDate > Constants.ExchangeTime.AddDays(-8)));
                            NewsListBase = final;
                        }
                        else
                        {
                            NewsListBase = getAllNews.NEModel;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        public void UpdateScriptCode()
        {
            try
            {
                if (NewsListBase != null)
                {
                    IEnumerable<NewsModel> filterlist = NewsListBase.Where(x => string.IsNullOrEmpty(x.ScripCode) && (x.Symbol.Trim().ToUpper() != CConstants.AN_GeneralSymbol));
                    if (filterlist != null)
                    {
                        lock (NewsListBase)
                        {
                            foreach (var newsmodel in filterlist)
                            {
                                newsmodel.ScripCode = ScripMaster.GetScripCode(CConstants.AN_PrimaryExchange, newsmodel.Symbol.Trim().ToUpper());
                                newsmodel.Exchange = CConstants.AN_PrimaryExchange;

                                if (string.IsNullOrEmpty(newsmodel.ScripCode))
                                {
                                    newsmodel.ScripCode = ScripMaster.GetScripCode(CConstants.AN_SecondaryExchange, newsmodel.Symbol.Trim().ToUpper());
                                    newsmodel.Exchange = CConstants.AN_SecondaryExchange;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        public void ApplyUserSettings()
        {
            try
            {
                string lstNewSettingFiletemp = FoldersPath.Reference.NewsNEventsFolderPath;
                NewsEvents.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    if (File.Exists(lstNewSettingFiletemp + "\\NewsSettings.dt"))
                    {
                        using (FileStream fs = new FileStream(lstNewSettingFiletemp + "\\NewsSettings.dt", FileMode.Open))
                        {
                            var bf = new BinaryFormatter();
                            newsMarketWatchSeetings = (NewsNEventsSettings)bf.Deserialize(fs);
                            if (!newsMarketWatchSeetings.AN_ViewbyTime && !newsMarketWatchSeetings.AN_ViewbyPer)
                            {
                                newsMarketWatchSeetings.AN_ViewbyTime = true;


                            }
                            SettingsHeaderfield = newsMarketWatchSeetings.AN_ViewbyTime ? CConstants.AN_DateTime : CConstants.AN_Per;
                            NewsEvents.Refernce.OnOrderBookRepaint();


                        }
                    }
                    else
                    {
                        newsMarketWatchSeetings.AN_ViewbyTime = true;
                        newsMarketWatchSeetings.AN_Sortorder = false;
                        SettingsHeaderfield = newsMarketWatchSeetings.AN_ViewbyTime ? CConstants.AN_DateTime : CConstants.AN_Per;
                        NewsEvents.Refernce.OnOrderBookRepaint();

                    }

                }
                           ));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        internal bool SaveToFile(ObservableCollection<NewsModel> _newsobj, string symbol)
        {
            try
            {
                if (!Directory.Exists(allNewsDir))
                    Directory.CreateDirectory(allNewsDir);
                using (FileStream fs = new FileStream(allNewsDir + "\\news.News", FileMode.Create))
                {
                    var bf = new BinaryFormatter();
                    NewsNEventsModel<NewsModel> newsEventsmodel = new NewsNEventsModel<NewsModel>();
                    newsEventsmodel.NEModel = _newsobj;
                    newsEventsmodel.Symbol = symbol;
                    bf.Serialize(fs, newsEventsmodel);

                }
                return true;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, MessageConstants.AN_Createfile + Messages.cGetErrorMessage(ex) + AlertsConstant.AlertsNew_BlockedMsg2 + ex);
                return false;
            }
        }

        public void setExpandNews(NewsFilter nf)
        {
            FilterNews.NewsDate = nf.NewsDate;
            FilterNews.ExchangeSearch = nf.ExchangeSearch;
            IEnumerable<NewsModel> lstnews = FilterNewsByDate();
            CreatePagedFlowDocument();
        }

        /// <summary>
        /// Sorted News
        /// </summary>
        /// <param name="nf"></param>
        /// <param name="filter"></param>
        public void SetSortedNews(NewsFilter nf, int sortorder, FilterCriteria filter = FilterCriteria.FilterByDateWithSymbol)
        {
            try
            {
                FilterNews.NewsDate = NewsDate;
                IEnumerable<NewsModel> lstnews = SortedNews(sortorder, nf.ExchangeSearch);
                CreatePagedFlowDocument();


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
        }

        private IEnumerable<NewsModel> SortedNews(int c, string orderby)
        {
            IEnumerable<NewsModel> lstnews = null;
            try
            {
                lstnews = NewsListBase.Where(lstnewsmodel => lstnewsmodel.NewsDate > FilterNews.NewsDate);

                if (lstnews != null)
                {
                    if (c == 1)
                    {
                        lstnews = lstnews.OrderBy(x => x.GetType().GetProperty(orderby).GetValue(x, null));
                    }
                    else
                    {
                        lstnews = lstnews.OrderByDescending(x => x.GetType().GetProperty(orderby).GetValue(x, null));
                    }

                    foreach (NewsModel item in lstnews)
                    {
                        FilterNews.ViewData.Add(item);
                    }

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
            return lstnews;
        }

        private IEnumerable<NewsModel> FilterNewsByDate()
        {
            IEnumerable<NewsModel> lstnews = null;
            try
            {
                lstnews = NewsListBase.Where(model => (model.NewsDate > new DateTime(FilterNews.NewsDate.Year, FilterNews.NewsDate.Month, FilterNews.NewsDate.Day, 0, 0, 0)) && (model.Symbol == FilterNews.ExchangeSearch));

                if (lstnews != null)
                {
                    NewsCountbyDate = lstnews.Count();
                    if (!string.IsNullOrEmpty(SettingsHeaderfield))
                    {
                        if (newsMarketWatchSeetings.AN_Sortorder)
                            lstnews = lstnews.OrderBy(x => x.GetType().GetProperty(SettingsHeaderfield).GetValue(x, null));
                        else
                            lstnews = lstnews.OrderByDescending(x => x.GetType().GetProperty(SettingsHeaderfield).GetValue(x, null));
                    }

                    foreach (NewsModel item in lstnews)
                    {
                        FilterNews.ViewData.Add(item);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.log_File(this, Messages.cGetErrorMessage(ex));
            }
            return lstnews;
        }
    }
}
