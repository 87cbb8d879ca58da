// Missing own type written from its callers: 005's message log. Every member that does what a
// member of 001's Diagnostics.Logger does forwards to it, so 005's messages join the add-in's one log
// (errors, warnings, notes; listeners; assembly loading).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using App.Attachments;
using Frames;
using Diag = Diagnostics.Logger;

namespace AssemblyHooks
{
    public static class Logger
    {
        private static readonly Dictionary<EventHandler<LogEventArgs>, EventHandler<TimestampedRecord>> listeners =
            new Dictionary<EventHandler<LogEventArgs>, EventHandler<TimestampedRecord>>();

        // Errors.
        public static void Error(string message) => Diag.Error(message);
        public static void LogError(string message) => Diag.LogError(message);
        public static void LogError(Exception exception, string message) => Diag.LogError(exception, message);
        public static void x12fda70f04f7dce3(string message) => Diag.x12fda70f04f7dce3(message);
        public static void x12fda70f04f7dce3(Exception exception, string message) => Diag.LogError(exception, message);

        // Warnings.
        public static void Warn(string message) => Diag.Warn(message);
        public static void Warning(string message) => Diag.Warning(message);
        public static void LogWarning(string message) => Diag.LogWarning(message);
        public static void RegisterWarning(string message) => Diag.LogWarning(message);
        public static void RegisterNegative(string message) => Diag.LogWarning(message);
        public static void ShowMessage(string message) => Diag.ShowMessage(message);
        public static void ShowTaskMessage(string message) => Diag.ShowMessage(message);
        public static void Report(string message) => Diag.Report(message);
        public static void Report(LogEventArgs message) => Diag.Report(message?.Djv);
        public static void xdb7fa1a37a59bfc0(string message) => Diag.xdb7fa1a37a59bfc0(message);
        public static void xdb7fa1a37a59bfc0(Exception exception, string message) => Diag.xdb7fa1a37a59bfc0(message + Environment.NewLine + exception);

        // Notes.
        public static void Log(string message) => Diag.Log(message);
        public static void Info(string message) => Diag.Info(message);
        public static void LogInfo(string message) => Diag.LogInfo(message);
        public static void LogMessage(string message) => Diag.LogMessage(message);
        public static void Write(string message) => Diag.Write(message);
        public static void Output(string message) => Diag.Write(message);
        public static void AppendOutput(string message) => Diag.Write(message);
        public static void RegisterEvent(string message) => Diag.Log(message);
        public static void x7fc88e13b0d7f6ee(string message) => Diag.x7fc88e13b0d7f6ee(message);

        /// <summary>Logs an object (its text) as information.</summary>
        public static void xb174ed52183cfcb9(object value) => Diag.x7fc88e13b0d7f6ee(Convert.ToString(value));

        /// <summary>Logs again a message that a listener has picked out.</summary>
        public static void x49e47c507682c670(LogEventArgs e) => Diag.Log(e?.Djv);

        /// <summary>Logs a progress stage.</summary>
        public static void x636610a557f725c0(RY stage) => Diag.Log(stage?.Djv);

        // Capture scopes: while one is open, the kinds passed as true are not recorded.
        public static void RegisterModule(bool errors, bool warnings, bool notes) => Diag.BeginCapture(errors, warnings, notes);
        public static void x06d8fca4895c23c8(bool errors, bool warnings, bool notes) => Diag.BeginCapture(errors, warnings, notes);
        public static void CloseModule() => Diag.EndCapture();
        public static void xe146add476a58b5e() => Diag.EndCapture();

        /// <summary>Hands every later message to <paramref name="listener"/> until unsubscribed.</summary>
        public static void Subscribe(EventHandler<LogEventArgs> listener)
        {
            if (listener == null || listeners.ContainsKey(listener)) return;
            EventHandler<TimestampedRecord> forward = (sender, record) => listener(sender, new LogEventArgs { Djv = record.Code });
            listeners[listener] = forward;
            Diag.Subscribe(forward);
        }

        public static void Unsubscribe(EventHandler<LogEventArgs> listener)
        {
            if (listener != null && listeners.TryGetValue(listener, out var forward))
            {
                Diag.Unsubscribe(forward);
                listeners.Remove(listener);
            }
        }

        // Assemblies.
        public static Assembly LoadAssembly(string path) => Assembly.LoadFrom(path);
        public static object xf174d432ce4fc994(string path) => LoadAssembly(path);
        public static List<Assembly> LoadAssemblies(string folder, string pattern, bool recursive, bool reload) => Diag.FindAssemblies(folder, pattern, recursive, reload);
        public static void LogAssembly(Assembly assembly)
        {
            if (assembly != null) Diag.Log(assembly.FullName + (assembly.IsDynamic ? string.Empty : " " + assembly.Location));
        }
    }
}
