/*
 * Carries descriptive data for one element on top of Catalog.DataObject: a name, category, type
 * and level ids, and six free-text fields. Each of the ten properties is virtual and only reads or
 * writes its own private field, with no checks or change tracking. Any string or id, including
 * null, is stored as given. Every field starts null, so a fresh instance reports null everywhere
 * until the caller fills it in.
 */
namespace App.Elements
{
    public class ElementInfo : global::Catalog.DataObject
    {
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// CategoryId, TypeId and LevelId hold Revit ElementId objects as given. Null and
        /// ElementId.InvalidElementId are different values, and nothing here converts one into the
        /// other.
        /// </summary>
        public virtual Autodesk.Revit.DB.ElementId CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
        public virtual Autodesk.Revit.DB.ElementId TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
        public virtual Autodesk.Revit.DB.ElementId LevelId
        {
            get { return levelId; }
            set { levelId = value; }
        }
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }
        public virtual string Comments
        {
            get { return comments; }
            set { comments = value; }
        }
        public virtual string Author
        {
            get { return author; }
            set { author = value; }
        }
        public virtual string Key
        {
            get { return key; }
            set { key = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        public virtual string Notes
        {
            get { return notes; }
            set { notes = value; }
        }
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable windows,
        /// so an inspected instance shows only the properties instead of every value twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string name = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Autodesk.Revit.DB.ElementId categoryId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Autodesk.Revit.DB.ElementId typeId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Autodesk.Revit.DB.ElementId levelId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string description = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string comments = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string author = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string key = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string code = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string notes = null;
    }
}
