/*
 * Backs one tag configuration card. The constructor reads a style from a TagSetBase and uses it to
 * set the card's kind and enabled flag. It then builds the hosts, types and leaders sub-models
 * from the same tag set and style, and derives the display name. Two commands act on the card
 * passed as their parameter: one duplicates it into the shared configs under an unused numbered
 * name, the other asks for confirmation, removes it and selects a neighbour. UpdateTagKind maps a
 * built-in category to a ViewMode.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Modes;
using App.Strings;
using Commands;
using RevitTagging;
using SettingsModels;
using CategoryEditor;

namespace App.ElementExport
{
    /// <summary>
    /// The notifying setters below call the PageEntry base's OnPropertyChanged with a string-table
    /// key on every assignment, even when the new value equals the old one.
    /// </summary>
    public class TagConfigViewModel : PageEntry
    {
        private bool enabled;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                OnPropertyChanged(StringTable.LazyString546());
            }
        }

        private string configName;

        public string ConfigName
        {
            get { return configName; }
            set
            {
                configName = value;
                OnPropertyChanged(StringTable.LazyString547());
            }
        }

        private string cardIconPath = StringTable.LazyString551();

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string CardIconPath
        {
            get { return cardIconPath; }
            set
            {
                cardIconPath = value;
                OnPropertyChanged(StringTable.LazyString548());
            }
        }

        private string displayName;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                OnPropertyChanged(StringTable.LazyString186());
            }
        }

        /// <summary>
        /// The constructor replaces this empty collection with a filled one; assigning TagItems
        /// swaps the whole collection and notifies, while item changes notify through the
        /// collection's own events.
        /// </summary>
        private ObservableCollection<CategoryInfo> tagItems = new ObservableCollection<CategoryInfo>();

        public ObservableCollection<CategoryInfo> TagItems
        {
            get { return tagItems; }
            set
            {
                tagItems = value;
                OnPropertyChanged(StringTable.LazyString549());
            }
        }

        /// <summary>
        /// Keeps the enum default unless the tag set yields a style or UpdateTagKind is called.
        /// </summary>
        private ViewMode tagKind;

        public ViewMode TagKind
        {
            get { return tagKind; }
            set
            {
                tagKind = value;
                OnPropertyChanged(StringTable.LazyString550());
            }
        }

                /// <summary>
                /// True only while Initialize or DuplicateConfig runs; the setter raises no
                /// notification, so bindings are not told when it flips.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private bool isLoading = false;
                public bool IsLoading
                {
                    get => isLoading;
                    set => isLoading = value;
                }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand deleteConfigCommand;

                [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
                public System.Windows.Input.ICommand DeleteConfigCommand
                {
                    get => deleteConfigCommand;
                    set => deleteConfigCommand = value;
                }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand duplicateConfigCommand;

                [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
                public System.Windows.Input.ICommand DuplicateConfigCommand
                {
                    get => duplicateConfigCommand;
                    set => duplicateConfigCommand = value;
                }


        /// <summary>
        /// The three sub-models are assigned once in Initialize, each built with this card, the tag
        /// set and the style read from it; isNew reaches only TagTypesModel.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TagHostsModel tagHostsViewModel;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagHostsModel TagHostsViewModel
        {
            get => tagHostsViewModel;
            set => tagHostsViewModel = value;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TagTypesModel tagTypesViewModel;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagTypesModel TagTypesViewModel
        {
            get => tagTypesViewModel;
            set => tagTypesViewModel = value;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TagLeadersModel tagLeadersViewModel;

        [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagLeadersModel TagLeadersViewModel
        {
            get => tagLeadersViewModel;
            set => tagLeadersViewModel = value;
        }


        /// <summary>
        /// Set from the constructor argument; DeleteConfig removes cards from its
        /// CategorySettings.Configs, and DuplicateConfig hands it on to the copy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MainViewModel parentManager;

        public MainViewModel ParentManager
        {
            get => parentManager;
            set => parentManager = value;
        }


        public TagConfigViewModel(MainViewModel parent, TagSetBase tagSet, bool isNew)
        {
            Initialize(parent, isNew, tagSet);
        }

        private void Initialize(MainViewModel parent, bool isNew, TagSetBase tagSet)
        {
            IsLoading = true;
            ParentManager = parent;
            #region FullConfiguration

            // The ObservableCollection constructor copies the registry's current entries, so
            // entries added to the registry later do not appear in this card.
            this.TagItems = new ObservableCollection<CategoryInfo>(Sessions.ModelRegistry.Instance.Entries);

            LayoutModel.FilterElement estiloConfig = null;
            // When no style comes back, estiloConfig stays null for all three sub-models, TagKind
            // is left unchanged and the card is enabled.
            LayoutModel.FilterElement estiloDeseado = TagExtensions3.GetAccessorSource(tagSet);
            if (estiloDeseado != null)
            {
                estiloConfig = estiloDeseado;
                TagKind = TagExtensions3.GetTagTargetKind(estiloDeseado);
                Enabled = estiloDeseado.GetScope().IsEnabled();
            }
            else
            {
                Enabled = true;
            }

            #endregion

            // Sub-models are built before DisplayName because the fallback name reads the selected
            // category from TagHostsViewModel.
            this.TagHostsViewModel = new TagHostsModel(this, tagSet, estiloConfig);

            this.TagTypesViewModel = new TagTypesModel(this, tagSet, estiloConfig, isNew);

            this.TagLeadersViewModel =
                new TagLeadersModel(this, tagSet, estiloConfig);

            // A non-null label wins; a null tag set or null label falls back to the selected host
            // category's name, and if that is null too DisplayName stays null.
            this.DisplayName =
                tagSet?.Label ??
                this.TagHostsViewModel.SelectedCategory?.Name;

            this.DeleteConfigCommand = new RelayCommand(DeleteConfig, _ => true);
            this.DuplicateConfigCommand = new RelayCommand(DuplicateConfig, _ => true);
            IsLoading = false;
        }

        /// <summary>
        /// Duplicates the card passed as parameter, not this one; a parameter that is not a card
        /// makes card null and the switch throws.
        /// </summary>
        public void DuplicateConfig(object parameter)
        {
            // The flag is raised on this card, not on the copy, whose own constructor sets and
            // clears its flag.
            IsLoading = true;
            TagConfigViewModel card = parameter as TagConfigViewModel;

            TagSetBase tagSet = null;
            // A kind outside these cases leaves tagSet null, and the copy is then built from
            // defaults.
            switch (card.TagKind)
            {
                case ViewMode.Small:
                    tagSet = TagExtensions4.ToGroupRecord(card);
                    break;
                case ViewMode.Wide:
                    tagSet = TagExtensions4.ToLeaderRecord(card);
                    break;
                case ViewMode.Medium:
                case ViewMode.Large:
                    tagSet = TagExtensions4.ToDimensionRecord(card);
                    break;
            }

            // The copy goes into the configs held by the registry's primary lookup, not those
            // reached through ParentManager.
            ObservableCollection<TagConfigViewModel> coll =
                Sessions.ModelRegistry.Instance.Primary.Lookup.CategorySettings.Configs;

            // Names are lowercased into a snapshot taken before the copy exists; null names become
            // null entries that never match.
            string[] colls = coll.Select(config => config.DisplayName?.ToLower()).ToArray();

            // Example: if the names formatted with counts 1 and 2 already exist in any letter
            // case, the loop stops at count 3 and uses that name.
            int count = 1;
            string suff = string.Format(StringTable.LazyString187(), card.DisplayName, count);
            while (colls.Contains(suff.ToLower()))
            {
                count++;
                suff = string.Format(StringTable.LazyString187(), card.DisplayName, count);
            }

            // The object initializer runs after the constructor, so DisplayName is overwritten
            // with the numbered name; the copy is selected only once it is in the collection.
            TagConfigViewModel copy = new TagConfigViewModel(this.ParentManager, tagSet, false) { DisplayName = suff };
            coll.Add(copy);
            copy.IsSelected = true;

            // First throws if the copy has no host filters; after these two subscriptions a change
            // to that filter calls the hosts handler, then the types handler.
            copy.TagHostsViewModel.HostFilters.First().OptionChanged +=
                copy.TagHostsViewModel.OnFilterChanged;

            copy.TagHostsViewModel.HostFilters.First().OptionChanged +=
                     copy.TagTypesViewModel.OnFilterChanged;
            IsLoading = false;
        }

        public void DeleteConfig(object parameter)
        {
            // The parameter must be a TagConfigViewModel; any other value leaves card null, and
            // building the message then throws.
            TagConfigViewModel card = parameter as TagConfigViewModel;
            TaskDialogCommonButtons buttons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            string txt = StringTable.LazyString552() +
                         card.DisplayName + StringTable.LazyString553();

            // No is the default button; only a No result returns early, so any other result goes
            // on to removal.
            if (TaskDialog.Show(StringTable.LazyString554(), txt, buttons, TaskDialogResult.No) ==
                TaskDialogResult.No)
            {
                return;
            }

            ObservableCollection<TagConfigViewModel> coll =
                this.ParentManager.CategorySettings.Configs;
            int ind = coll.IndexOf(card);
            coll.Remove(card);
            // The index is read before removal; if the removed card was the last one,
            // SelectedConfig is left as it was.
            if (coll.Any())
            {
                // Example: removing index 0 selects the card that moves into index 0; removing
                // index 3 selects index 2, the card just before it.
                int ti = ind == 0 ? ind : ind - 1;
                this.ParentManager.CategorySettings.SelectedConfig = coll[ti];
            }
        }

        /// <summary>
        /// Medium lists are checked first, so a category also listed as wide becomes Medium; any
        /// unlisted category becomes Small, and Large is never chosen here.
        /// </summary>
        public void UpdateTagKind(BuiltInCategory category)
        {
            if (ElementModel.CategoryMap.MediumCategories.Contains(category) || ElementModel.CategoryMap.MediumCategoriesExtra.Contains(category))
            {
                TagKind = ViewMode.Medium;
            }
            else if (ElementModel.CategoryMap.WideCategories.Contains(category))
            {
                TagKind = ViewMode.Wide;
            }
            else
            {
                TagKind = ViewMode.Small;
            }
        }
    }
}
