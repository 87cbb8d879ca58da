/*
 * Holds the top-level export configuration as plain mutable properties with defaults: a viewport,
 * lists of filters, sections and element keys, several flags and two enum choices. Each property
 * is virtual and backed by a private field hidden from the debugger. Derived types such as
 * CompositeSettings can therefore override an accessor while the state stays in one place. No
 * setter validates or copies its value; each one replaces the stored reference, so callers share
 * any list they assign.
 */
using System.Collections.Generic;
using App.Contracts3;
using Diagram.Model;
using Configuration2;
using ElementTagExport;

namespace App.Settings
{
    public class ExportOptions : EntityBase
    {
        public virtual Viewport2 Primary
        {
            get { return primary; }
            set { primary = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Viewport2 primary = new Viewport2();

        /// <summary>
        /// Fully qualified because an unqualified ExportOptions inside App.Settings resolves to
        /// this class. The list holds the ElementTagExport type of the same name, not instances of
        /// this class.
        /// </summary>
        public virtual List<ElementTagExport.ExportOptions> Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        /// <summary>
        /// Unlike Sections and RetagKeys, this list starts null, so code must check for null or
        /// assign a list before it adds filters.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ElementTagExport.ExportOptions> filters = null;

        public virtual List<SettingsBase> Sections
        {
            get { return sections; }
            set { sections = value; }
        }

        /// <summary>
        /// Starts as an empty list. Its entries can be any SettingsBase subclass, such as
        /// ElementOptions, ScaledSettings or TypedSettings.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<SettingsBase> sections = new List<SettingsBase>();

        /// <summary>
        /// IsVisible, IsPrintable and IsEditable default to true; IsCompressed, IsReadOnly and
        /// IsArchived default to false. A new instance keeps these values until a setter runs.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = true;

        public virtual bool IsPrintable
        {
            get { return isPrintable; }
            set { isPrintable = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isPrintable = true;

        public virtual bool IsCompressed
        {
            get { return isCompressed; }
            set { isCompressed = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isCompressed = false;

        public virtual bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEditable = true;

        public virtual Diagram.Model.SharedKindB Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        /// <summary>
        /// Quality starts at Kind0 while Layout below starts at Kind1. Changing either initializer
        /// changes what every new instance reports.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Diagram.Model.SharedKindB quality = Diagram.Model.SharedKindB.Kind0;

        public virtual Diagram.Model.SharedKindD Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Diagram.Model.SharedKindD layout = Diagram.Model.SharedKindD.Kind1;

        public virtual bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isReadOnly = false;

        public virtual bool IsArchived
        {
            get { return isArchived; }
            set { isArchived = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isArchived = false;

        /// <summary>
        /// Keys of elements that already carry a tag in the view but are to be tagged again
        /// (CollectLinkedElements keeps them beside the untagged ones). Starts empty.
        /// </summary>
        public virtual List<ElementKey2> RetagKeys
        {
            get { return retagKeys; }
            set { retagKeys = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ElementKey2> retagKeys = new List<ElementKey2>();
    }
}
