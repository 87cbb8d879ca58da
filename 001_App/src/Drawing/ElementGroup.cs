/*
 * Three entity types describe a group of framed elements: a group holds a list of frames, each
 * frame pairs an analysis object with edge, size and depth values and an optional binding, and a
 * binding links a source axis set to a target curve.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Settings2;
using Annotations3;
using Geometry;
using Model.Nodes;
using Records4;
using Storage;

namespace Drawing
{
    public class ElementGroup : EntityBase, Attribute2, IRecord, IContainerNode, IEntity
    {
        /// <summary>
        /// Starts empty; frames keep the order in which they were added.
        /// </summary>
        public virtual List<ElementFrame> Elements { get; set; } = new List<ElementFrame>();
    }

    public class ElementFrame : EntityBase
    {
        public virtual IAnalysisBase Frame { get; set; }
        /// <summary>
        /// Null by default, so a frame may have no source-to-target link.
        /// </summary>
        public virtual ElementBinding2 Binding { get; set; } = null;
        [SettingProfile05]
        public virtual double Left { get; set; } = 0;
        [SettingProfile05]
        public virtual double Top { get; set; } = 0;
        [SettingProfile05]
        public virtual double Right { get; set; } = 0;
        [SettingProfile05]
        public virtual double Bottom { get; set; } = 0;
        [SettingProfile05]
        public virtual double Width { get; set; } = 0;
        [SettingProfile05]
        public virtual double Height { get; set; } = 0;
        [SettingProfile05]
        public virtual double Depth { get; set; } = 0;
    }

    public partial class ElementBinding2 : EntityBase, ITargeted, IEntity, IRecord, IStorable, IPersistable, IDescribable
    {
        public virtual AxisSet Source { get; set; } = null;
        public virtual Curve2 Target2 { get; set; } = null;
    }
}
