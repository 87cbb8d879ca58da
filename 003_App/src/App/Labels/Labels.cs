/*
 * Declares four attribute-info records: one wrapping a Shape, one carrying text fields and tags,
 * and two holding three doubles each under minimum and maximum names.
 */
using System.Collections.Generic;
using Annotations4;
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace App.Labels
{
    public class Holder : AttributeInfo, IValued
    {
        /// <summary>
        /// Config has no initializer and stays null until set.
        /// </summary>
        public virtual Shape Config { get; set; }

        public Holder()
        {
        }
    }

    public class Labels2 : AttributeInfo, IValued
    {
        /// <summary>
        /// Every text field starts from StringTable.GetString1() rather than null, and Tags starts
        /// as an empty list that callers can add to directly.
        /// </summary>
        public virtual string Name { get; set; } = StringTable.GetString1();

        public virtual string Title { get; set; } = StringTable.GetString1();

        public virtual string Summary { get; set; } = StringTable.GetString1();

        public virtual string Code { get; set; } = StringTable.GetString1();

        public virtual List<string> Tags { get; set; } = new List<string>();

        public Labels2()
        {
        }
    }

    public class Extents : AttributeInfo, IValued
    {
        /// <summary>
        /// Each minimum carries RuleAltGamma, while the maxima in Bounds carry no attribute.
        /// </summary>
        [RuleAltGamma]
        public virtual double MinX { get; set; }

        [RuleAltGamma]
        public virtual double MinY { get; set; }

        [RuleAltGamma]
        public virtual double MinZ { get; set; }

        public Extents()
        {
        }
    }

    public class Bounds : AttributeInfo, IValued
    {
        public virtual double MaxX { get; set; }

        public virtual double MaxY { get; set; }

        public virtual double MaxZ { get; set; }

        public Bounds()
        {
        }
    }
}
