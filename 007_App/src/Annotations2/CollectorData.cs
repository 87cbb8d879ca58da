/*
 * Plain data holders: one pairs Revit elements and profiles with an export filter, the other pairs
 * tag bounds with one.
 */
using Autodesk.Revit.DB;
using x49477a8d420d3da1;

namespace Annotations2
{
    public class ElementBundle
    {
        public virtual System.Collections.Generic.List<Element> Elements { get; set; } = new System.Collections.Generic.List<Element>();
        public virtual System.Collections.Generic.List<Model.Profile> Groups { get; set; } = new System.Collections.Generic.List<Model.Profile>();
        public virtual ExportFilter Info { get; set; }
    }

    public class ItemBundle
    {
        /// <summary>
        /// Unlike the lists in ElementBundle, Items starts out null until a caller assigns it.
        /// </summary>
        public virtual System.Collections.Generic.List<TagBounds> Items { get; set; }
        public virtual ExportFilter Details { get; set; }
    }
}
