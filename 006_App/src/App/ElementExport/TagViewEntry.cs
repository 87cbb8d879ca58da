/*
 * Defines two data holders. TagViewEntry describes one tag entry: its element id, host keys,
 * offset, leader record, style, the names of its view, type, family and category, and two clash
 * counts. Only the clash counts raise change notifications, so a view bound to the other
 * properties sees a new value only when it rereads them. TagFilterSettings stores name, family and
 * type strings plus a sort order and display flags, has no base class and raises no notifications
 * at all.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using App.Strings;

namespace App.ElementExport
{
    /// <summary>
    /// Implements ISourceElement alongside PageEntry; reference-typed fields start null and Offset
    /// starts at zero until a caller fills them.
    /// </summary>
    public class TagViewEntry : PageEntry, App.Model.ISourceElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string viewName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string typeName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string familyName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string categoryName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ElementId tagElementId;
        /// <summary>
        /// Hosts starts null and nothing here creates the list, so a caller must assign one before
        /// adding keys.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ElementModel.ElementKey> hosts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double offset;
        /// <summary>
        /// LeaderSettings and TagStyle hold records from the element and schedule models; assigning
        /// them sends no notification.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ElementModel.TagRecord leaderSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ScheduleModel.TagElement tagStyle;

        public ElementId TagElementId
        {
            get => tagElementId;
            set => tagElementId = value;
        }

        public List<ElementModel.ElementKey> Hosts
        {
            get => hosts;
            set => hosts = value;
        }

        public double Offset
        {
            get => offset;
            set => offset = value;
        }

        public ElementModel.TagRecord LeaderSettings
        {
            get => leaderSettings;
            set => leaderSettings = value;
        }

        public ScheduleModel.TagElement TagStyle
        {
            get => tagStyle;
            set => tagStyle = value;
        }


        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string ViewName
        {
            get => viewName;
            set => viewName = value;
        }

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string TypeName
        {
            get => typeName;
            set => typeName = value;
        }

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string FamilyName
        {
            get => familyName;
            set => familyName = value;
        }

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string CategoryName
        {
            get => categoryName;
            set => categoryName = value;
        }
        
        /// <summary>
        /// Both clash-count setters notify on every assignment, including one that repeats the
        /// current value.
        /// </summary>
        private int tagClashCount;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public int TagClashCount
        {
            get { return tagClashCount; }
            set
            {
                tagClashCount = value;
                OnPropertyChanged(StringTable.LazyString544());
            }
        }

        private int elementClashCount;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public int ElementClashCount
        {
            get { return elementClashCount; }
            set
            {
                elementClashCount = value;
                OnPropertyChanged(StringTable.LazyString545());
            }
        }
    }

    /// <summary>
    /// Its defaults come from the field initializers below rather than from a constructor.
    /// </summary>
    public class TagFilterSettings
    {
        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Name, FamilyName and TypeName all start with the same string-table value rather than
        /// null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = StringTable.LazyString68();

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string FamilyName
        {
            get => familyName;
            set => familyName = value;
        }

        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string familyName = StringTable.LazyString68();

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string TypeName
        {
            get => typeName;
            set => typeName = value;
        }

        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string typeName = StringTable.LazyString68();


        public long SortOrder
        {
            get => sortOrder;
            set => sortOrder = value;
        }

        /// <summary>
        /// SortOrder starts at -1 rather than zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long sortOrder = -1;

        public bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }

        /// <summary>
        /// These flags, like the three below, state false explicitly, which matches the bool
        /// default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;


        public bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;


        public bool ShowLeader
        {
            get => showLeader;
            set => showLeader = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showLeader = false;


        public bool ShowLabel
        {
            get => showLabel;
            set => showLabel = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showLabel = false;


        public bool ShowEndpoint
        {
            get => showEndpoint;
            set => showEndpoint = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showEndpoint = false;
    }
}
