// What 005's message log does beyond 001's Diagnostics.Logger (005's callers name that class Logger
// through GlobalUsings.cs, so 005's messages join the add-in's one log): messages with an
// exception, 005's event records, listeners of LogEventArgs, loaded assemblies.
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

        /// <summary>Logs a warning with the exception's text after the message.</summary>
        public static void RecordWarning(Exception exception, string message) => Diag.RecordWarning(message + Environment.NewLine + exception);

        /// <summary>Reports a picked-out message (its text).</summary>
        public static void Report(LogEventArgs message) => Diag.Report(message?.Djv);

        /// <summary>Logs an object (its text) as information.</summary>
        public static void LogValue(object value) => Diag.RecordNote(Convert.ToString(value));

        /// <summary>Logs again a message that a listener has picked out.</summary>
        public static void LogListened(LogEventArgs e) => Diag.Log(e?.Djv);

        /// <summary>Logs a progress stage.</summary>
        public static void LogStage(ProgressStage stage) => Diag.Log(stage?.Djv);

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
        public static void LogAssembly(Assembly assembly)
        {
            if (assembly != null) Diag.Log(assembly.FullName + (assembly.IsDynamic ? string.Empty : " " + assembly.Location));
        }
    }
}
