/*
 * Declares the public events that subscribers use to hook into this partial FeedExchange class for
 * master loading, logon and logoff, graph data, exchange and feed-server messages, time updates
 * and scanner responses. Each event stores its handlers in its own private delegate field of the
 * same delegate type, and its explicit add and remove accessors only combine into or take out of
 * that field. A handler runs only when code elsewhere in the class invokes that field.
 */
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Each field is the only storage for one event's handlers and starts as null, which means
        /// no subscribers until something is added. Callers outside the class can reach it only
        /// through the matching event below.
        /// </summary>
        private OnMasterCompletedFromFileHandler dj;
        private OnMasterProgressHandler dk;
        private OnScripMasterVersionUpdateHandler dl;
        private OnLMasterCompletedHandler dm;
        private OnLMasterProgressHandler dn;
        private OnAddInMasterWindowHandler dp;
        private OnTickQueryDataHandler dq;
        private OnLogonSuccessfullHandler dr;
        private OnLogoffSuccessfullHandler ds;
        private OnInvalidLogProcessHandler dt;
        private OnGraphHeadDataHanlder du;
        private OnExchangeMessageHanlder dv;
        private OnFeedServerMessageHandler dw;
        private OnFOBigTradeDataHanlder dx;
        private OnFOCircuitDataHanlder dy;
        private OnTimeUpdateHandler dz;
        private OnGraphStoreDataCompleteHandler ea;
        private OnGraphStoreDataAddHandler eb;
        private OnGraphStoreDataProgressHandler ec;
        private OnGraphIntradayRequestHandler ed;
        private OnRohitScannerResponseHandler ee;
        private OnIgniteScannerRegResponseHandler ef;
        private OnIgniteScannerRunResponseHandler eg;
        private OnGraphStoreDataClearHandler eh;
        private OnIgniteScannerListResponseHandler ei;

        /// <summary>
        /// Every accessor in this class follows this same pattern, so a new event needs a new
        /// private field of the same delegate type and a pair of accessors that use only that
        /// field.
        /// </summary>
        public event OnMasterCompletedFromFileHandler OnMasterCompletedFromFile
        {
            // The += operator builds a new combined delegate and assigns it back to the field.
            // Adding null leaves the field unchanged, and adding the same handler twice makes it
            // run twice on each invocation.
            add { dj += value; }
            // The -= operator drops the last matching entry from the invocation list. A handler
            // that was never added leaves the field unchanged, and removing the only handler sets
            // the field back to null.
            remove { dj -= value; }
        }
        public event OnMasterProgressHandler OnMasterProgress
        {
            add { dk += value; }
            remove { dk -= value; }
        }
        public event OnScripMasterVersionUpdateHandler OnScripMasterVersionUpdate
        {
            add { dl += value; }
            remove { dl -= value; }
        }
        public event OnLMasterCompletedHandler OnLMasterCompleted
        {
            add { dm += value; }
            remove { dm -= value; }
        }
        public event OnLMasterProgressHandler OnLMasterProgress
        {
            add { dn += value; }
            remove { dn -= value; }
        }
        public event OnAddInMasterWindowHandler OnAddInMasterWindow
        {
            add { dp += value; }
            remove { dp -= value; }
        }
        public event OnTickQueryDataHandler OnTickQueryData
        {
            add { dq += value; }
            remove { dq -= value; }
        }
        /// <summary>
        /// The event name drops the suffix used in its delegate type's name, but it is still backed
        /// by dr like the other events.
        /// </summary>
        public event OnLogonSuccessfullHandler OnLogonSuccess
        {
            add { dr += value; }
            remove { dr -= value; }
        }
        public event OnLogoffSuccessfullHandler OnLogoffSuccess
        {
            add { ds += value; }
            remove { ds -= value; }
        }
        public event OnInvalidLogProcessHandler OnInvalidLogProcess
        {
            add { dt += value; }
            remove { dt -= value; }
        }
        public event OnGraphHeadDataHanlder OnGraphHeadData
        {
            add { du += value; }
            remove { du -= value; }
        }
        public event OnExchangeMessageHanlder OnExchangeMessage
        {
            add { dv += value; }
            remove { dv -= value; }
        }
        public event OnFeedServerMessageHandler OnFeedServerMessage
        {
            add { dw += value; }
            remove { dw -= value; }
        }
        public event OnFOBigTradeDataHanlder OnFOBigTradeData
        {
            add { dx += value; }
            remove { dx -= value; }
        }
        public event OnFOCircuitDataHanlder OnFOCircuitData
        {
            add { dy += value; }
            remove { dy -= value; }
        }
        public event OnTimeUpdateHandler OnTimeUpdate
        {
            add { dz += value; }
            remove { dz -= value; }
        }
        public event OnGraphStoreDataCompleteHandler OnGraphStoreDataComplete
        {
            add { ea += value; }
            remove { ea -= value; }
        }
        public event OnGraphStoreDataAddHandler OnGraphStoreDataAdd
        {
            add { eb += value; }
            remove { eb -= value; }
        }
        public event OnGraphStoreDataProgressHandler OnGraphStoreDataProgress
        {
            add { ec += value; }
            remove { ec -= value; }
        }
        public event OnGraphIntradayRequestHandler OnGraphIntradayRequest
        {
            add { ed += value; }
            remove { ed -= value; }
        }
        public event OnRohitScannerResponseHandler OnRohitScannerResponse
        {
            add { ee += value; }
            remove { ee -= value; }
        }
        public event OnIgniteScannerRegResponseHandler OnIgniteScannerRegResponse
        {
            add { ef += value; }
            remove { ef -= value; }
        }
        public event OnIgniteScannerRunResponseHandler OnIgniteScannerRunResponse
        {
            add { eg += value; }
            remove { eg -= value; }
        }
        /// <summary>
        /// This event is backed by eh, declared before ei even though its event comes last but one
        /// here; only the field-to-event pairing matters, not the order.
        /// </summary>
        public event OnGraphStoreDataClearHandler OnGraphStoreDataClear
        {
            add { eh += value; }
            remove { eh -= value; }
        }
        /// <summary>
        /// ei holds the handlers for the scanner list response, following the same add and remove
        /// pattern as the events above it.
        /// </summary>
        public event OnIgniteScannerListResponseHandler OnIgniteScannerListResponse
        {
            add { ei += value; }
            remove { ei -= value; }
        }
    }
}
