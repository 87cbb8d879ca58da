/*
 * Wraps a double Scale, tagged by a Descriptor type; an explicit cast from double builds a holder
 * with that scale.
 */
using Annotations4;
using App.Core;

namespace MeasurementModels
{
    public class ScaleHolder<TDescriptor> : IMeasurable, IValued where TDescriptor : Descriptor, new()
    {
        public virtual double Scale { get; set; }
        public static explicit operator ScaleHolder<TDescriptor>(double scale) => new ScaleHolder<TDescriptor>() { Scale = scale };
    }
}
