using System;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        /// <summary>
        /// Only OrderIgnite and XltOverlay can be restricted. Every other module, and any failure,
        /// returns false, which means not restricted.
        /// </summary>
        private bool IsPopupRestricted(Constants.eAccessModule eTeModuleName)
        {
            try
            {
                switch (eTeModuleName)
                {
                    case Constants.eAccessModule.OrderIgnite:
                        if (IgniteSettings.Instance.isDisabledAllPopUp)
                            return true;
                        break;

                    case Constants.eAccessModule.XltOverlay:
                        if (IgniteSettings.Instance.isDisabledXltPopUp)
                            return true;
                        break;
                }
                return false;
            }
            catch (Exception ex)
            {
                // The exception is reported and the method returns false, which means not
                // restricted. A settings failure therefore still allows the popup.
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                return false;
            }
        }

        [Modifications("2013-12-24", "SerializeFile included done by alex", "2.4.0.7")]
        private void ClearAll()
        {
            try
            {
                if (igniteCalls != null)
                {
                    lock (igniteCalls)
                    {
                        igniteCalls.Clear();
                    }
                }

                if (callAlerts != null)
                {
                    lock (callAlerts)
                    {
                        callAlerts.Clear();
                    }
                }
                if (hitList != null)
                {
                    lock (hitList)
                    {
                        hitList.Clear();
                    }
                }
                if (hlAlerts != null)
                {
                    lock (hlAlerts)
                    {
                        hlAlerts.Clear();
                    }
                }
                if (callPerformances != null)
                {
                    lock (callPerformances)
                    {
                        callPerformances.Clear();
                    }
                }
                if (otherCallPerformances != null)
                {
                    lock (otherCallPerformances)
                    {
                        otherCallPerformances.Clear();
                    }
                }
                if (callSummaries != null)
                {
                    lock (callSummaries)
                    {
                        callSummaries.Clear();
                    }
                }

                if (hitListTradeTypes != null)
                {
                    lock (hitListTradeTypes)
                    {
                        hitListTradeTypes.Clear();
                    }
                }
                if (callTradeTypes != null)
                {
                    lock (callTradeTypes)
                    {
                        callTradeTypes.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorFormat(this, ex.Message);
            }
        }


        public void Dispose()
        {
            try
            {
                // Failures during release are reported by the catch block below and are not
                // rethrown to the caller.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex));
            }
        }

        /// <summary>
        /// Resources are released only when isDisposing is true. Calling this with false does
        /// nothing.
        /// </summary>
        public void Dispose(bool isDisposing)
        {
            try
            {
                if (isDisposing)
                {
                    ClearAll();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex));
            }
        }
    }
}
