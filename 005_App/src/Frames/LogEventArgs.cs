// A logged message as 005's log listeners and the usage log get it (text in Djv, kind, message), an
// error record carrying the value it names, and a progress stage.
using System;

namespace Frames
{
    public class LogEventArgs : EventArgs
    {
        public string Djv { get; set; }

        public FrameKind Kind { get; set; }

        public string Message { get => Djv; set => Djv = value; }
    }

    /// <summary>An error whose Value names what it is about; the usage log caches that value.</summary>
    public class ErrorItem : LogEventArgs
    {
        public ErrorItem() => Kind = FrameKind.Value1;

        public string Value { get; set; }
    }

    /// <summary>A stage of a long run.</summary>
    public class ProgressStage : LogEventArgs { }
}
