/*
 * Plain data holders: ElementGroup and FilterSet collect element, tag and filter information, and
 * ElementLink pairs a Revit element id with a tag record. Every property is virtual and only reads
 * or writes its backing field. The fields are hidden from the debugger, so only the properties
 * show while stepping through code. No setter checks its value, and collections are exposed
 * directly, so callers share and can change the same instances.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Codes
{
    public partial class ElementGroup
    {
        /// <summary>
        /// Starts at -1 rather than 0 until a caller assigns an id.
        /// </summary>
        public virtual int GroupId { get => groupId; set => groupId = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private int groupId = -1;
        /// <summary>
        /// Each new instance gets its default label from the string table through this field
        /// initializer.
        /// </summary>
        public virtual string Label { get => label; set => label = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string label = App.Strings.StringTable.LazyString68();
        public virtual ScheduleModel.ItemContext Source { get => source; set => source = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private ScheduleModel.ItemContext source = null;
        public virtual ElementModel.TagCollections Style { get => style; set => style = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private ElementModel.TagCollections style = null;
        /// <summary>
        /// Nested list that starts empty, with no inner lists. Each inner list must be created
        /// before elements can be added to it.
        /// </summary>
        public virtual List<List<ScheduleModel.TagElement>> Rows { get => rows; set => rows = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private List<List<ScheduleModel.TagElement>> rows = new List<List<ScheduleModel.TagElement>>();
    }

    public class FilterSet
    {
        /// <summary>
        /// Defaults to a new ElementModel.KeyBuilder, which must therefore be assignable to
        /// ClashSettings. Each FilterSet gets its own instance.
        /// </summary>
        public virtual ElementModel.ClashSettings Criteria { get => criteria; set => criteria = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementModel.ClashSettings criteria = new ElementModel.KeyBuilder();
        public virtual ScheduleModel.ItemContext Scope { get => scope; set => scope = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ScheduleModel.ItemContext scope = null;
        public virtual Dictionary<ElementModel.ElementKey, ScheduleModel.ScaleSource> Overrides { get => overrides; set => overrides = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<ElementModel.ElementKey, ScheduleModel.ScaleSource> overrides = new Dictionary<ElementModel.ElementKey, ScheduleModel.ScaleSource>();
        /// <summary>
        /// Rules, Exclusions, Conditions, Appearance, Bindings and ParameterFilters start as null,
        /// unlike Overrides and NamedRows, so code must assign a list or object before it adds to
        /// or reads from them.
        /// </summary>
        public virtual List<ScheduleModel.RuleEntry> Rules { get => rules; set => rules = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ScheduleModel.RuleEntry> rules;
        public virtual List<ScheduleModel.ExclusionEntry> Exclusions { get => exclusions; set => exclusions = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ScheduleModel.ExclusionEntry> exclusions;
        public virtual List<ScheduleModel.ConditionEntry> Conditions { get => conditions; set => conditions = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ScheduleModel.ConditionEntry> conditions;
        public virtual ElementModel.TagCollections Appearance { get => appearance; set => appearance = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementModel.TagCollections appearance;
        public virtual List<ElementModel.TagRecord> Bindings { get => bindings; set => bindings = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementModel.TagRecord> bindings;
        public virtual List<Autodesk.Revit.DB.ParameterFilterElement> ParameterFilters { get => parameterFilters; set => parameterFilters = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.ParameterFilterElement> parameterFilters;
        /// <summary>
        /// Starts as an empty dictionary. Each value is a nested list with the same shape as
        /// ElementGroup.Rows.
        /// </summary>
        public virtual Dictionary<string, List<List<ScheduleModel.TagElement>>> NamedRows { get => namedRows; set => namedRows = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, List<List<ScheduleModel.TagElement>>> namedRows = new Dictionary<string, List<List<ScheduleModel.TagElement>>>();
    }

    public partial class ElementLink : SharedModels.ModelItem, SharedModels.IModelItem
    {
        /// <summary>
        /// TargetId and Target both start null and are set separately. Nothing here keeps them
        /// referring to the same element.
        /// </summary>
        public virtual Autodesk.Revit.DB.ElementId TargetId { get => targetId; set => targetId = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.ElementId targetId = null;
        public virtual ElementModel.TagRecord Target { get => target; set => target = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementModel.TagRecord target = null;
    }
}
