namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
    /// <summary>
    /// A robust factory to create error record items
    /// </summary>
    public sealed class ErrorRecordItemFactory
    {

        /// <summary>
        /// Static, so the setting applies process-wide and stays unchanged after
        /// ErrorRecordStore.Teardown.
        /// </summary>
        private static bool m_outputInformation = true;

        private ErrorRecordItemFactory()
        {
        }

        /// <summary>
        /// Creates a fatal error item, reports all errors so far and throws
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <param name="msg2">second part of detail message.  May be null.</param>
        public static void Fatal(ErrorId id, string msg1, object context, string msg2)
        {
            // The item is stored before the dump loop runs, so the fatal error itself is printed
            // with the earlier errors.
            ErrorRecordItem item = new ErrorRecordItem(id.ToString(),
                ErrorSeverityType.eFatal, msg1, context, msg2);

            // Fatal and ordinary errors share one store; a repeated fatal message is not stored
            // again but is still thrown.
            ErrorRecordStore.Instance.AddItem(item);
            //print out all of the errors so far
            ErrorRecordItem nextError = null;
            //until the nothing item returns
            do 
            {
                // Adding restarted the error enumeration, so this loop prints every stored error
                // from the oldest one, not only those not yet printed.
                nextError = ErrorRecordStore.Instance.NextError();
                //print the errors out
                ErrorUtil.Complain(nextError.ToString());
            } while (nextError.Severity != ErrorSeverityType.eNothing);
            // Always throws; the method never returns normally, so callers can treat this call as
            // the end of conversion.
            throw new EcuExtractConverterException(item.ToString());
        }

        /// <summary>
        /// Creates a fatal error item, reports all errors so far and throws
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        public static void Fatal(ErrorId id, string msg1, object context)
        {
            Fatal(id, msg1, context, "");
        }

        /// <summary>
        /// Creates an error item and returns it
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <param name="msg2">second part of detail message.  May be null.</param>
        /// <returns>the newly constructed error item</returns>
        public static ErrorRecordItem Error(ErrorId id, string msg1, object context, string msg2)
        {
            // Error, Warning and Information only build the item; nothing is stored until the
            // caller passes it to ErrorRecordStore.AddItem.
            return new ErrorRecordItem(id.ToString(),
                ErrorSeverityType.eError, msg1, context, msg2);
        }

        /// <summary>
        /// Creates an error item and returns it
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <returns>the newly constructed error item</returns>
        public static ErrorRecordItem Error(ErrorId id, string msg1, object context)
        {
            return Error(id, msg1, context, "");
        }

        /// <summary>
        /// Creates a warning item and returns it
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <param name="msg2">second part of detail message.  May be null.</param>
        /// <returns>the newly constructed error item</returns>
        public static ErrorRecordItem Warning(ErrorId id, string msg1, object context, string msg2)
        {
            return new ErrorRecordItem(id.ToString(),
               ErrorSeverityType.eWarning, msg1, context, msg2);
        }

        /// <summary>
        /// Creates a warning item and returns it
        /// </summary>
        /// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <returns>the newly constructed error item</returns>
        public static ErrorRecordItem Warning(ErrorId id, string msg1, object context)
        {
            return Warning(id, msg1, context, "");
        }

        /// <summary>
        /// Creates an information item and returns it
        /// </summary>
	/// <param name="id">error id</param>
        /// <param name="msg1">first part of the detail message.  May be null.</param>
        /// <param name="context">the detail message context.</param>
        /// <param name="msg2">second part of detail message.  May be null.</param>
        /// <returns>the newly constructed error item</returns>
		public static ErrorRecordItem Information(ErrorId id, string msg1, object context, string msg2)
		{
            //always ignore an information record unless we've got that property set
            if (ErrorRecordItemFactory.OutputInformation)
			{
				// When output is off, null is returned; ErrorRecordStore.AddItem ignores null, so
				// a suppressed item can be passed on unchecked.
				return new ErrorRecordItem(id.ToString(),
				   ErrorSeverityType.eInformation, msg1, context, msg2);
			}

			return null;
		}

		/// <summary>
		/// Creates an information item and returns it
		/// </summary>
		/// <param name="id">error id</param>
		/// <param name="msg1">first part of the detail message.  May be null.</param>
		/// <param name="context">the detail message context.</param>
        /// <returns>the newly constructed error item</returns>
		public static ErrorRecordItem Information(ErrorId id, string msg1, object context)
		{
			//always ignore an information record unless we've got that property set
			if (ErrorRecordItemFactory.OutputInformation)
			{
				// The outer check repeats the one in the four-argument overload; both must hold
				// for an item to be made.
				return Information(id, msg1, context, "");
			}
			return null;
		}

        /// <summary>
        /// Asks if information item output should be enabled.  Default is to output them
        /// </summary>
        /// <returns>if true, information items are produced; otherwise, information item will be suppressed</returns>
        public static bool OutputInformation
        {
           get  { return m_outputInformation; }
           set  { m_outputInformation = value;}
        }

    }
}
