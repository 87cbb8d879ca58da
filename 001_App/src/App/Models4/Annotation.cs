/*
 * Annotation pairs a text string, empty by default, with a Curve2 note that starts as a new
 * Polyline rather than null.
 */
using App.Contracts3;
using Geometry;
using Model.Nodes;
using Records4;
using Storage;

namespace App.Models4
{
    public partial class Annotation : EntityBase, ITargeted, IEntity, IRecord, IStorable, IPersistable, IDescribable
    {
        public virtual string Text { get; set; } = "";

        public virtual Curve2 Note { get; set; } = new Polyline();
    }
}
