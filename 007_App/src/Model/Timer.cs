/*
 * Holds a duration starting at 0 and start and end captions that are null until assigned.
 */
using ShapeModels;
using System.Xml.Serialization;

namespace Model
{
    public class Timer : IEntity
    {
        public virtual double Duration { get; set; } = 0;
        public virtual Caption StartLabel { get; set; } = default!;
        public virtual Caption EndLabel { get; set; } = default!;

    }
}
