using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger
{
    // The Ignite hit list generator (its field, its making with the hook-up of its events and its close): the main window's
    // hit list generator window makes it
    // (MainWindow.CreateIgniteHitListGenToolWindow).
    public sealed partial class TradeTigerClient
    {
        public Ignite.IgniteHitListGenerate UcIgniteHitListGenerate;

        internal void InitializeIgniteHitListGenerate()
        {
            try
            {
                if (UcIgniteHitListGenerate == null)
                {
                    UcIgniteHitListGenerate = new IgniteHitListGenerate();


                    UcIgniteHitListGenerate.RequestHandler += this.OnIgniteHitListGenerateRequest;
                    UcIgniteHitListGenerate.CloseHandler += this.OnIgniteHitListGenerateClosed;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog("TradeTigerClient 5322" + (ex == null ? null : Pelralix.TradeTiger.Global.utils.GetExceptionInformation(5322, ex)));
            }
        }

        /// <summary>
        /// The generator closes (its Create or Cancel): its window, which the main window keeps under the key the ribbon
        /// opens it with (Constants.WindowName.IgniteBroadCastWindow), is closed.
        /// </summary>
        private void OnIgniteHitListGenerateClosed()
        {
            GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.WindowName.IgniteBroadCastWindow, false);
        }
    }
}
