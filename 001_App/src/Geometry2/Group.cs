/*
 * Declares plain mutable data holders. Every property is virtual and starts with a fresh default
 * object, so a new instance never holds a null unless one is assigned. Types implementing
 * IRefHolder carry a Vector3D Link, and types implementing ISeqHolder carry a LineSegment Sink.
 * Some properties are aliases that read and write another property's storage.
 */
using App.Contracts3;
using App.Parsing;
using Geometry;
using Model.Internals;
using StateHolders;

namespace Geometry2
{
    /// <summary>
    /// Pairs a ChannelHolder with a Polyline.
    /// </summary>
    public class SessionState : EntityBase, IStateful, IRecord
    {
        public virtual ChannelHolder Primary { get; set; } = new ChannelHolder();
        public virtual Polyline Secondary { get; set; } = new Polyline();

    }

}

namespace StateHolders
{
    /// <summary>
    /// Holds only a point; DocumentConfig uses two of these to back Left and Right.
    /// </summary>
    public class LinkHolder : IRefHolder, IRecord
    {
        public virtual Vector3D Link { get; set; } = new Vector3D();
    }

    /// <summary>
    /// Channel, Config and Frame share one backing object, so assigning any of the three replaces
    /// what the other two return.
    /// </summary>
    public class ChannelHolder : IRefHolder, IRecord
    {
        public virtual Vector3D Link { get; set; } = new Vector3D();
        public virtual DocumentConfig Channel { get; set; } = new DocumentConfig();
        public virtual DocumentConfig Config { get => Channel; set => Channel = value; }
        public virtual DocumentConfig Frame { get => Channel; set => Channel = value; }
    }

    /// <summary>
    /// Same single-Sink shape as the other ISeqHolder-only holders below.
    /// </summary>
    public class SinkHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// Has both a point and a segment. Mode starts as TokenKind.Comment until it is set.
    /// </summary>
    public class RouteHolder : ISeqHolder, IRecord, IRefHolder
    {
        public virtual Vector3D Link { get; set; }  = new Vector3D();
        public virtual LineSegment Sink { get; set; } = new LineSegment();
        public virtual TokenKind Mode { get; set; } = TokenKind.Comment;
    }

    public class SourceHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class TargetHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class ProbeHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class GaugeHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// Same as RouteHolder but without Mode.
    /// </summary>
    public class PathHolder : ISeqHolder, IRecord, IRefHolder
    {
        public virtual Vector3D Link { get; set; }  = new Vector3D();
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class MeterHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class TimerHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class CounterHolder : ISeqHolder, IRecord

    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// Target is a Vector3D while Band is a Vector3, two different types from the geometry
    /// libraries.
    /// </summary>
    public class DocumentConfig : IRefHolder, IRecord
    {
        public virtual Vector3D Link { get; set; } = new Vector3D();
        public virtual LinkHolder Primary { get; set; } = new LinkHolder();
        public virtual LinkHolder Secondary { get; set; } = new LinkHolder();
        public virtual Vector3D Target { get; set; } = new Vector3D();
        public virtual Vector3 Band { get; set; } = new Vector3();
        /// <summary>
        /// Left and Right hold no storage of their own: they forward to Primary.Link and
        /// Secondary.Link. Setting Left therefore changes the Primary holder, and assigning a new
        /// Primary changes what Left returns. They throw NullReferenceException if the holder has
        /// been set to null.
        /// </summary>
        public virtual Vector3D Left { get => Primary.Link; set => Primary.Link = value; }
        public virtual Vector3D Right { get => Secondary.Link; set => Secondary.Link = value; }
    }

    public class ScaleHolder : ISeqHolder, IRecord

    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// Same members and Mode default as RouteHolder.
    /// </summary>
    public class BufferHolder : ISeqHolder, IRecord, IRefHolder
    {
        public virtual Vector3D Link { get; set; }  = new Vector3D();
        public virtual LineSegment Sink { get; set; } = new LineSegment();
        public virtual TokenKind Mode { get; set; } = TokenKind.Comment;
    }

    public class WindowHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class FilterHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class QueueHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class StackHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// Same members as PathHolder.
    /// </summary>
    public class MapHolder : ISeqHolder, IRecord, IRefHolder
    {
        public virtual Vector3D Link { get; set; } = new Vector3D();
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class SetHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    public class ListHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }

    /// <summary>
    /// The last of the single-Sink holders.
    /// </summary>
    public class TableHolder : ISeqHolder, IRecord
    {
        public virtual LineSegment Sink { get; set; } = new LineSegment();
    }
}
