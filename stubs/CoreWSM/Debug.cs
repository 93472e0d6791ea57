// Stand-in for the framework CoreWSM (not published, not served): logging, error reports and timing.
// Written from the app's calls; errors are written to the console, never swallowed silently.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CoreWSM.debug
{
    public enum DebugLevel { NONE = 0, ERROR = 1, INFO = 2, DEBUG = 3 }

    public static class CoreDebug
    {
        public static DebugLevel Level = Environment.GetEnvironmentVariable("GALLAVAN_DEBUG") == "1" ? DebugLevel.DEBUG : DebugLevel.ERROR;
    }

    public static class CoreLog
    {
        /// <summary>Writes a debug line when the level asks for it; Force writes it anyway.</summary>
        public static void debug(string Text, bool Force = false)
        {
            if (Force || CoreDebug.Level >= DebugLevel.DEBUG) Console.Error.WriteLine("[debug] " + Text);
        }

        public static void debugJSON(string Text, object Value, bool Force = false)
        {
            if (!(Force || CoreDebug.Level >= DebugLevel.DEBUG)) return;
            string json;
            try { json = JsonConvert.SerializeObject(Value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, MaxDepth = 3 }); }
            catch (Exception) { json = Value?.ToString(); }
            debug(Text + " " + json, Force);
        }
    }

    public static class CoreExceptionHandler
    {
        /// <summary>The error report: written to the error output with its stack (no Sentry here).</summary>
        public static void SentryException(Exception Ex, bool Is_Handled = true)
        {
            Console.Error.WriteLine("[error] " + Ex);
        }

        public static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception ex) SentryException(ex, false);
        }

        public static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            SentryException(e.Exception, false);
        }
    }

    public static class CorePerformance
    {
        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, DateTime> Open_Spans = new System.Collections.Concurrent.ConcurrentDictionary<string, DateTime>();

        public static void Initialize() { Open_Spans.Clear(); }

        public static void Track(string Name, bool Start)
        {
            if (Start) { Open_Spans[Name] = DateTime.Now; return; }
            if (Open_Spans.TryRemove(Name, out DateTime started))
                CoreLog.debug("performance " + Name + " " + (DateTime.Now - started).TotalMilliseconds.ToString("0") + " ms");
        }

        public static void Performance_Complete() { CoreLog.debug("performance complete, open spans: " + Open_Spans.Count); }
    }
}
