/*
 * Document2 gathers a document's parts: lists of labels, sections, footnotes, images, links,
 * tables and fonts, plus layout options, page size, orientation, style, title, format and two
 * geometry values. Each list and object property gets a new instance at construction, so a fresh
 * Document2 has no null members until a caller assigns one. The aliases at the top make Size2,
 * Placement, Element2 and LayoutOptions resolve to the namespaces they name, whatever the imported
 * namespaces also declare.
 */
using LayoutOptions = Model.Layout.LayoutOptions;
using Size2 = App.Charts.Size2;
using Placement = Model2.Placement;
using Element2 = Model2.Element2;
using System.Collections.Generic;
using App.Charts;
using App.Contracts3;
using Elements2;
using Geometry;
using Layout;
using Model.Nodes;
using Model2;
using Records4;
using Storage;

namespace App.Models4
{
    public partial class Document2 : EntityBase, Container, IEntity, IRecord, ITargeted, IStorable, IPersistable, IDescribable
    {
        public virtual List<string> Labels5 { get; set; } = new List<string>();

        public virtual List<Motion> Sections { get; set; } = new List<Motion>();

        public virtual List<Particle> Footnotes { get; set; } = new List<Particle>();

        public virtual List<Range2> Images { get; set; } = new List<Range2>();

        public virtual List<Point3> Links { get; set; } = new List<Point3>();

        public virtual List<Color2> Tables { get; set; } = new List<Color2>(); 

        public virtual List<Margins2> Fonts { get; set; } = new List<Margins2>();

        /// <summary>
        /// Typed through the alias as Model.Layout.LayoutOptions, not as any LayoutOptions from the
        /// imported Layout namespace.
        /// </summary>
        public virtual LayoutOptions Margins { get; set; } = new LayoutOptions();

        /// <summary>
        /// Resolves to App.Charts.Size2 through the alias, so width and height start at 0.0.
        /// </summary>
        public virtual Size2 PageSize { get; set; } = new Size2();

        public virtual Placement Orientation { get; set; } = new Placement();

        public virtual Element2 Style { get; set; } = new Element2();

        public virtual string Title { get; set; } = "";


        public virtual UnitLevel Format { get; set; } = UnitLevel.Default;


        public virtual Vector3D Metadata { get; set; } = new Vector3D();

        /// <summary>
        /// A new Polyline is assigned through the Curve2 type, so Attributes starts non-null.
        /// </summary>
        public virtual Curve2 Attributes { get; set; } = new Polyline();

    }
}
