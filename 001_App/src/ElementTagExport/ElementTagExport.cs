/*
 * Declares the settings for exporting element tags through the Revit API: the Document, a profile
 * and tag options, lists of sheets, views, families and included or excluded categories, and
 * lookups keyed by name or by ElementKey2 for transforms, filters, links, per-element kinds,
 * paths, rows, view states, scales, overrides and existing tags. Every property has a setter, so
 * any step holding the settings can replace a whole list or dictionary. Two small enums and a
 * generic item wrapper sit alongside.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;


namespace ElementTagExport
{
    public enum ExportScope
    {
        Scope0,
        Scope1
    }

    public interface IExportSettings
    {
        Document Document
        {
            get;
            set;
        }

        ViewExportContext Profile
        {
            get;
            set;
        }

        TagLists Options
        {
            get;
            set;
        }

        List<Geometry.Pose> Sheets
        {
            get;
            set;
        }

        List<Geometry.ConstraintGroup> Views
        {
            get;
            set;
        }

        List<ElementKey2> Families
        {
            get;
            set;
        }

        /// <summary>
        /// The interface sets no precedence when a category appears in both IncludedCategories and
        /// ExcludedCategories.
        /// </summary>
        List<BuiltInCategory> IncludedCategories
        {
            get;
            set;
        }

        List<BuiltInCategory> ExcludedCategories
        {
            get;
            set;
        }

        /// <summary>
        /// The string-keyed dictionaries match keys with the comparer of the assigned instance; a
        /// plain new Dictionary&lt;string, …&gt; compares names ordinally and case-sensitively.
        /// </summary>
        Dictionary<string, Transform> TransformsByName
        {
            get;
            set;
        }

        Dictionary<string, ParameterFilterElement> FiltersByName
        {
            get;
            set;
        }

        Dictionary<string, RevitLinkInstance> LinksByName
        {
            get;
            set;
        }

        Dictionary<ElementKey2, Diagram.Model.SharedKindA> DesignByElement
        {
            get;
            set;
        }

        Dictionary<ElementKey2, Diagram.Model.SharedKindC> ScheduleByElement
        {
            get;
            set;
        }

        Dictionary<ElementKey2, Diagram.Model.Bundle> MaterialByElement
        {
            get;
            set;
        }

        /// <summary>
        /// Each key maps to a list of ElementId lists, so one name can hold several ordered
        /// sequences.
        /// </summary>
        Dictionary<string, List<List<ElementId>>> ParameterPaths
        {
            get;
            set;
        }

        Dictionary<string, List<List<ElementId>>> ParameterPathsAlt
        {
            get;
            set;
        }

        /// <summary>
        /// RowsById uses long keys, so int ids widen to them implicitly.
        /// </summary>
        Dictionary<long, List<App.Settings.SettingsBase>> RowsById
        {
            get;
            set;
        }

        Dictionary<ElementKey2, Geometry.Polyline> ViewStatesA
        {
            get;
            set;
        }

        Dictionary<ElementKey2, Geometry.Polyline> ViewStatesB
        {
            get;
            set;
        }

        Dictionary<ElementKey2, double> Scales
        {
            get;
            set;
        }

        Dictionary<ElementKey2, App.Curves.EmptyCalibration> ViewFilters
        {
            get;
            set;
        }

        Dictionary<ElementKey2, CachedDimensions> Overrides
        {
            get;
            set;
        }

        /// <summary>
        /// The view's tags by the key of the element each one tags (CollectLinkedElements leaves
        /// a tagged element out unless the options ask to retag it).
        /// </summary>
        Dictionary<ElementKey2, List<ElementId>> ExistingTags
        {
            get;
            set;
        }
    }

    public enum ExportKind
    {
        Kind0,
        Kind1,
        Kind2
    }

    public interface IExportItem<TOptions> where TOptions : Configuration2.OptionsBase
    {
        TOptions Item { get; set; }
    }
}
