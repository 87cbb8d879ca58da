/*
 * Holds an animation's delay, which starts at 0, and its header and footnote captions, which stay
 * null until assigned.
 */
using ShapeModels;
using System.Xml.Serialization;

namespace Model
{
    public class Animation : IEntity
    {
        public virtual double Delay { get; set; } = 0;
        public virtual Caption Header { get; set; } = default!;
        public virtual Caption Footnote { get; set; } = default!;

    }
}
