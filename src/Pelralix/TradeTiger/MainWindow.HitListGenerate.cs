namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.Ignite;
    using System;
    using System.Windows;
    using Constants = Pelralix.TradeTiger.Global.Constants;

    // The Ignite hit list generator's window: the ribbon's hit
    // list update opens it (GenerateIgniteHits).
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Ignite HitList Generation WIndow
        /// </summary>
        public void CreateIgniteHitListGenToolWindow(string toolWndKey, Tuple<IgniteHitList, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                if (TradeTigerClient.Reference.UcIgniteHitListGenerate == null)
                {
                    TradeTigerClient.Reference.InitializeIgniteHitListGenerate();
                }
                /* Check whether the tool window is already open; if yes then it will not open up another window. */
                if (!this.dockSiteMain.FloatingWindows.Contains(toolWndKey))
                {
                    im = new ToolWindow();
                    im.Content = TradeTigerClient.Reference.UcIgniteHitListGenerate;
                    im.CanClose = true;
                    im.CanActivate = true;
                    im.CanAutoHide = true;
                    im.CanDockAsDocument = true;
                    im.CanDockAsTabbedDocument = false;
                    im.CanDockInDocumentHost = false;
                    im.CanDockInToolHost = true;
                    im.CanMove = true;
                    im.Key = toolWndKey;
                    im.Caption = toolWndKey;
                    // The window is added to FloatingWindows after it is activated. The sizing
                    // behaviour is set after it is added.
                    im.Activate();
                    this.dockSiteMain.FloatingWindows.Add(im);
                    im.FloatSizingBehavior = FloatSizingBehavior.WidthAndHeight;
                }
                else
                {
                    im = dockSiteMain.FloatingWindows[toolWndKey];
                    im.Content = TradeTigerClient.Reference.UcIgniteHitListGenerate;
                }
                switch (inParams.Item2)
                {
                    case Constants.TradeRequestTranCode.TTIgniteHitListNew:
                        im.Title = "Ignite HitList Generation";
                        break;
                    case Constants.TradeRequestTranCode.TTIgniteHitListUpdate:
                        im.Title = "Ignite HitList Modification";
                        break;
                }
                TradeTigerClient.Reference.UcIgniteHitListGenerate.LoadIgniteHitList(inParams);
                im.Show();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating ignite hitlist generation window", ex);
            }
        }
    }
}
