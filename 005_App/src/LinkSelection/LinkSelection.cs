/*
 * Tests Revit elements against a set of optional filters and uses that test to limit what the user
 * can pick in the Revit UI. FilterCriteria holds up to five filters; Matches skips any that are
 * null and rejects the element at the first one that fails. SelectionFilter wraps the criteria in
 * a FilterContext and passes itself as the ISelectionFilter to PickObject and PickObjects, so
 * Revit asks AllowElement about each candidate element. The picked references are then resolved to
 * elements of the active document.
 */
using Autodesk.Revit.DB;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB.Events;
using System.Windows.Controls;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using App.Lookups;

namespace LinkSelection
{
    /// <summary>
    /// Pairs a FilterCriteria with an ElementSettings query context; SelectionFilter reads only
    /// Criteria.
    /// </summary>
    public class FilterContext
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::App.Lookups.QueryContext elementSettings = new global::App.Lookups.SimpleFilter();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FilterCriteria criteria = new FilterCriteria();

        public global::App.Lookups.QueryContext ElementSettings
        {
            get
            {
                return this.elementSettings;
            }
            set
            {
                this.elementSettings = value;
            }
        }

        public FilterCriteria Criteria
        {
            get
            {
                return this.criteria;
            }
            set
            {
                this.criteria = value;
            }
        }
    }
}

namespace App.Lookups
{
    /// <summary>
    /// Of the five filters, only NameFilter has a non-null default, so a fresh instance tests the
    /// name rule and nothing else.
    /// </summary>
    public class FilterCriteria
    {
        public global::FilterRules.mm CategoryFilter
        {
            get
            {
                return this.categoryFilter;
            }
            set
            {
                this.categoryFilter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::FilterRules.mm categoryFilter = null;

        public global::FilterRules.mN FamilyFilter
        {
            get
            {
                return this.familyFilter;
            }
            set
            {
                this.familyFilter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::FilterRules.mN familyFilter = null;

        public global::FilterRules.FlagRule NameFilter
        {
            get
            {
                return this.nameFilter;
            }
            set
            {
                this.nameFilter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::FilterRules.FlagRule nameFilter = new global::FilterRules.FlagRule();

        public global::FilterRules.TypeSetFilter VisibilityFilter
        {
            get
            {
                return this.visibilityFilter;
            }
            set
            {
                this.visibilityFilter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::FilterRules.TypeSetFilter visibilityFilter = null;

        public global::Items.FilterRule ParameterFilter
        {
            get
            {
                return this.parameterFilter;
            }
            set
            {
                this.parameterFilter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private global::Items.FilterRule parameterFilter = null;

        /// <summary>
        /// Filters run in a fixed order: visibility, name, category, family, parameter. Each Passes
        /// call returns a nullable bool, and GetValueOrDefault turns null into a failure. Example:
        /// an element that passes the visibility filter but gets null from the name check returns
        /// false, and the later filters are never evaluated.
        /// </summary>
        public bool Matches(Element element)
        {
            // A null element is rejected before any filter is consulted.
            if (element == null)
            {
                return false;
            }
            if (this.VisibilityFilter != null && !global::ElementFiltering.UnitHelper.Passes(element, this.VisibilityFilter).GetValueOrDefault())
            {
                return false;
            }
            if (this.NameFilter != null && !global::ElementFiltering.UnitHelper.Passes(element, this.NameFilter).GetValueOrDefault())
            {
                return false;
            }
            if (this.CategoryFilter != null && !global::CriteriaFilters.ElementFilters.Passes(element, this.CategoryFilter).GetValueOrDefault())
            {
                return false;
            }
            if (this.FamilyFilter != null && !global::CriteriaFilters.ElementFilters.Passes(element, this.FamilyFilter).GetValueOrDefault())
            {
                return false;
            }
            if (this.ParameterFilter != null && !global::CriteriaFilters.ElementFilters.Passes(element, this.ParameterFilter).GetValueOrDefault())
            {
                return false;
            }
            return true;
        }
    }
}

namespace LinkSelection
{
    /// <summary>
    /// Revit selection filter whose element test is FilterCriteria.Matches.
    /// </summary>
    public class SelectionFilter : FilterBase, Autodesk.Revit.UI.Selection.ISelectionFilter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly FilterContext context;

        public FilterContext Context
        {
            get
            {
                return this.context;
            }
        }

        /// <summary>
        /// The criteria object is stored as it is, so changes the caller makes later affect later
        /// picks. It must not be null, because AllowElement calls Matches on it.
        /// </summary>
        public SelectionFilter(FilterCriteria criteria)
        {
            this.context = new FilterContext()
            {
                Criteria = criteria
            };
        }

        public bool AllowElement(Element element)
        {
            return this.Context.Criteria.Matches(element);
        }

        /// <summary>
        /// Every reference is accepted, so filtering happens only at element level.
        /// </summary>
        public bool AllowReference(Autodesk.Revit.DB.Reference reference, Autodesk.Revit.DB.XYZ position)
        {
            return true;
        }
        
        /// <summary>
        /// Passes this instance as the filter, so only elements accepted by AllowElement can be
        /// picked. A null prompt selects the overload without a prompt string.
        /// </summary>
        public Element PickLinkedElement(Autodesk.Revit.UI.UIDocument uiDocument, string prompt)
        {
            Autodesk.Revit.DB.Reference picked = null;
            if (prompt != null)
            {
                picked = uiDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, this, prompt);
            }
            else
            {
                picked = uiDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, this);
            }

            if (picked != null)
            {
                // The reference is resolved against the active UIDocument's Document.
                return uiDocument.Document.GetElement(picked);
            }
            return null;
        }

        /// <summary>
        /// Same flow as PickLinkedElement for several picks; elements come back in the order of the
        /// returned references, and a null result gives an empty list.
        /// </summary>
        public List<Element> PickElements(Autodesk.Revit.UI.UIDocument uiDocument, string prompt)
        {
            System.Collections.Generic.IList<Autodesk.Revit.DB.Reference> picked = null;
            if (prompt != null)
            {
                picked = uiDocument.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, this, prompt);
            }
            else
            {
                picked = uiDocument.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, this);
            }

            if (picked != null)
            {
                return new List<Element>(from e in picked select uiDocument.Document.GetElement(e));
            }
            return new List<Element>();
        }
    }
}
