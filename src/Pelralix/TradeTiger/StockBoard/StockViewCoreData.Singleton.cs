namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;

    public partial class StockViewCoreData : Notifier
    {
        #region Singleton

        /// <summary>
        /// The _myreference
        /// </summary>
        private static volatile StockViewCoreData _myreference;

        /// <summary>
        /// The _myreferencelock
        /// </summary>
        private static readonly object _myreferencelock = new object();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        public static StockViewCoreData Reference
        {
            // Lazily creates the single shared instance on first read, so the constructor and its
            // data, table and event setup run only when some caller first needs the board's state.
            get
            {
                // First check runs without the lock, so once the instance exists every later read
                // skips locking. The field is volatile, so a thread that sees a non-null reference
                // also sees the fully constructed object.
                if (_myreference == null)
                {
                    // Only one thread at a time may get past this point, so two threads that both
                    // saw null on the first check cannot each build an instance.
                    lock (_myreferencelock)
                    {
                        // Second check inside the lock is required: a thread that waited on the
                        // lock must not create a second instance after another thread has already
                        // assigned one. Without it the singleton guarantee fails under concurrent
                        // first access.
                        if (_myreference == null)
                        {
                            // The constructor is private, so this assignment is the only place an
                            // instance is ever created.
                            _myreference = new StockViewCoreData();
                        }
                    }
                }
                // Always returns the same object for the life of the process, so state such as
                // holdings, subscriptions and the selected scrip is shared by every screen that
                // reads it.
                return _myreference;
            }
        }

        #endregion
    }
}
