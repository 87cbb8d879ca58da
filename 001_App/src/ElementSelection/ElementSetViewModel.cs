/*
 * Keeps a live list of Revit elements that match the user's current choices. Two selection view
 * models are built over the same document and settings, and each raises SelectionChanged. Either
 * one triggers a full requery that clears Elements and refills it from the document using a
 * combined filter. ApplyOptions can preset both selections from a saved query and then runs a
 * single requery itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Collections;
using App.Models;
using FilterModel;
using Resources;
using RevitHelpers;
using RevitLinkSelection;
using Rules;

namespace ElementSelection
{
    public class ElementSetViewModel : ViewModelBase
    {
        public Autodesk.Revit.DB.Document Document { get => _document; }
        /// <summary>
        /// Settings is read at every requery, so replacing it takes effect on the next selection
        /// change, not at once.
        /// </summary>
        public SelectionSettings Settings { get => _settings; set => _settings = value; }

        public DocumentSelectionViewModel FilterSource => _filterSource;
        public CategorySelectionViewModel CategoryFilterSource => _categoryFilterSource;
        public RangeObservableCollection<Autodesk.Revit.DB.Element> Elements
        {
            get => _elements;
            private set => this.SetProperty(ref _elements, value, StringTable.ItemsPropertyName());
        }

        /// <summary>
        /// Created once and afterwards only cleared and refilled, so bindings to Elements keep
        /// seeing the same collection instance.
        /// </summary>
        private RangeObservableCollection<Autodesk.Revit.DB.Element> _elements = new RangeObservableCollection<Autodesk.Revit.DB.Element>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Autodesk.Revit.DB.Document _document;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SelectionSettings _settings;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly DocumentSelectionViewModel _filterSource;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly CategorySelectionViewModel _categoryFilterSource;

        /// <summary>
        /// Without a query, Elements stays empty until one of the two selections changes.
        /// </summary>
        public ElementSetViewModel(Autodesk.Revit.DB.Document document, SelectionSettings fentetorApplication)
        {
            this._document = document;
            this.Settings = fentetorApplication;

            _filterSource = new DocumentSelectionViewModel(document, fentetorApplication);
            FilterSource.SelectionChanged += OnSelectionChanged;

            _categoryFilterSource = new CategorySelectionViewModel(document, fentetorApplication);
            CategoryFilterSource.SelectionChanged += OnSelectionChanged;
        }

        public ElementSetViewModel(Autodesk.Revit.DB.Document document, SelectionSettings fentetorApplication, ElementQuery data) : this(document, fentetorApplication)
        {
            ApplyOptions(data);
        }

        /// <summary>
        /// Both handlers are detached while the ids are set, so neither SetSelectedIds call can
        /// start its own requery. One ExtractTagged runs after both are in place, and then the
        /// handlers are reattached. A null query changes nothing, including Elements.
        /// </summary>
        public void ApplyOptions(ElementQuery data)
        {
            if (data != null)
            {
                FilterSource.SelectionChanged -= OnSelectionChanged;
                CategoryFilterSource.SelectionChanged -= OnSelectionChanged;

                FilterSource.SetSelectedIds(data.Ids);
                CategoryFilterSource.SetSelectedIds(data.ParentIds);
                ExtractTagged();

                FilterSource.SelectionChanged += OnSelectionChanged;
                CategoryFilterSource.SelectionChanged += OnSelectionChanged;
            }
        }

        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            ExtractTagged();
        }

        private void ExtractTagged()
        {
            Elements.Clear();
            var familysymbolFilter = FilterFactory.ToIdSet(FilterSource.GetSelectedIds());
            var idFilter = new ElementIdSet()
            {
                Ids = CategoryFilterSource.GetSelectedIds().ToHashSet()
            };
            // The three criteria entries from the settings join the id set from
            // CategoryFilterSource as rules, while the ids from FilterSource go into Record and
            // the exclude condition into Selection.
            var categoryFilter = this.Settings.Criteria.IncludeFilter;
            var viewFilter = this.Settings.Criteria.IncludeRule;
            var selectionFilter = this.Settings.Criteria.ExcludeRule;

            var filter = new ElementSelection2()
            {
                Record = familysymbolFilter,
                FilterRules = new System.Collections.Generic.List<FilterRule2>() { idFilter, categoryFilter, viewFilter, selectionFilter },
                Selection = Settings.Criteria.ExcludeCondition
            };
            Elements.AddRange(RevitDocumentExtensions.CollectElementsInScope(this.Document, filter, true, true, false));
        }
    }
}
