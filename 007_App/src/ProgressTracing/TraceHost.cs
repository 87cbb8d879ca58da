using System.Collections.Generic;
using Autodesk.Revit.UI;

namespace ProgressTracing
{
    /// <summary>The progress of the long runs: nested steps with a title, a count and a position,
    /// and a cancel request that the runs check between their steps.</summary>
    public class TraceHost
    {
        public static TraceHost Instance { get; } = new TraceHost();

        /// <summary>The document the runs work on.</summary>
        public static UIDocument Current { get; set; }

        public TraceHost Writer => this;

        /// <summary>The open steps, innermost last.</summary>
        public Stack<ProgressStep> Steps { get; } = new Stack<ProgressStep>();

        /// <summary>Set to stop the running steps; cleared when the last step closes.</summary>
        public bool IsCancelled { get; set; }

        public void BeginProgress(string text, int count, string title) => Steps.Push(new ProgressStep { Text = text, Count = count, Title = title });

        public void UpdateProgress(object value)
        {
            if (Steps.Count > 0) Steps.Peek().Position++;
        }

        public void EndProgress()
        {
            if (Steps.Count > 0) Steps.Pop();
            if (Steps.Count == 0) IsCancelled = false;
        }

        public void EndAll()
        {
            Steps.Clear();
            IsCancelled = false;
        }

        public bool IsCancelRequested() => IsCancelled;
    }

    /// <summary>One open progress step.</summary>
    public class ProgressStep
    {
        public string Text { get; set; }
        public string Title { get; set; }
        public int Count { get; set; }
        public int Position { get; set; }
    }
}
