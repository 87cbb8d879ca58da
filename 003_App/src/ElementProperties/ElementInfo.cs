/*
 * Holds descriptive values for one element: a name, three Revit element ids for category, type and
 * level, and six text fields. Each value is a plain settable property over a private field that
 * starts as null, and setters do no checks, so readers must allow for any value being unset. The
 * class adds these values to what Common.ElementBase provides.
 */
using System.Diagnostics;

namespace ElementProperties
{
    /// <summary>
    /// Every property is virtual, so a derived class can change how any single value is stored or
    /// computed while callers keep using the same names.
    /// </summary>
    public class ElementInfo : Common.ElementBase
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so watch windows list each value once,
        /// through its property, rather than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = null;

        public virtual string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Null here means no id has been assigned; nothing in this class turns null into an
        /// invalid-id value, so callers must test for null themselves.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.ElementId categoryId = null;

        public virtual Autodesk.Revit.DB.ElementId CategoryId
        {
            get => categoryId;
            set => categoryId = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.ElementId typeId = null;

        public virtual Autodesk.Revit.DB.ElementId TypeId
        {
            get => typeId;
            set => typeId = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.ElementId levelId = null;

        public virtual Autodesk.Revit.DB.ElementId LevelId
        {
            get => levelId;
            set => levelId = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string prefix = null;

        public virtual string Prefix
        {
            get => prefix;
            set => prefix = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string suffix = null;

        public virtual string Suffix
        {
            get => suffix;
            set => suffix = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description = null;

        public virtual string Description
        {
            get => description;
            set => description = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = null;

        public virtual string Label
        {
            get => label;
            set => label = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tooltip = null;

        public virtual string Tooltip
        {
            get => tooltip;
            set => tooltip = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notes = null;

        public virtual string Notes
        {
            get => notes;
            set => notes = value;
        }
    }
}
