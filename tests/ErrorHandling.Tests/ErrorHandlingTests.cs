/*
 * Exercises the error-handling library through xUnit: making items of each severity, an item's
 * one-line text, the choice of context name, the store's counting and read-out, the fatal path,
 * console complaints and the gathering of exception messages. Each test instance resets the store
 * singleton and redirects Console.Error to a StringWriter in its constructor. Dispose then
 * restores Console.Error, switches information output back on and tears the store down again.
 * Because these are process-wide, the assembly runs tests one at a time, so no test sees another's
 * items or output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Vector.DaVinci.PA.EEC.ErrorHandling;
using Xunit;

// The store's singleton, OutputInformation and Console.Error are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ErrorHandling.Tests
{
    /// <summary>
    /// One test per job of the library, then the rules those jobs rest on.
    /// Each test starts from a fresh store and puts back what it changed.
    /// </summary>
    public sealed class ErrorHandlingTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put the real error stream back after the constructor redirected it.
        /// </summary>
        private readonly TextWriter m_savedError = Console.Error;
        /// <summary>
        /// Receives everything written to Console.Error during one test, so Fatal and Complain
        /// output can be compared as text.
        /// </summary>
        private readonly StringWriter m_error = new StringWriter();

        public ErrorHandlingTests()
        {
            // Drops any store left by earlier code, so the next Instance access builds a new,
            // empty store, as the store test checks after its own Teardown.
            ErrorRecordStore.Teardown();
            Console.SetError(m_error);
        }

        public void Dispose()
        {
            Console.SetError(m_savedError);
            // The factory test switches information output off; without this reset, later tests
            // would get null from Information.
            ErrorRecordItemFactory.OutputInformation = true;
            ErrorRecordStore.Teardown();
        }

        /// <summary>A converter object as a context: it has an AsrPath.</summary>
        private sealed class Swc
        {
            public Swc(string path) { AsrPath = path; }
            public string AsrPath { get; }
        }

        /// <summary>An exception context that has an AsrPath too.</summary>
        private sealed class PathException : Exception
        {
            public PathException() : base("boom") { }
            /// <summary>
            /// Gives the exception both a message and an AsrPath, so the context test can show
            /// which one wins.
            /// </summary>
            public string AsrPath { get { return "/Pkg/SwcA"; } }
        }

        /// <summary>A context with a property that has no public getter.</summary>
        private sealed class WriteOnly
        {
            /// <summary>
            /// Has no public getter; the context test expects the type name here, not a value from
            /// this property.
            /// </summary>
            public string Name { set { } }
        }

        [Fact]
        public void FactoryMakesItemsOfEachSeverityAndSuppressesInformationWhenSwitchedOff()
        {
            Assert.Equal(ErrorSeverityType.eError, ErrorRecordItemFactory.Error(ErrorId.M1001, "m", null).Severity);
            Assert.Equal(ErrorSeverityType.eError, ErrorRecordItemFactory.Error(ErrorId.M1001, "m", null, "x").Severity);
            Assert.Equal(ErrorSeverityType.eWarning, ErrorRecordItemFactory.Warning(ErrorId.M1001, "m", null).Severity);
            Assert.Equal(ErrorSeverityType.eWarning, ErrorRecordItemFactory.Warning(ErrorId.M1001, "m", null, "x").Severity);
            Assert.Equal(ErrorSeverityType.eInformation, ErrorRecordItemFactory.Information(ErrorId.M1001, "m", null).Severity);
            Assert.Equal(ErrorSeverityType.eInformation, ErrorRecordItemFactory.Information(ErrorId.M1001, "m", null, "x").Severity);

            // With information switched off, both overloads return null, and adding that null to
            // the store changes no count.
            ErrorRecordItemFactory.OutputInformation = false;
            Assert.Null(ErrorRecordItemFactory.Information(ErrorId.M1001, "m", null));
            Assert.Null(ErrorRecordItemFactory.Information(ErrorId.M1001, "m", null, "x"));
            ErrorRecordStore.Instance.AddItem(ErrorRecordItemFactory.Information(ErrorId.M1001, "m", null));
            Assert.Equal(0, ErrorRecordStore.Instance.NumberOfErrors + ErrorRecordStore.Instance.NumberOfWarnings);
        }

        [Fact]
        public void ItemPrintsOneLineWithIdContextAndMessages()
        {
            // With a context, the name follows in parentheses and two spaces precede the message;
            // without one, as below, the detail follows a slash and a space comes before the
            // closing semicolon.
            Assert.Equal("[Error] EcuExtractConverter: M1009 (Context: /Pkg/SwcA)  shortName missing;",
                ErrorRecordItemFactory.Error(ErrorId.M1009, "shortName missing", new Swc("/Pkg/SwcA")).ToString());
            Assert.Equal("[Warning] EcuExtractConverter: X1004 too complex/ see block ;",
                ErrorRecordItemFactory.Warning(ErrorId.X1004, "too complex", null, "see block").ToString());
            // An item of severity eNothing prints as an empty string; it is the kind of item
            // readers get once the store runs dry.
            Assert.Equal("", new ErrorRecordItem("", ErrorSeverityType.eNothing, "", null).ToString());
        }

        [Fact]
        public void ContextNameIsExceptionMessageThenAsrPathThenTypeName()
        {
            // The exception's message is chosen even though this exception also has an AsrPath.
            Assert.Contains("(Context: boom)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new PathException()).ToString());
            Assert.Contains("(Context: /Pkg/SwcA)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new Swc("/Pkg/SwcA")).ToString());
            // An empty or null AsrPath is not used, and the context's short type name appears
            // instead.
            Assert.Contains("(Context: Swc)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new Swc("")).ToString());
            Assert.Contains("(Context: Swc)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new Swc(null)).ToString());
            Assert.Contains("(Context: Object)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new object()).ToString());
            Assert.Contains("(Context: WriteOnly)", ErrorRecordItemFactory.Error(ErrorId.E1001, "m", new WriteOnly()).ToString());
        }

        [Fact]
        public void StoreFilesCountsAndHandsOutItemsOldestFirstWithoutRepeats()
        {
            ErrorRecordStore store = ErrorRecordStore.Instance;
            ErrorRecordItem fatal = new ErrorRecordItem("F1", ErrorSeverityType.eFatal, "f", null);
            ErrorRecordItem error = ErrorRecordItemFactory.Error(ErrorId.M1001, "e", null);
            ErrorRecordItem warning = ErrorRecordItemFactory.Warning(ErrorId.M1002, "w", null);
            store.AddItem(fatal);
            store.AddItem(error);
            // Equal to the error above, so it is not filed twice: the count below is 2, the fatal
            // item plus one error, since fatal items count as errors, information is not counted
            // and null is ignored.
            store.AddItem(ErrorRecordItemFactory.Error(ErrorId.M1001, "e", null));
            store.AddItem(warning);
            store.AddItem(ErrorRecordItemFactory.Information(ErrorId.M1003, "i", null));
            store.AddItem(null);

            Assert.Equal(2, store.NumberOfErrors);
            Assert.Equal(1, store.NumberOfWarnings);
            // Items come out oldest first, and the fatal item is handed out with the errors.
            Assert.Same(fatal, store.NextError());
            Assert.Same(error, store.NextError());
            // Once all errors are read, NextError returns an item of severity eNothing rather than
            // null, and keeps doing so on later calls.
            Assert.Equal(ErrorSeverityType.eNothing, store.NextError().Severity);
            Assert.Equal(ErrorSeverityType.eNothing, store.NextError().Severity);
            Assert.Same(warning, store.NextWarning());
            Assert.Equal(ErrorSeverityType.eNothing, store.NextWarning().Severity);

            ErrorRecordStore.Teardown();
            // Teardown replaces the singleton, so the next Instance is a new, empty store.
            Assert.NotSame(store, ErrorRecordStore.Instance);
            Assert.Equal(0, ErrorRecordStore.Instance.NumberOfErrors);
            Assert.Equal(ErrorSeverityType.eNothing, ErrorRecordStore.Instance.NextWarning().Severity);
        }

        [Fact]
        public void FatalWritesEveryStoredErrorThenThrows()
        {
            ErrorRecordStore.Instance.AddItem(ErrorRecordItemFactory.Error(ErrorId.M1001, "first", null));
            ErrorRecordStore.Instance.AddItem(ErrorRecordItemFactory.Warning(ErrorId.M1002, "warned", null));
            // Already read: Fatal still writes it, as adding the fatal item starts the errors anew.
            ErrorRecordStore.Instance.NextError();

            EcuExtractConverterException e = Assert.Throws<EcuExtractConverterException>(
                () => ErrorRecordItemFactory.Fatal(ErrorId.E1002, "hex only", null));

            string fatalText = "[FatalError] EcuExtractConverter: E1002 hex only;";
            Assert.Equal("ECU Extract Converter fatal runtime error: " + fatalText, e.Message);
            string nl = Environment.NewLine;
            // Only errors are written, each followed by a blank line: the M1001 error first, then
            // the fatal item; the warning is not written.
            Assert.Equal("[Error] EcuExtractConverter: M1001 first;" + nl + nl + fatalText + nl + nl, m_error.ToString());
            // The fatal item is filed as well, so the store holds two errors afterwards.
            Assert.Equal(2, ErrorRecordStore.Instance.NumberOfErrors);
        }

        [Fact]
        public void ComplainWritesMessageAndDetailButNothingForEmptyMessage()
        {
            ErrorUtil.Complain("why", "what");
            // A null message writes nothing, even with detail, and so does an empty one, so only
            // the first call's two lines appear.
            ErrorUtil.Complain(null, "what");
            ErrorUtil.Complain("");
            Assert.Equal("why" + Environment.NewLine + "what" + Environment.NewLine, m_error.ToString());
        }

        [Fact]
        public void MessagesAreGatheredOuterFirstThroughTheInnerChain()
        {
            List<string> messages = new List<string>();
            // Messages are added from the outermost exception inward by following InnerException.
            ErrorUtil.GetAllErrorInfosFromException(
                new InvalidOperationException("outer", new ArgumentException("middle", new Exception("inner"))), messages);
            // A null exception adds nothing to the list.
            ErrorUtil.GetAllErrorInfosFromException(null, messages);
            Assert.Equal(new[] { "outer", "middle", "inner" }, messages);
        }

        [Fact]
        public void LoaderExceptionsAreWalkedAndNullEntriesSkipped()
        {
            List<string> messages = new List<string>();
            // Two loader slots, one of them null: only the non-null loader exception adds a
            // message, so the list holds two entries. Only the start of the first entry is
            // checked.
            ErrorUtil.GetAllErrorInfosFromException(new ReflectionTypeLoadException(
                new Type[] { null, null }, new Exception[] { new TypeLoadException("no type A"), null }, "types failed"), messages);
            Assert.StartsWith("types failed", messages[0]);
            Assert.Equal("no type A", messages[1]);
            Assert.Equal(2, messages.Count);

            // Wrapped: each loader message is still listed once.
            messages.Clear();
            ErrorUtil.GetAllErrorInfosFromException(new Exception("wrap", new ReflectionTypeLoadException(
                new Type[] { null }, new Exception[] { new TypeLoadException("no type A") }, "types failed")), messages);
            // Three entries: the wrapper's message, the type-load message and the loader message,
            // which is not repeated when the inner chain reaches the wrapped exception.
            Assert.Equal(3, messages.Count);
            Assert.Equal("no type A", messages[2]);
        }

        [Fact]
        public void FusionLogLinesFollowTheMessage()
        {
            List<string> messages = new List<string>();
            // The fusion log is split at line breaks, and each line is listed after the
            // exception's own message.
            ErrorUtil.GetAllErrorInfosFromException(new LoggedLoadException("load failed", "line 1\nline 2"), messages);
            Assert.Equal(new[] { "load failed", "line 1", "line 2" }, messages);

            // Wrapped: the log lines are still listed once.
            messages.Clear();
            ErrorUtil.GetAllErrorInfosFromException(new Exception("wrap", new LoggedLoadException("load failed", "line 1")), messages);
            Assert.Equal(new[] { "wrap", "load failed", "line 1" }, messages);
        }

        [Fact]
        public void ConverterExceptionPrefixesMessageAndKeepsInner()
        {
            Exception inner = new IOException("disk");
            EcuExtractConverterException e = new EcuExtractConverterException("stopped", inner);
            // A fixed prefix goes before the given message, and the inner exception is kept as
            // passed.
            Assert.Equal("ECU Extract Converter fatal runtime error: stopped", e.Message);
            Assert.Same(inner, e.InnerException);
        }

        /// <summary>
        /// A FileLoadException that carries a fusion log, which only the serialization
        /// constructor can set on this runtime.
        /// </summary>
        private sealed class LoggedLoadException : FileLoadException
        {
#pragma warning disable SYSLIB0050, SYSLIB0051
            public LoggedLoadException(string message, string fusionLog)
                : base(Info(message, fusionLog), default) { }

            private static SerializationInfo Info(string message, string fusionLog)
            {
                // Built for FileLoadException so that the base constructors find the keys they
                // read.
                SerializationInfo info = new SerializationInfo(typeof(FileLoadException), new FormatterConverter());
                // Fills in the fields a plain Exception stores, its message included, which
                // Exception's serialization constructor reads before FileLoadException reads its
                // own keys.
                new Exception(message).GetObjectData(info, default);
                info.AddValue("FileLoad_FileName", "a.dll");
                // FileLoadException reads this key into its FusionLog property.
                info.AddValue("FileLoad_FusionLog", fusionLog);
                return info;
            }
#pragma warning restore SYSLIB0050, SYSLIB0051
        }
    }
}
