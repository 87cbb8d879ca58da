/*
 * Groups four captions, one for each side; each starts null through default! and must be assigned
 * before it is read.
 */
using ShapeModels;
using System.Xml.Serialization;

namespace Model
{
    public class Bounds : IEntity
    {
        public virtual Caption Top { get; set; } = default!;
        public virtual Caption Bottom { get; set; } = default!;
        public virtual Caption Left { get; set; } = default!;
        public virtual Caption Right { get; set; } = default!;

    }
}
