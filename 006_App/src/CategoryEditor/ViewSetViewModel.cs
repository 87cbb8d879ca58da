/*
 * Prepares the data for a dialog that moves document views between a checked list and an unchecked
 * list, then writes the checked ones to a shared configuration. The constructor reads the view
 * sheet sets and each non-template view that passes a view filter from the active document. Views
 * whose id value is already stored in the configuration start out checked. Two sorted views over
 * the same list split the items by IsChecked. The add and remove commands flip IsChecked on
 * selected items, SelectSetViews checks the members of the selected set, and SaveEmptyTagSettings
 * stores the checked ids back into the configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.ElementExport;
using App.Strings;
using Notifications;
using Commands;
using ElementHelpers;
using RevitTagging;
using Fentetor.Data;
using Sessions;

namespace CategoryEditor
{
    public class ViewSetViewModel
        : NotifyBase
    {
        /// <summary>
        /// Both filtered collection views are built over this list, and every command changes its
        /// items in place instead of replacing the list.
        /// </summary>
        private List<ViewSheetItem> views;
        private List<TagElementItem> sets;
        private ICommand addViewsCommand;
        private ICommand removeViewsCommand;
        private ICommand saveEmptyTagSettingsCommand;
        private System.ComponentModel.ICollectionView viewsCheckedView;
        private System.ComponentModel.ICollectionView viewsUncheckedView;
        private TagElementItem selectedSet;

        public List<ViewSheetItem> Views
        {
            get { return views; }
            set { views = value; }
        }
        
        /// <summary>
        ///    The list of ViewSheetSets.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public List<TagElementItem> Sets
        {
            get { return sets; }
            set { sets = value; }
        }
        
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand AddViewsCommand
        {
            get { return addViewsCommand; }
            set { addViewsCommand = value; }
        }
        
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand RemoveViewsCommand
        {
            get { return removeViewsCommand; }
            set { removeViewsCommand = value; }
        }
        
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand SaveEmptyTagSettingsCommand
        {
            get { return saveEmptyTagSettingsCommand; }
            set { saveEmptyTagSettingsCommand = value; }
        }

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public System.ComponentModel.ICollectionView ViewsCheckedView
        {
            get { return viewsCheckedView; }
            set { viewsCheckedView = value; }
        }
        
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public System.ComponentModel.ICollectionView ViewsUncheckedView
        {
            get { return viewsUncheckedView; }
            set { viewsUncheckedView = value; }
        }

        /// <summary>
        ///    The currently selected ViewSheetSet.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagElementItem SelectedSet
        {
            get { return selectedSet; }
            set 
            { 
                selectedSet = value;
                OnPropertyChanged((StringTable.LazyString145()));
            }
        }


        public ViewSetViewModel()
        {
            var doc = Fentetor.App.Instance.ActiveDocument;
            
            Sets = doc.GetViewSheetSets();
            // Starts with the first sheet set selected, or null when the document has none.
            SelectedSet = Sets.FirstOrDefault();
            
            Views = CollectViews(doc);

            // Two separate views over the same list are needed because each holds its own filter,
            // letting the checked and unchecked lists show at the same time.
            ViewsCheckedView = Views.CreateSortedView();

            // A filter is attached only when a view was actually created.
            if (ViewsCheckedView != null)
            {
                var viewFiltered = ViewsCheckedView;

                viewFiltered.Filter += new Predicate<object>(IsCheckedView);
            }

            ViewsUncheckedView = Views.CreateSortedView();

            if (ViewsUncheckedView != null)
            {
                var viewFiltered = ViewsUncheckedView;

                viewFiltered.Filter += new Predicate<object>(IsUncheckedView);
            }

            AddViewsCommand = new RelayCommand(AddViews);
            RemoveViewsCommand = new RelayCommand(RemoveViews);
            SaveEmptyTagSettingsCommand = new RelayCommand(SaveEmptyTagSettings);
        }

        private List<ViewSheetItem> CollectViews(Document document)
        {
            var filter = TagExtensions3.CreateViewFilter();
            var selection = ModelRegistry.Instance.Config;
            var checkedIds = selection.ElementIds;

            var views = new List<ViewSheetItem>();

            // The collector takes only View elements that pass the filter from TagExtensions3, and
            // templates are skipped below, so only real views reach the list.
            foreach (View i in new FilteredElementCollector(document)
                .OfClass(typeof(View))
                .WherePasses(filter)
                .ToList())
            {
                if (i.IsTemplate) continue;
                
                // IsChecked starts true when the view's id value is in the saved configuration
                // ids, which restores the earlier choice when the dialog opens.
                var view = new ViewSheetItem
                {
                    SheetElementId = i.Id,
                    Name = i.Name,
                    Type = i.ViewType,
                    SheetName = (i).GetViewName(),
                    SheetNumber = (i).GetViewNumber(),
                    IsChecked = checkedIds.Contains(i.Id.GetIdValue())
                };
                
                views.Add(view);
            }
            return views;
        }
        
        private bool IsCheckedView(

            object item)
        {
            var view = item as ViewSheetItem;
            
            // Anything that is not a ViewSheetItem counts as unchecked, so it stays out of the
            // checked view.
            return view?.IsChecked ?? false;
        }
        
        private bool IsUncheckedView(

            object item)
        {
            var view = item as ViewSheetItem;
            
            // Negating the same test means every item lands in exactly one of the two filtered
            // views.
            return !(view?.IsChecked ?? false);
        }

        private void AddViews()
        {
            foreach (var i in Views)
            {
                // Only items that are selected and still unchecked move to the checked side.
                if (!i.IsChecked && i.IsSelected)
                {
                    i.IsChecked = true;
                }
            }
            // Selection is cleared on every item afterward, so the next add or remove starts with
            // nothing selected.
            Views.ForEach(a => a.IsSelected = false);
        }

        private void RemoveViews()
        {
            foreach (var i in Views)
            {
                // Mirrors AddViews: only selected, checked items are moved back to the unchecked
                // side.
                if (i.IsChecked && i.IsSelected)
                {
                    i.IsChecked = false;
                }
            }
            Views.ForEach(a => a.IsSelected = false);
        }
        
        /// <summary>
        /// Check all the views in the selected ViewSheetSet.
        /// </summary>
        internal void SelectSetViews()
        {
            // Looks the set up by its element id and collects the ids of its ordered views.
            // Matching items are checked, and views that were already checked stay checked because
            // nothing is unchecked here.
            var set = Fentetor.App.Instance.ActiveDocument.GetElement(SelectedSet.ElementId) as ViewSheetSet;
            var ids = set.OrderedViewList.Select(a => a.Id).ToList();
            
            foreach (var i in Views)
            {
                if (ids.Contains(i.SheetElementId)) i.IsChecked = true;
            }
        }
        
        /// <summary>
        /// Save the ids of the checked views to the configuration.
        /// </summary>
        private void SaveEmptyTagSettings()
        {
            var selection = ModelRegistry.Instance.Config;
            // Replaces the stored id list entirely with the id values of checked views, in list
            // order. With nothing checked, an empty list is stored.
            selection.ElementIds = Views.Where(a => a.IsChecked)
                .Select(a => a.SheetElementId.GetIdValue()).ToList();
        }
    }
}
