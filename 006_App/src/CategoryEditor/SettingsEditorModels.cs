using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using App.ElementExport;
using Fentetor.Data;
using Sessions;
using SettingsModels;

namespace CategoryEditor
{
    /// <summary>
    /// The settings editor's model (read by the settings conversions of
    /// <c>TagExtensions4</c>, the setting cards and the settings file): the tool's switches, the
    /// category filter and element scope, and the panel of setting cards.
    /// </summary>
    public class MainViewModel : NotifyBase
    {
        public MainViewModel(AlignConfig config)
        {
            ProcessingOptions = new CategoryFilterViewModel(config);
            SelectionScope.Apply(config.Layout.GetSelection());
        }

        public bool CleanBadTags { get; set; }

        public int OptionsCount { get; set; }

        public bool SkipEmptyTags { get; set; }

        public int MaxTagOverlaps { get; set; }

        public LeaderGroupStyle LeaderGroupStyle { get; set; }

        public bool ReplaceExistingTags { get; set; }

        public bool KeepExistingTagsOfUnmatchedTypes { get; set; }

        /// <summary>The elements the tool is limited to.</summary>
        public ElementIdSelection SelectionScope { get; } = new ElementIdSelection();

        /// <summary>The checked categories and the linked/imported switches.</summary>
        public CategoryFilterViewModel ProcessingOptions { get; set; }

        /// <summary>The setting cards.</summary>
        public CategorySettingsViewModel CategorySettings { get; set; }

        // Members the settings editor window (TagCommands.MainWindow) reads.

        /// <summary>Set by the editor window: closes it as confirmed.</summary>
        public Action CloseAction { get; set; }

        /// <summary>Set by the editor window: shows the notice that lists hosts tagged one by one.</summary>
        public Action<List<string>> HostWarningAction { get; set; }
    }

    /// <summary>
    /// One filter of a setting card: the property it filters on (the host
    /// category, an instance or type parameter, a document filter or selection set, a yes/no option or
    /// a text value), the values it offers and the chosen one.
    /// </summary>
    public class TagParameter
    {
        private TagTextOption selectedValue;

        public TagParameter(FactoryParameter parameter)
        {
            Properties.Add(new PlacementKind { Name = parameter.ToString(), MyParameter = parameter, Role = ParameterRole.System });
            if (parameter == FactoryParameter.Category)
                Values.AddRange((ModelRegistry.Instance.Entries ?? new List<CategoryInfo>()).Select(entry => new TagTextOption { TextValue = entry.Name }));
        }

        public TagParameter(ParameterRole role)
        {
            Properties.Add(new PlacementKind { Name = role.ToString(), Role = role });
            Document document = Fentetor.App.cFe?.Document;
            Type elementType = role == ParameterRole.RevitFilter ? typeof(ParameterFilterElement)
                : role == ParameterRole.SelectionSet ? typeof(SelectionFilterElement) : null;
            if (document != null && elementType != null)
                Values.AddRange(new FilteredElementCollector(document).OfClass(elementType)
                    .Select(element => new TagTextOption { TextValue = element.Name, Spacing = element.Id.Value }));
        }

        /// <summary>A yes/no (or other) option: its values are the names of the enumeration of the same name.</summary>
        public TagParameter(EnumParameter parameter)
        {
            Properties.Add(new PlacementKind { Name = VisualHelpers.TreeHelper.ToSpace(parameter.ToString()), MyEnum = parameter });
            Type options = typeof(EnumParameter).Assembly.GetType(typeof(EnumParameter).Namespace + "." + parameter);
            if (options != null && options.IsEnum)
                Values.AddRange(Enum.GetNames(options).Select(name => new TagTextOption { TextValue = name }));
        }

        public TagParameter(TextParameter parameter, string text)
        {
            Properties.Add(new PlacementKind { Name = VisualHelpers.TreeHelper.ToSpace(parameter.ToString()), TextParameter = parameter });
            Values.Add(new TagTextOption { TextValue = text });
        }

        public List<PlacementKind> Properties { get; } = new List<PlacementKind>();

        public PlacementKind SelectedProperty { get; set; }

        public List<TagTextOption> Values { get; } = new List<TagTextOption>();

        public TagTextOption SelectedValue
        {
            get => selectedValue;
            set
            {
                selectedValue = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public CoordinatePoint Position { get; set; }

        /// <summary>Raised when another value is chosen.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>The same event, under the name the card's copy subscribes by.</summary>
        public event EventHandler OptionChanged
        {
            add => SelectionChanged += value;
            remove => SelectionChanged -= value;
        }
    }

    /// <summary>
    /// The host side of a setting card: its filters, the first of which
    /// chooses the host category, and the tag offset from the host.
    /// </summary>
    public class TagHostsModel
    {
        private readonly TagConfigViewModel card;

        public TagHostsModel(TagConfigViewModel card, TagSetBase tagSet, LayoutModel.FilterElement style)
        {
            this.card = card;
            foreach (TagEntry entry in tagSet?.Entries ?? new List<TagEntry>())
                HostFilters.Add(RevitTagging.TagExtensions4.ToFilterModel(entry));
            if (!HostFilters.Any())
                HostFilters.Add(new TagParameter(FactoryParameter.Category));
            SelectCategory(HostFilters.First());
        }

        public ObservableCollection<TagParameter> HostFilters { get; } = new ObservableCollection<TagParameter>();

        /// <summary>The host category chosen in the first filter.</summary>
        public CategoryInfo SelectedCategory { get; set; }

        public double TagOffset { get; set; }

        /// <summary>A new host category: the card's tag kind follows it.</summary>
        public void OnFilterChanged(object sender, EventArgs e)
        {
            SelectCategory(sender as TagParameter);
            if (SelectedCategory != null)
                card.UpdateTagKind(SelectedCategory.BuiltInCategoryValue);
        }

        private void SelectCategory(TagParameter filter)
        {
            string name = filter?.SelectedValue?.TextValue;
            SelectedCategory = ModelRegistry.Instance.Entries?.FirstOrDefault(entry => entry.Name == name);
        }
    }

    /// <summary>A tag type choice of a setting card: which tag type tags which hosts.</summary>
    public class TagTypeSelector
    {
        public TagFilterSettings SelectedTagType { get; set; }

        public TagTargetType SelectedLocation { get; set; }

        /// <summary>The parameters that count and name typical hosts.</summary>
        public TypicalParameter TypicalCountParameter { get; set; } = new TypicalParameter();

        public TypicalParameter TypicalPropertyParameter { get; set; } = new TypicalParameter();
    }

    /// <summary>A parameter chosen for typical hosts; none when it has no name.</summary>
    public class TypicalParameter
    {
        public string Name { get; set; }

        public bool IsNone => string.IsNullOrEmpty(Name);
    }

    /// <summary>
    /// The tag type side of a setting card: its tag type choices, whether
    /// hosts are grouped and how far apart grouped hosts may be.
    /// </summary>
    public class TagTypesModel
    {
        public TagTypesModel(TagConfigViewModel card, TagSetBase tagSet, LayoutModel.FilterElement style, bool isNew)
        {
            GroupHosts = tagSet?.IsLocked ?? false;
        }

        public ObservableCollection<TagTypeSelector> TagTypeSelectors { get; } = new ObservableCollection<TagTypeSelector>();

        public bool GroupHosts { get; set; }

        public double MaxGroupingDistance { get; set; }

        /// <summary>A new host category: tag types chosen for the former one no longer apply.</summary>
        public void OnFilterChanged(object sender, EventArgs e)
        {
            foreach (TagTypeSelector selector in TagTypeSelectors)
                selector.SelectedTagType = null;
        }

    }

    /// <summary>The leader side of a setting card.</summary>
    public class TagLeadersModel
    {
        public TagLeadersModel(TagConfigViewModel card, TagSetBase tagSet, LayoutModel.FilterElement style)
        {
            UseTagLeader = tagSet?.IsVisible ?? true;
            UseInternalTag = tagSet?.IsSelected ?? true;
            UseStandardTags = tagSet?.IsHidden ?? true;
            LeaderAngle = style?.GetRequest().GetTagRequest().GetAngle() ?? 45d;
        }

        public bool UseTagLeader { get; set; }

        public bool UseInternalTag { get; set; }

        public bool UseStandardTags { get; set; }

        public bool UseNoLeaderFallBackTag { get; set; }

        public bool UseStraightLeaderFallBackTag { get; set; }

        public double LeaderAngle { get; set; }
    }
}
