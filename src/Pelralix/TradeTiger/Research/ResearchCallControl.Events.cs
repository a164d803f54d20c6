using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Research.Classes.Core;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        #region Delegates and Events
        public delegate void OnActionHandler(object sender, OrderEventArgs e);
        public delegate void OnResearchCallHandler(object sender, List<string> e);
        public delegate void OnUnlockHandler();
        public delegate void OnOpenAddScripHandler();
        public delegate void OnMarketPriceRequestHandler(object sender, string exchange, string scripCode);
        public delegate void OnResearchWindowSizeHandler(object sender,int height,int indx);

        #endregion
        private OnOpenAddScripHandler _onOpenAddScripEvent;
        private OnMarketPriceRequestHandler _onMarketPriceRequestEvent;
        private OnActionHandler _onActionEvent;
        private OnResearchCallHandler _onResearchCallEvent;
        private OnResearchWindowSizeHandler _OnResearchWindowSize;
        private OnUnlockHandler _OnResearchUnlock;

        public string researchType = "Cash";

        private string buyScripCode = string.Empty;
        private string buyExchange = string.Empty;
        private string sellScripCode = string.Empty;
        private string sellExchange = string.Empty;

        #region Events

        /// <summary>
        /// Each add and remove accessor below swaps the delegate with a compare-and-exchange loop,
        /// retrying until no other thread changed the field in between. Subscribing or
        /// unsubscribing from several threads at once therefore loses no handler.
        /// </summary>
        public event OnOpenAddScripHandler OnAddScrip
        {
            add
            {
                OnOpenAddScripHandler onOpenAddScripHandler = this._onOpenAddScripEvent;
                OnOpenAddScripHandler onOpenAddScripHandler2;
                do
                {
                    onOpenAddScripHandler2 = onOpenAddScripHandler;
                    OnOpenAddScripHandler value2 = (OnOpenAddScripHandler)Delegate.Combine(onOpenAddScripHandler2, value);
                    onOpenAddScripHandler = Interlocked.CompareExchange<OnOpenAddScripHandler>(ref this._onOpenAddScripEvent, value2, onOpenAddScripHandler2);
                }
                while (onOpenAddScripHandler != onOpenAddScripHandler2);
            }
            remove
            {
                OnOpenAddScripHandler onOpenAddScripHandler = this._onOpenAddScripEvent;
                OnOpenAddScripHandler onOpenAddScripHandler2;
                do
                {
                    onOpenAddScripHandler2 = onOpenAddScripHandler;
                    OnOpenAddScripHandler value2 = (OnOpenAddScripHandler)Delegate.Remove(onOpenAddScripHandler2, value);
                    onOpenAddScripHandler = Interlocked.CompareExchange<OnOpenAddScripHandler>(ref this._onOpenAddScripEvent, value2, onOpenAddScripHandler2);
                }
                while (onOpenAddScripHandler != onOpenAddScripHandler2);
            }
        }

        public event OnMarketPriceRequestHandler OnMarketPriceRequest
        {
            add
            {
                OnMarketPriceRequestHandler onMarketPriceRequestHandler = this._onMarketPriceRequestEvent;
                OnMarketPriceRequestHandler onMarketPriceRequestHandler2;
                do
                {
                    onMarketPriceRequestHandler2 = onMarketPriceRequestHandler;
                    OnMarketPriceRequestHandler value2 = (OnMarketPriceRequestHandler)Delegate.Combine(onMarketPriceRequestHandler2, value);
                    onMarketPriceRequestHandler = Interlocked.CompareExchange<OnMarketPriceRequestHandler>(ref this._onMarketPriceRequestEvent, value2, onMarketPriceRequestHandler2);
                }
                while (onMarketPriceRequestHandler != onMarketPriceRequestHandler2);
            }
            remove
            {
                OnMarketPriceRequestHandler onMarketPriceRequestHandler = this._onMarketPriceRequestEvent;
                OnMarketPriceRequestHandler onMarketPriceRequestHandler2;
                do
                {
                    onMarketPriceRequestHandler2 = onMarketPriceRequestHandler;
                    OnMarketPriceRequestHandler value2 = (OnMarketPriceRequestHandler)Delegate.Remove(onMarketPriceRequestHandler2, value);
                    onMarketPriceRequestHandler = Interlocked.CompareExchange<OnMarketPriceRequestHandler>(ref this._onMarketPriceRequestEvent, value2, onMarketPriceRequestHandler2);
                }
                while (onMarketPriceRequestHandler != onMarketPriceRequestHandler2);
            }
        }

        public event OnActionHandler OnAction
        {
            add
            {
                OnActionHandler onActionHandler = this._onActionEvent;
                OnActionHandler onActionHandler2;
                do
                {
                    onActionHandler2 = onActionHandler;
                    OnActionHandler value2 = (OnActionHandler)Delegate.Combine(onActionHandler2, value);
                    onActionHandler = Interlocked.CompareExchange<OnActionHandler>(ref this._onActionEvent, value2, onActionHandler2);
                }
                while (onActionHandler != onActionHandler2);
            }
            remove
            {
                OnActionHandler onActionHandler = this._onActionEvent;
                OnActionHandler onActionHandler2;
                do
                {
                    onActionHandler2 = onActionHandler;
                    OnActionHandler value2 = (OnActionHandler)Delegate.Remove(onActionHandler2, value);
                    onActionHandler = Interlocked.CompareExchange<OnActionHandler>(ref this._onActionEvent, value2, onActionHandler2);
                }
                while (onActionHandler != onActionHandler2);
            }
        }

        public event OnResearchCallHandler OnResearchCall
        {
            add
            {
                OnResearchCallHandler onResearchCallHandler = this._onResearchCallEvent;
                OnResearchCallHandler onResearchCallHandler2;
                do
                {
                    onResearchCallHandler2 = onResearchCallHandler;
                    OnResearchCallHandler value2 = (OnResearchCallHandler)Delegate.Combine(onResearchCallHandler2, value);
                    onResearchCallHandler = Interlocked.CompareExchange<OnResearchCallHandler>(ref this._onResearchCallEvent, value2, onResearchCallHandler2);
                }
                while (onResearchCallHandler != onResearchCallHandler2);
            }
            remove
            {
                OnResearchCallHandler onResearchCallHandler = this._onResearchCallEvent;
                OnResearchCallHandler onResearchCallHandler2;
                do
                {
                    onResearchCallHandler2 = onResearchCallHandler;
                    OnResearchCallHandler value2 = (OnResearchCallHandler)Delegate.Remove(onResearchCallHandler2, value);
                    onResearchCallHandler = Interlocked.CompareExchange<OnResearchCallHandler>(ref this._onResearchCallEvent, value2, onResearchCallHandler2);
                }
                while (onResearchCallHandler != onResearchCallHandler2);
            }
        }

        public event OnResearchWindowSizeHandler OnResearchWindowSize
        {
            add
            {
                OnResearchWindowSizeHandler onResearchWindowSizeHandler = this._OnResearchWindowSize;
                OnResearchWindowSizeHandler onResearchWindowSizeHandler2;
                do
                {
                    onResearchWindowSizeHandler2 = onResearchWindowSizeHandler;
                    OnResearchWindowSizeHandler value2 = (OnResearchWindowSizeHandler)Delegate.Combine(onResearchWindowSizeHandler2, value);
                    onResearchWindowSizeHandler = Interlocked.CompareExchange<OnResearchWindowSizeHandler>(ref this._OnResearchWindowSize, value2, onResearchWindowSizeHandler2);
                }
                while (onResearchWindowSizeHandler != onResearchWindowSizeHandler2);
            }
            remove
            {
                OnResearchWindowSizeHandler onResearchWindowSizeHandler = this._OnResearchWindowSize;
                OnResearchWindowSizeHandler onResearchWindowSizeHandler2;
                do
                {
                    onResearchWindowSizeHandler2 = onResearchWindowSizeHandler;
                    OnResearchWindowSizeHandler value2 = (OnResearchWindowSizeHandler)Delegate.Remove(onResearchWindowSizeHandler2, value);
                    onResearchWindowSizeHandler = Interlocked.CompareExchange<OnResearchWindowSizeHandler>(ref this._OnResearchWindowSize, value2, onResearchWindowSizeHandler2);
                }
                while (onResearchWindowSizeHandler != onResearchWindowSizeHandler2);
            }
        }
        public event OnUnlockHandler OnResearchUnlock
        {
            add
            {
                OnUnlockHandler onResearchWindowUnlockHandler = this._OnResearchUnlock;
                OnUnlockHandler onResearchWindowUnlockHandler2;
                do
                {
                    onResearchWindowUnlockHandler2 = onResearchWindowUnlockHandler;
                    OnUnlockHandler value2 = (OnUnlockHandler)Delegate.Combine(onResearchWindowUnlockHandler2, value);
                    onResearchWindowUnlockHandler = Interlocked.CompareExchange<OnUnlockHandler>(ref this._OnResearchUnlock, value2, onResearchWindowUnlockHandler2);
                }
                while (onResearchWindowUnlockHandler != onResearchWindowUnlockHandler2);
            }
            remove
            {
                OnUnlockHandler onResearchWindowUnlockHandler = this._OnResearchUnlock;
                OnUnlockHandler onResearchWindowUnlockHandler2;
                do
                {
                    onResearchWindowUnlockHandler2 = onResearchWindowUnlockHandler;
                    OnUnlockHandler value2 = (OnUnlockHandler)Delegate.Remove(onResearchWindowUnlockHandler2, value);
                    onResearchWindowUnlockHandler = Interlocked.CompareExchange<OnUnlockHandler>(ref this._OnResearchUnlock, value2, onResearchWindowUnlockHandler2);
                }
                while (onResearchWindowUnlockHandler != onResearchWindowUnlockHandler2);
            }
        }

        #endregion
    }
}
