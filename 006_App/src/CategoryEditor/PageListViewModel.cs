using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using App.Codes;
using App.ElementExport;
using ScheduleModel;

namespace CategoryEditor
{
    /// <summary>
    /// The view model of the tag review list (PageSelectionWindow), with only the members the host
    /// event handlers and the dialog handler call: the reviewed tags, the tag filter of the run, and
    /// whether the list itself drives the host's selection.
    /// </summary>
    public class PageListViewModel
    {
        public PageListViewModel()
        {
        }

        /// <summary>The review list of a tagging run: its rows and the run's tag filter (the window's first option is kept).</summary>
        public PageListViewModel(List<TagViewEntry> entries, FilterSet filterSet, bool firstOption)
        {
            foreach (TagViewEntry entry in entries) ComponentResults.Add(entry);
            TargetTags = filterSet;
            FirstOption = firstOption;
        }

        public ObservableCollection<TagViewEntry> ComponentResults { get; } = new ObservableCollection<TagViewEntry>();

        /// <summary>The row the user opened (double click).</summary>
        public TagViewEntry ActiveEntry { get; set; }

        public bool FirstOption { get; }

        public FilterSet TargetTags { get; set; }

        public bool ShouldIgnoreSelection { get; set; }

        /// <summary>The review's tag arrangements, built once per set of selected tags (key: their sorted ids) and cycled through on each call.</summary>
        public Dictionary<string, List<List<TagElement>>> CachedArrangements { get; } = new Dictionary<string, List<List<TagElement>>>();

        /// <summary>Selects the rows of the tags selected in the host, and only those.</summary>
        public void RefreshSelectionList(List<ElementId> selectedIds)
        {
            foreach (TagViewEntry entry in ComponentResults) entry.IsSelected = selectedIds.Contains(entry.TagElementId);
        }
    }
}
