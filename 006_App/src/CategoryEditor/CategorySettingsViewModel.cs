/*
 * Holds the editable list of tag configurations. The constructor copies the given list into an
 * observable collection, or starts empty, and clears the primary registry's
 * category-selection-changed flag. It then wires the commands, a sorted default view and an
 * initial selection. Adding creates a default configuration under a unique display name and
 * selects it. Toggling sets every configuration's Enabled to one shared flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Input;
using App.ElementExport;
using App.Strings;
using RevitTagging;
using Sessions;
using SettingsModels;
using Fentetor.Lib2024;
using Commands;
namespace CategoryEditor
{
  public partial class CategorySettingsViewModel : ViewModelBase
  {
    private bool isSelectedAllConfigs;
    private ObservableCollection<TagConfigViewModel> configsModelList;
    private ICollectionView categorySettingsView;
    private TagConfigViewModel selectedConfig;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ICommand addCategoryCommand;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ICommand toggleAllConfigsCommand;
    private MainViewModel configWindow;

    public ObservableCollection<TagConfigViewModel> Configs
    {
      get => configsModelList;
      set
      {
        // Assigning the same collection instance raises no change notification.
        if (value == configsModelList)
          return;
        configsModelList = value;
        OnPropertyChanged(StringTable.LazyString183());
      }
    }

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public ICollectionView CategorySettingsView
    {
      get => categorySettingsView;
      set
      {
        categorySettingsView = value;
        OnPropertyChanged(StringTable.LazyString184());
      }
    }

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public TagConfigViewModel SelectedConfig
    {
      get => selectedConfig;
      set
      {
        selectedConfig = value;
        OnPropertyChanged(StringTable.LazyString185());
      }
    }

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public ICommand AddCategoryCommand
    {
      get => addCategoryCommand;
      set => addCategoryCommand = value;
    }

    [Obfuscation(ApplyToMembers = false, Exclude = true)]
    public ICommand ToggleAllConfigsCommand
    {
      get => toggleAllConfigsCommand;
      set => toggleAllConfigsCommand = value;
    }

    public CategorySettingsViewModel(MainViewModel configWindow, List<TagConfigViewModel> searchConfigs = null)
    {
      this.configWindow = configWindow;
      // This shared flag is reset to false each time this view model is constructed.
      ModelRegistry.Instance.Primary.IsCategorySelectionChanged = false;
      if (searchConfigs != null)
        Configs = new ObservableCollection<TagConfigViewModel>(searchConfigs);
      else
        Configs = new ObservableCollection<TagConfigViewModel>();
      // This call must follow the Configs assignment, because it builds the view over that
      // collection and picks the selection from it.
      InitializeCommands();
    }

    private void InitializeCommands()
    {
      AddCategoryCommand = new RelayCommand(new Action(AddCategory));
      ToggleAllConfigsCommand = new RelayCommand(new Action(ToggleAllConfigs));
      // Every binding to this same collection shares its default view, so the sort added next
      // applies to those bindings as well.
      CategorySettingsView = CollectionViewSource.GetDefaultView(Configs);
      CategorySettingsView.SortDescriptions.Add(new SortDescription(StringTable.LazyString186(), ListSortDirection.Ascending));
      // Prefers the first enabled configuration, falls back to the first one of any kind, and is
      // null when Configs is empty.
      SelectedConfig = Configs.FirstOrDefault(a => a.Enabled)
                       ?? Configs.FirstOrDefault();
    }

    private void AddCategory()
    {
      TagConfigViewModel searchConfig = TagExtensions4.ToTagDefinition((TagSetBase) TagHelpers.CreateDefaultTagSetting(), configWindow, false);
      int num = 0;
      // Names are captured once before the loop, so the uniqueness check compares only against
      // configurations that already exist.
      string[] array = Configs.Select(a => a.DisplayName).ToArray();
      while (((IEnumerable<string>) array).Contains(searchConfig.DisplayName))
      {
        ++num;
        // Each pass formats the already-modified name with the new counter, so the result builds
        // on the previous attempt.
        searchConfig.DisplayName = string.Format(StringTable.LazyString187(), searchConfig.DisplayName, num);
      }
      Configs.Add(searchConfig);
      searchConfig.IsSelected = true;
    }

    private void ToggleAllConfigs()
    {
      // Sets every configuration to the flag's current value and then flips the flag. Because the
      // flag starts false, the first call disables all configurations and the second enables them.
      Configs.ToList().ForEach(new Action<TagConfigViewModel>(SetConfigEnabled));
      isSelectedAllConfigs = !isSelectedAllConfigs;
    }

    private void SetConfigEnabled(TagConfigViewModel a) => a.Enabled = isSelectedAllConfigs;
  }
}
