/*
 * Carries a number, a thread name, a thread state and a queue count as independent settable values
 * with no validation.
 */
namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Process queue item class to creat process queue items
    /// </summary>
    public class ProcessQueueItem
    {
        private int _no;
        private string _threadName;
        private System.Threading.ThreadState _threadState;
        private int _queueCount;

        #region constructor
        /// <summary>
        /// Leaves No and QueueCount at 0, ThreadName null, and QThreadState at ThreadState's zero
        /// value, Running.
        /// </summary>
        public ProcessQueueItem()
        { }
        #endregion 

        #region properties
        public int No
        {
            get { return _no; }
            set { _no = value; }
        }

        public string ThreadName
        {
            get { return _threadName; }
            set { _threadName = value; }
        }

        /// <summary>
        /// Holds a copied enum value, so it does not track later changes in any thread's state.
        /// </summary>
        public System.Threading.ThreadState QThreadState
        {
            get { return _threadState; }
            set { _threadState = value; }
        }

        public int QueueCount
        {
            get { return _queueCount; }
            set { _queueCount = value; }
        }
        #endregion properties
    }
}
