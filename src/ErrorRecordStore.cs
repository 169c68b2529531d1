namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
    /// <summary>
    /// Global store of all errors and warnings for the program.
    /// </summary>
    /// Implemented as singleton.
    public sealed class ErrorRecordStore
    {
        /// <summary>
        /// Static public access to the singleton instance
        /// </summary>
        public static ErrorRecordStore Instance
        {
            get
            {
                // Lazy re-creation is needed because Teardown clears the field; there is no
                // locking, so two threads racing here can each build a store.
                if (TheInstance == null)
                {
                    TheInstance = new ErrorRecordStore();
                }
                return TheInstance;

            }
        }

        /// <summary>
        /// Adds another item ("soft" error or warning) to the store
        /// </summary>
        /// <param name="item">error item</param>
        public void AddItem(ErrorRecordItem item)
        {
            if (item != null)
            {
                switch (item.Severity)
                {
                    // Fatal items fall through to the error list, so NumberOfErrors counts them
                    // too.
                    case ErrorSeverityType.eFatal:
                    case ErrorSeverityType.eError: m_errors.AddItem(item);
                        break;
                    case ErrorSeverityType.eWarning: m_warnings.AddItem(item);
                        break;
                    // Information items are stored but have no reader or counter in this class.
                    case ErrorSeverityType.eInformation: m_information.AddItem(item);
                        break;
                    // eNothing items, such as the end-of-queue marker, are never stored.
                    default: break;
                }
            }
        }
        /// <summary>
        /// Retrieves the next error item, or an empty "nothing" item if there are no more errors
        /// </summary>
        /// <returns>the next item, or "nothing" item if empty</returns>
        public ErrorRecordItem NextError()
        {
            // Each call advances the shared error enumeration, so a Fatal call while another
            // reader is mid-walk moves that reader too.
            return m_errors.NextItem();
        }
        /// <summary>
        /// Retrieves the next warning item, or an empty "nothing" item if there are no more warnings
        /// </summary>
        /// <returns>the next item, or "nothing" item if empty</returns>
        public ErrorRecordItem NextWarning()
        {
            return m_warnings.NextItem();
        }

        /// <summary>
        /// Asks how many errors are in this store
        /// </summary>
        /// <returns>the number of errors</returns>
        public int NumberOfErrors
        {
            get
            {
                return m_errors.NumberOfItems;
            }
        }

        /// <summary>
        /// Asks how many warnings are in this store
        /// </summary>
        /// <returns>the number of warnings</returns>
        public int NumberOfWarnings
        {
            get
            {
                return m_warnings.NumberOfItems;
            }
        }

        /// <summary>
        /// teardown, clean up for repeated runs
        /// </summary>
        public static void Teardown()
        {
            // The next Instance access builds a fresh, empty store, so errors from an earlier run
            // do not leak into the next.
            ErrorRecordStore.TheInstance = null;
        }

        //Singleton boiler plate code 
        //Singleton fields
        private static ErrorRecordStore TheInstance = new ErrorRecordStore();

        //private ctor
        private ErrorRecordStore()
        {
            m_errors = new ErrorRecord();
            m_warnings = new ErrorRecord();
            m_information = new ErrorRecord();

        }
        //instance fields
        private ErrorRecord m_errors, m_warnings, m_information;
    }
}
