/*
 * Plain data types for catalog entries and their fields. Most expose mutable virtual properties
 * whose strings start empty. ProductInfo and FieldDetail are set only through their constructors.
 * ReadOnlyFieldList snapshots a sequence of FieldDetail into a read-only list, while FieldList
 * keeps a replaceable mutable list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Catalog
{
    public class CatalogItem : ModelBase
    {
        public virtual string Name { get; set; } = "";
        public virtual string Code { get; set; } = "";
        public virtual string Description { get; set; } = "";
        public virtual bool IsActive { get; set; } = true;
        /// <summary>
        /// Tags has no initializer, so it is null until a list is assigned; check it before adding.
        /// </summary>
        public virtual List<string> Tags { get; set; }
        public virtual bool IsFeatured { get; set; }
        public virtual string Category { get; set; }
    }
    
    public class NoteOption : OptionBase, IIdentified
    {
        /// <summary>
        /// Nullable, so the flag has three states: true, false, or null, which is the default.
        /// </summary>
        public virtual bool? Flag { get; set; }
        public virtual string Note { get; set; } = "";
    }
    
    public class ProductInfo : IProductInfo, IDescribed, IIdentified, IIndexed
    {
        public virtual object Payload { get; } = "";
        public virtual long Size { get; } = -1;
        public virtual string Sku { get; } = "";
        public virtual string Brand { get; } = "";
        public virtual string Color { get; } = "";
        public virtual long Weight { get; } = -1;
        public virtual string Material { get; } = "";
        public virtual long Width { get; } = -1;
        public virtual long Height { get; } = -1;
        public virtual string Model { get; } = "";

        /// <summary>
        /// Every parameter is optional. Omitted text fields become empty strings and omitted
        /// numbers become -1, matching the property initializers. Payload is typed object, but the
        /// constructor only accepts a string.
        /// </summary>
        public ProductInfo(string payload = "", long size = -1, string sku = "", string brand = "", string color = "", long weight = -1, string material = "", long width = -1, long height = -1, string model = "")
        {
            Payload = payload;
            Size = size;
            Sku = sku;
            Brand = brand;
            Color = color;
            Weight = weight;
            Material = material;
            Width = width;
            Height = height;
            Model = model;
        }
    }
    
    public class FieldDetail : IIndexed, IIdentified
    {
        public virtual string Heading { get; } = "";
        public virtual object Value { get; }
        public virtual string Hint { get; }
        public virtual string Unit { get; }
        public virtual bool IsRequired { get; }

        /// <summary>
        /// The constructor assigns every property, so the empty-string initializer on Heading is
        /// replaced, even by a null heading.
        /// </summary>
        public FieldDetail(string heading, object value, string hint, string unit, bool isRequired)
        {
            Heading = heading;
            Value = value;
            Hint = hint;
            Unit = unit;
            IsRequired = isRequired;
        }
    }

    public class FieldList : ModelBase, IItemSource, IDescribed, IIdentified
    {
        public virtual IList<FieldDetail> Items { get; set; } = new List<FieldDetail>();
    }
    
    public class ReadOnlyFieldList : ModelBase, IItemSource, IDescribed, IIdentified, IIndexed
    {
        public virtual IList<FieldDetail> Fields { get; } 

        public ReadOnlyFieldList(IEnumerable<FieldDetail> items)
        {
            // ToList copies the sequence here, so later changes to the source do not show. The
            // wrapper makes Add or Remove throw NotSupportedException, and a null argument throws.
            Fields = new ReadOnlyCollection<FieldDetail>(items.ToList());
        }
    }
}
