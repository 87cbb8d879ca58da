/*
 * Shows the unchecked category entries and, once at least two search characters are entered, only
 * those whose name contains the search text. The constructor wraps the given list in a view that
 * uses this predicate. Each change to SearchText refreshes the view so the predicate runs again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using App.ElementExport;
using App.Strings;
using RevitTagging;
using Fentetor.Lib2024;

namespace CategoryEditor
{
  internal class CategoryFilterViewModel2 : NotifyBase
  {
    private ICollectionView uncategorySettingsView;
    private string searchText;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<CategoryEntry> uncheckedCategories;

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public ICollectionView UncheckedCategoriesView
    {
      get => uncategorySettingsView;
      set
      {
        uncategorySettingsView = value;
        OnPropertyChanged(StringTable.LazyString188());
      }
    }

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public string SearchText
    {
      get => searchText;
      set
      {
        SetProperty(ref searchText, value, StringTable.LazyString189());
        // Refresh reruns FilterCategories with the new text so the visible entries match it.
        UncheckedCategoriesView?.Refresh();
      }
    }

    public List<CategoryEntry> Categories
    {
      get => uncheckedCategories;
      set => uncheckedCategories = value;
    }

    public CategoryFilterViewModel2(List<CategoryEntry> filteredCategories)
    {
      Categories = filteredCategories;
      UncheckedCategoriesView = TagExtensions3.CreateFilteredView(Categories);
      UncheckedCategoriesView.Filter += FilterCategories;
    }

    private bool FilterCategories(object obj)
    {
      CategoryEntry category = obj as CategoryEntry;
      // Objects that are not entries, and entries that are already checked, are hidden whatever
      // the search text is.
      if (category == null || category.IsChecked)
        return false;
      // For example, the text "w" is under two characters, so every unchecked entry shows. The
      // text "wa" keeps "Walls" through a case-insensitive match. A null Name yields null, which
      // fails the >= 0 test, so the entry is hidden.
      return string.IsNullOrWhiteSpace(SearchText) || SearchText.Length < 2
             || category.Name?.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;
    }
  }
}
