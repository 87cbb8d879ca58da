/*
 * Size2 stores a width and a height as doubles, both 0.0 until set, so a new instance is an empty
 * size.
 */
using App.Contracts2;
using App.Contracts3;
using Elements2;

namespace App.Charts
{
    public class Size2 : EntityBase, IMeasurable, Container, IEntity, IRecord
    {
        public virtual double Width { get; set; } = 0.0;

        public virtual double Height { get; set; } = 0.0;
    }
}
