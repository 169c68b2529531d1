using System;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
    /// <summary>
    /// Describes an error or warning that occurred during EIC
    /// </summary>
    public sealed class ErrorRecordItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">id (m1000-level=metadata, x1000-level=export, e1000-level=EIC) </param>
        /// <param name="sev">priority/severity</param>
        /// <param name="msg1">the detail message text</param>
        /// <param name="context">the object to describe some specifics in more detail,i.e. Domain Model object, Export object, etc.</param>
         public ErrorRecordItem(string id, ErrorSeverityType sev, string msg1, object context)
            : this(id, sev, msg1, context, "") { }

		public ErrorRecordItem(string id, ErrorSeverityType sev, string msg1, object context, string msg2)
		{
			m_id = id;
            m_severity = sev;
            m_msg1 = msg1;
            m_context = context;
            m_msg2 = msg2;
		}

		public ErrorSeverityType Severity
		{
			get { return m_severity; }
		}

        /// <summary>
        /// Converts this item to string (with specified provider)
        /// </summary>
        /// <param name="formatter">the format provider (i.e. CultureInfo.InvariantCulture)</param>
        /// <returns>message string</returns>
        public string ToString(IFormatProvider formatter)
        {
            // The empty end-of-queue item prints as an empty string, so Complain writes nothing
            // for it.
            if (m_severity == ErrorSeverityType.eNothing)
            {
                return "";
            }
            StringBuilder b = new StringBuilder();

            switch (m_severity)
            {
				case ErrorSeverityType.eFatal:
				    b.Append("[FatalError] ");
                    break;
                case ErrorSeverityType.eError:
                    b.Append("[Error] ");
                    break;
                case ErrorSeverityType.eWarning:
                    b.Append("[Warning] ");
                    break;
                case ErrorSeverityType.eInformation:
                    b.Append("[Information] ");
                    break;
                default:
                    break;
            }
            // Only format arguments use the provider; the id is never null for factory-made items
            // because it comes from ErrorId.ToString.
            b.AppendFormat(formatter, "EcuExtractConverter: {0}", m_id);
            if (m_context != null)
            {
                b.AppendFormat(formatter, " (Context: {0}) ", ExtractName(m_context));
            }

            // This call uses the current culture, not the given provider; a null msg1 formats as
            // empty text. Example: "[Error] EcuExtractConverter: M1009 (Context: Foo)  missing;".
            b.AppendFormat(" {0}", m_msg1);

            if (!String.IsNullOrEmpty(m_msg2))
            {
                // The second message is appended only when non-empty, so the empty default from
                // the short overloads adds nothing.
                b.AppendFormat(formatter, "/ {0} ", m_msg2);  //adding second string
            }
            b.Append(";");
            return b.ToString();
        }

        /// <summary>
        /// Converts this item to string (with invariant culture)
        /// </summary>
        /// <returns>message string</returns>
        public override string ToString()
        {
            // Deduplication in ErrorRecord relies on this text, so changing the format changes
            // which items count as duplicates.
            return ToString(CultureInfo.InvariantCulture);
        }


         /// <summary>
         /// Resolves a display name for the context: an exception message wins, then an AsrPath
         /// property value, then the runtime type name.
         /// </summary>
         private static string ExtractName(object context)
        {
            
            string name =""; 
                // try to find the asr path property
             PropertyInfo[ ] properties = context.GetType().GetProperties();
            MethodInfo method;
            foreach (PropertyInfo pi in properties)
            {
                method = pi.GetGetMethod();
                // Matches by getter name, so any public AsrPath property with a getter is used
                // whatever its declaring type; a property without a public getter is skipped.
                if (method != null && method.Name.Equals("get_AsrPath"))
                {
                    // The cast throws if the AsrPath getter returns something other than a string
                    // or null.
                    name = (string) method.Invoke(context, null);
                    break;
                }
            }
             // Checked after the property scan, so an exception context always shows its message
             // even if it also has an AsrPath.
             if (context is Exception)  //always pretty-print the exception message
            {
                return ((Exception)context).Message;
            }

            // A null or empty AsrPath falls back to the short type name.
            if ((name == null) || (name.Length <= 0))
            {
                return context.GetType().Name;
            }

            return name;
        }

        //data members
        private ErrorSeverityType m_severity;
        private string m_msg1;
		private string m_id;
        private object m_context;
        private string m_msg2;
    
    }
}
