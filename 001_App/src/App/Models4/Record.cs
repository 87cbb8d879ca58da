/*
 * Record carries one Curve2 detail that starts as a new Polyline, so Details is non-null on
 * construction.
 */
using App.Contracts3;
using Elements2;
using Geometry;
using Model.Nodes;
using Records4;
using Storage;

namespace App.Models4
{
    public partial class Record : EntityBase, Container, IEntity, IRecord, IOriginated, IStorable, Contact, IDescribable
    {
        public virtual Curve2 Details { get; set; } = new Polyline();
    }
}
