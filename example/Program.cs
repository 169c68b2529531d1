using System;
using Vector.DaVinci.PA.EEC.ErrorHandling;

namespace Example
{
    /// <summary>
    /// A model object as the converter passes it as context: it has an AsrPath.
    /// </summary>
    public sealed class Component
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="asrPath">the object's path</param>
        public Component(string asrPath)
        {
            m_asrPath = asrPath;
        }

        /// <summary>
        /// The object's path, shown as the context of an item.
        /// </summary>
        public string AsrPath
        {
            get { return m_asrPath; }
        }

        private string m_asrPath;
    }

    /// <summary>
    /// Collects errors and warnings, reads them back and stops on a fatal error.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ErrorRecordStore store = ErrorRecordStore.Instance;
            store.AddItem(ErrorRecordItemFactory.Error(ErrorId.M1009, "shortName missing", new Component("/Pkg/SwcA")));
            store.AddItem(ErrorRecordItemFactory.Warning(ErrorId.M1006, "raster not parsed, default set", null));
            store.AddItem(ErrorRecordItemFactory.Error(ErrorId.X1001, "port without name", null, "port 3"));
            // Repeated: the store keeps it once.
            store.AddItem(ErrorRecordItemFactory.Warning(ErrorId.M1006, "raster not parsed, default set", null));

            Console.WriteLine("Errors: " + store.NumberOfErrors + ", warnings: " + store.NumberOfWarnings);
            ErrorRecordItem item;
            while ((item = store.NextError()).Severity != ErrorSeverityType.eNothing)
            {
                Console.WriteLine(item);
            }
            while ((item = store.NextWarning()).Severity != ErrorSeverityType.eNothing)
            {
                Console.WriteLine(item);
            }

            try
            {
                ErrorRecordItemFactory.Fatal(ErrorId.E1002, "ECU extract only had a hex file buffer", null);
            }
            catch (EcuExtractConverterException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
