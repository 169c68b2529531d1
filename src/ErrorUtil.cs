using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
    
    /// <summary>
    /// misc utility methods and classes for error handling
    /// </summary>
    public sealed class ErrorUtil
    {
        private ErrorUtil()
        {   // we don't instantiate this class
        }
        /// <summary>
        /// Prints a message and detail to log
        /// </summary>
        /// <param name="why">big message</param>
        /// <param name="what">detail message</param>
        public static void Complain(String why, String what)
        {
            //we should use stderr at this point, not the TextWriter m_log
            if (string.IsNullOrEmpty(why))
            {
                // Null or empty text writes nothing, which is what lets callers pass the empty
                // end-of-queue item straight through.
                return;
            }
            TextWriter error=Console.Error;
            error.WriteLine(why);
            // The detail is always written, so the one-argument overload emits an extra empty line
            // after each message.
            error.WriteLine(what);
            // Flushing keeps messages in order even if the process ends right after, as when Fatal
            // throws.
            error.Flush();
        }

        /// <summary>
        /// Just prints the message (and a line feed) to log
        /// </summary>
        /// <param name="why">message</param>
        public static void Complain(String why)
        {
            Complain(why, "");
        }

         /// <summary>
        /// Fetch the detailed error messages from the exception (and its inner exceptions)
        /// </summary>
        /// <param name="e">execption to parse for error messages</param>
      /// <param name="errorList">list of Strings to receive the messages</param>
        public static void GetAllErrorInfosFromException(Exception e, List<String> errorList)
        {
            if(e == null)
            {
                return;
            }

           // Throws NullReferenceException if errorList is null; messages are added outer
           // exception first, then inner ones.
           if(e.Message.Length > 0)
            {       // these properties reveal more exception details
                errorList.Add(e.Message);
            }

            // Key Exception e.InnerException is often wrapped around real execption tsk tsk
            if(e.InnerException!= null)
            {
                // Depth first: the full inner chain is collected before this level's loader logs.
                GetAllErrorInfosFromException(e.InnerException, errorList);
            }
            // These checks handle the exception itself at every level of recursion, so each
            // fusion log and loader exception is listed once, by the level that holds it.
            if( e is FileLoadException)
            {
                FileLoadException fileLoadException = e as FileLoadException;
                if (fileLoadException != null && fileLoadException.FusionLog != null)
                {
                    // Fusion logs are split on newline only, so any carriage return stays at the
                    // end of each entry.
                    foreach(String s in fileLoadException.FusionLog.Split('\n'))
                    {
                        errorList.Add(s);
                    }
                }
            }
            if( e is FileNotFoundException)
            {
                FileNotFoundException fileNotFoundException = e as FileNotFoundException;
                if (fileNotFoundException != null && fileNotFoundException.FusionLog != null)
                {
                    foreach(String s in fileNotFoundException.FusionLog.Split('\n'))
                    {
                        errorList.Add(s);
                    }
                }
            }
            System.Reflection.ReflectionTypeLoadException typeLoadException = e as System.Reflection.ReflectionTypeLoadException;
            if (typeLoadException != null)
            {
                // LoaderExceptions can hold null entries; the null check at the top of the method
                // skips them.
                foreach (System.Exception loaderException in typeLoadException.LoaderExceptions)
                {
                    GetAllErrorInfosFromException( loaderException, errorList);
                }
            }
        }

    }


    /// <summary>
    /// Converter-specific exception which signals generally a fatal error that was not otherwise caught.
    /// Can be followed by an "All is ruined, we can't generate a thing" alert box or something similar.
    /// </summary>
    [Serializable]
    public class EcuExtractConverterException : System.Exception
    {

        public EcuExtractConverterException() { }
        protected EcuExtractConverterException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public EcuExtractConverterException(string sMessage)
            : base(sMessage) { }
        public EcuExtractConverterException(string sMessage, System.Exception eInnerExpection)
            : base(sMessage, eInnerExpection) { }


        // prepend a bit of info to the message

        public override string Message
        {
            get
            {
                // Every read of Message adds the prefix, including when Fatal's text reaches a
                // top-level handler.
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "ECU Extract Converter fatal runtime error: {0}",
                    base.Message);
            }
        }

       public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        
    }
}
