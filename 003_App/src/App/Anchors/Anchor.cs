/*
 * Anchor entity holding a node reference, three attribute-tagged numbers and an optional Frame,
 * with no behaviour of its own.
 */
using Annotations4;
using App.Core;
using App.Layouts;
using App.Segments;

namespace App.Anchors
{
    public class Anchor : EntityBase, Curve2, IGeometryItem, IValued
    {
        /// <summary>
        /// Each anchor gets its own new NodeRef, so Reading is non-null until reassigned.
        /// </summary>
        public virtual NodeRef Reading { get; set; } = new NodeRef();

        [LabelRecord]
        public virtual double Alpha { get; set; }

        [RuleAltGamma]
        public virtual double Beta { get; set; }

        [RuleKappa]
        public virtual double Gamma { get; set; }

        public virtual Frame Frame { get; set; }

        public Anchor()
        {
        }
    }
}
