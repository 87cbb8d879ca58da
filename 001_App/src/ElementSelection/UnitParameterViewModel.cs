/*
 * Backs a dialog for picking a parameter entry, a keyword spec and a unit, and for listing the
 * distinct values that parameter holds on the supplied elements. Choosing an entry copies its
 * override flag, rebuilds the unit options from the matching parameters, picks the most common
 * unit and refreshes the value labels. Choosing a unit refreshes the labels again. Entries is a
 * cloned copy of the shared source collection. It is rebuilt whenever that collection changes, and
 * the matching entry is reselected. The override flag decides whether instance parameters, type
 * parameters or both are read.
 */
using Autodesk.Revit.DB;
using WpfDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using Visibility = System.Windows.Visibility;
using App.Attributes;
using App.Conditions;
using App.Contracts3;
using App.Features;
using App.Graph;
using App.Models;
using App.States;
using App.Tokens;
using Diagnostics;
using Geometry5;
using Resources;
using RevitExtensions;
using RevitHelpers;

namespace ElementSelection {
    public class UnitParameterViewModel : ViewModelBase {
        #region Direct primitive data binding: backing fields and properties

        /// <summary>
        /// Current keyword; IsSpecAllowed tests it against the three keyword sets declared further
        /// down.
        /// </summary>
        private Keyword _selectedSpec;

        public Keyword SelectedSpec {
            get {
                return _selectedSpec;
            }
            // The change handler runs on every assignment, even an unchanged one, and recomputes
            // IsUnitFixed.
            set {
                SetProperty( ref _selectedSpec, value, nameof( SelectedSpec ) );
                OnSelectedSpecChanged();
            }
        }


        /// <summary>
        /// Rebuilt from SourceEntries through Cloner.DeepClone each time the source collection
        /// changes; the selected entry is then looked up again in the new list.
        /// </summary>
        private ObservableCollection<FilterKey> _entries;

        public ObservableCollection<FilterKey> Entries {
            get {
                return _entries;
            }
            set {
                SetProperty( ref _entries, value, nameof( Entries ) );
            }
        }


        private FilterKey _selectedEntry;

        public FilterKey SelectedEntry {
            get => _selectedEntry;
            // Assigning runs OnSelectedEntryChanged, which drives the override flag, unit options,
            // value labels and lock state.
            set {
                SetProperty( ref _selectedEntry, value, nameof( SelectedEntry ) );
                OnSelectedEntryChanged();
            }
        }


        private SpecLabel _selectedUnit;

        public SpecLabel SelectedUnit {
            get {
                return _selectedUnit;
            }
            set {
                if ( SetProperty( ref _selectedUnit, value, nameof( SelectedUnit ) ) )
                    OnSelectedUnitChanged();
            }
        }


        /// <summary>
        /// Null reads instance and type parameters together, true reads type parameters, and false
        /// reads instance parameters only; see GetValueLabels and RefreshUnitOptions.
        /// </summary>
        private Boolean? _isOverride;

        public Boolean? IsOverride {
            get {
                return _isOverride;
            }
            // Setting it writes the value into SelectedEntry.Flag, so the flag is kept on the
            // entry object itself.
            set {
                SetProperty( ref _isOverride, value, nameof( IsOverride ) );
                OnIsOverrideChanged();
            }
        }


        /// <summary>
        /// Distinct, sorted value strings for the selected entry; the collection is replaced as a
        /// whole only when its contents differ.
        /// </summary>
        private ObservableCollection<String> _unitLabels = new ObservableCollection<String>();

        public ObservableCollection<String> UnitLabels {
            get {
                return _unitLabels;
            }
            private set {
                SetProperty( ref _unitLabels, value, nameof( UnitLabels ) );
            }
        }


        /// <summary>
        /// Starts as the same StringTable text used as the label of the Custom unit option.
        /// </summary>
        private String _searchText = StringTable.Text010();

        public String SearchText {
            get {
                return _searchText;
            }
            set {
                SetProperty( ref _searchText, value, nameof( SearchText ) );
            }
        }


        /// <summary>
        /// True while the selected entry reports HasText; false when nothing is selected.
        /// </summary>
        private Boolean _isLocked;

        public Boolean IsLocked {
            get {
                return _isLocked;
            }
            private set {
                SetProperty( ref _isLocked, value, nameof( IsLocked ) );
            }
        }


        /// <summary>
        /// Set by RefreshUnitOptions to whether any unit option exists; IsSpecAllowed applies its
        /// unit parsing rule only when this is true and the selected unit has a display name.
        /// </summary>
        private Boolean _hasUnits;

        public Boolean HasUnits {
            get {
                return _hasUnits;
            }
            set {
                SetProperty( ref _hasUnits, value, nameof( HasUnits ) );
            }
        }


        /// <summary>
        /// False only for the keywords in _specsWithoutUnit, that is Export and Null.
        /// </summary>
        private Boolean _isUnitFixed;

        public Boolean IsUnitFixed {
            get {
                return _isUnitFixed;
            }
            private set {
                SetProperty( ref _isUnitFixed, value, nameof( IsUnitFixed ) );
            }
        }


        /// <summary>
        /// Visible when SelectedEntry is not found in Entries, for example after a name entered
        /// through SelectedName matches no listed entry.
        /// </summary>
        private Visibility _messageVisibility = Visibility.Hidden;

        public Visibility MessageVisibility {
            get {
                return _messageVisibility;
            }
            private set {
                SetProperty( ref _messageVisibility, value, nameof( MessageVisibility ) );
            }
        }

        #endregion Direct primitive data binding: backing fields and properties


        #region Class-assigned properties

        public Document Document => _document;


        /// <summary>
        /// Decides whether UnitOptions is the full list built once in the constructor or is rebuilt
        /// per entry from the parameters' specs.
        /// </summary>
        public Boolean UsesInstances => _usesInstances;


        public App.Collections.RangeObservableCollection<Element> Instances => _instances;

        public App.Collections.RangeObservableCollection<Element> TypeElements => _typeElements;


        public ObservableCollection<Keyword> Specs => _specs;


        /// <summary>
        /// Filled once from every UnitTypeId unit when instances are used; otherwise it is left
        /// unset until RefreshUnitOptions replaces it.
        /// </summary>
        public ObservableCollection<SpecLabel> UnitOptions {
            get {
                return _unitOptions;
            }
            set {
                SetProperty( ref _unitOptions, value, nameof( UnitOptions ) );
            }
        }


        private String _selectedName;

        public String SelectedName {
            get => _selectedName;
            // Assigning a name builds a new FilterKey that carries the current IsOverride and
            // makes it the selected entry.
            set {
                SetProperty( ref _selectedName, value, nameof( SelectedName ) );
                OnSelectedNameChanged();
            }
        }

        public ObservableCollection<FilterKey> SourceEntries => _sourceEntries;

        #endregion Class-assigned properties


        #region Several container objects, often used to determine if updates to the UI should be done.

        /// <summary>
        /// Keywords allowed when a unit with a display name is selected and the search text parses
        /// for that unit.
        /// </summary>
        private HashSet<Keyword> _specsWithUnit = new HashSet<Keyword>
        {
            Keyword.If,
            Keyword.Else,
            Keyword.While,
            Keyword.For,
            Keyword.Return,
            Keyword.Break,
        };

        /// <summary>
        /// Keywords allowed when no usable unit is chosen and the search text does not parse.
        /// </summary>
        private HashSet<Keyword> _specsWithoutValue = new HashSet<Keyword>
        {
            Keyword.If,
            Keyword.Else,
            Keyword.Continue,
            Keyword.Var,
            Keyword.Const,
            Keyword.Func,
            Keyword.Class,
            Keyword.Import,
        };

        /// <summary>
        /// Keywords that are always allowed, and the only ones that leave IsUnitFixed false.
        /// </summary>
        private HashSet<Keyword> _specsWithoutUnit = new HashSet<Keyword>
        {
            Keyword.Export,
            Keyword.Null,
        };

        #endregion Several container objects, often used to determine if updates to the UI should be done.

        /// <summary>
        /// Entries is copied from sourceEntries before subscribing, so later changes arrive through
        /// OnSourceEntriesChanged. SelectedSpec is set to the first Keyword value, which also
        /// computes IsUnitFixed. With usesInstances the unit list is built here once; otherwise it
        /// stays unset until an entry is selected.
        /// </summary>
        public UnitParameterViewModel( Document document, App.Collections.RangeObservableCollection<Element> instances, App.Collections.RangeObservableCollection<Element> typeElements, App.Collections.RangeObservableCollection<FilterKey> sourceEntries, Boolean usesInstances ) {
            _document = document;
            _instances = instances;
            _typeElements = typeElements;
            _sourceEntries = sourceEntries;
            Entries = new ObservableCollection<FilterKey>( SourceEntries?.Select( z => Cloner.DeepClone( z ) ) );
            SourceEntries.CollectionChanged += OnSourceEntriesChanged;

            _usesInstances = usesInstances;
            _specs = new ObservableCollection<Keyword>( Enum.GetValues( typeof( Keyword ) ).Cast<Keyword>() );
            SelectedSpec = Specs.FirstOrDefault();

            if ( usesInstances )
                UnitOptions = CreateAllUnitOptions();
        }


        /// <summary>
        /// Checked in order. Export and Null always pass. With a named unit selected, the search
        /// text must parse for that unit and the keyword must be in _specsWithUnit. Otherwise, text
        /// that does not parse passes only for _specsWithoutValue keywords, and parsable text
        /// allows any keyword. For example, Keyword.Continue passes without a unit when the text
        /// does not parse, but fails whenever a named unit is selected.
        /// </summary>
        public Boolean IsSpecAllowed() {
            if ( _specsWithoutUnit.Contains( SelectedSpec ) )
                return true;

            Boolean canParse = RevitExtensions2.CanParseForUnit( SearchText, SelectedUnit?.SpecId );
            if ( HasUnits && !String.IsNullOrEmpty( SelectedUnit?.DisplayName ) )
                return canParse && _specsWithUnit.Contains( SelectedSpec );
            else if ( !canParse )
                return _specsWithoutValue.Contains( SelectedSpec );

            return true;
        }


        /// <summary>
        /// Returns an empty list when nothing is selected. If the entry text matches a descriptor
        /// title, it is resolved as a path on each instance, and only results whose First is true
        /// are kept. Any other entry is read as a Revit parameter from the elements its Flag
        /// chooses. Results are deduplicated and sorted.
        /// </summary>
        private List<String> GetValueLabels() {
            if ( SelectedEntry == null )
                return new List<String>();

            IEnumerable<String> labels = new List<String>();

            if ( Geometry5.RibbonHelpers.FindDescriptorByTitle( SelectedEntry.Text ) != null ) {
                ValueHolder holder = new ValueHolder { Target = ParameterChoices.ToDataItem( SelectedEntry ) };

                // Type elements are not consulted on this branch, whatever the Flag is.
                labels = Instances.Select( z => ConditionEvaluator.ResolvePath( z, (IGraphNode)holder ) ).Where( z => z.First ).Select( z => z.Second.ToString() );
                return labels.Distinct().OrderBy( z => z ).ToList();
            } else {
                IEnumerable<Element> elements = Instances;
                // A null flag reads both lists, true reads the type elements only, and false keeps
                // just the instances.
                if ( SelectedEntry.Flag == null )
                    elements = elements.Concat( TypeElements );
                else if ( SelectedEntry.Flag == true )
                    elements = TypeElements;

                labels = GetFormattedValues( elements );

                return labels.Distinct().OrderBy( z => z ).ToList();
            }
        }

        /// <summary>
        /// Produces one string per element that has the parameter, duplicates included; the caller
        /// removes them. For a recognised unit id, scale multiplies the internal-unit factor for
        /// one unit by the display scale of the unit's first spec. Each double value is also
        /// multiplied by that display scale. For example, a factor of 0.5 and a display scale of 2
        /// give a scale of 1. Without a recognised unit, scale stays 1, values are unscaled and
        /// unitInfo is null.
        /// </summary>
        private List<String> GetFormattedValues( IEnumerable<Element> elements ) {
            List<String> values = new List<String>();

            ForgeTypeId unitId = SelectedUnit?.SpecId;
            Double scale = 1;
            Double displayScale = Double.NaN;
            ConfigSection unitInfo = null;
            if ( RevitExtensions2.IsUnitId( unitId ) ) {
                scale *= UnitUtils.ConvertToInternalUnits( 1, unitId );
                displayScale = ElementExtensions.GetDisplayUnitScale( RevitExtensions2.GetSpecsForUnit( unitId )[0] );
                scale *= displayScale;
                unitInfo = RevitExtensions2.GetUnitInfo( unitId );
            }

            foreach ( Element element in elements ) {
                Parameter parameter = element?.LookupParameter( SelectedEntry.Text );
                if ( parameter == null )
                    continue;

                if ( parameter.StorageType == StorageType.Double ) {
                    // Skip parameters whose unit cannot be converted to the selected unit.
                    if ( !RevitExtensions2.CanConvertUnits( parameter.GetUnitTypeId(), unitId ) )
                        continue;

                    Double value = parameter.AsDouble();
                    if ( !Double.IsNaN( displayScale ) )
                        value *= displayScale;

                    // Accuracy is looked up per parameter against the document and passed to the
                    // formatter with the shared scale and unit info.
                    Double accuracy = RevitExtensions2.GetAccuracy( parameter, Document );
                    values.Add( WpfHelpers.FormatNumber( value, scale, unitInfo, accuracy ) );
                } else {
                    // Parameters that are not doubles skip unit handling and use their display
                    // value string.
                    values.Add( ElementExtensions.GetParameterDisplayValue( parameter ) );
                }
            }

            return values;
        }

        /// <summary>
        /// An empty or missing source is ignored and the current Entries stay in place. Otherwise
        /// Entries is rebuilt, and the previous selection is looked up in it by Equals; assigning
        /// SelectedEntry reruns the selection handler. With no match, or when only one entry
        /// exists, the first entry is selected, which is in range because the count was checked
        /// above.
        /// </summary>
        private void OnSourceEntriesChanged( Object sender, NotifyCollectionChangedEventArgs e ) {
            if ( SourceEntries == null || SourceEntries.Count == 0 )
                return;

            Entries = new ObservableCollection<FilterKey>( SourceEntries?.Select( z => Cloner.DeepClone( z ) ) );

            if ( SelectedEntry != null )
                SelectedEntry = Entries.FirstOrDefault( z => z.Equals( SelectedEntry ) );

            if ( SelectedEntry == null || Entries.Count == 1 )
                SelectedEntry = Entries[0];
        }

        /// <summary>
        /// Skipped while IsSuspended is true or nothing is selected. IsOverride is copied first
        /// because RefreshUnitOptions reads it to choose between instance and type parameters. The
        /// unit options then fix SelectedUnit before the labels are built from it.
        /// </summary>
        private void OnSelectedEntryChanged() {
            if ( SelectedEntry == null || IsSuspended )
                return;

            IsOverride = SelectedEntry.Flag;
            RefreshUnitOptions();
            RefreshUnitLabels();

            UpdateIsLocked();
        }

        /// <summary>
        /// The new entry is a separate object from those in Entries, so whether the message shows
        /// depends on FilterKey equality.
        /// </summary>
        private void OnSelectedNameChanged() {
            FilterKey entry = new FilterKey {
                Text = SelectedName,
                Flag = IsOverride,
            };

            SelectedEntry = entry;
        }

        private void OnSelectedSpecChanged() {
            IsUnitFixed = !_specsWithoutUnit.Contains( SelectedSpec );
        }

        /// <summary>
        /// Ignored when nothing is selected. OnSelectedEntryChanged sets IsOverride from the entry,
        /// so this also runs on each handled selection: it writes back the same flag and then
        /// refreshes the message.
        /// </summary>
        private void OnIsOverrideChanged() {
            if ( SelectedEntry == null )
                return;

            SelectedEntry.Flag = IsOverride;
            UpdateMessageVisibility();
        }

        private void OnSelectedUnitChanged() {
            RefreshUnitLabels();
        }

        /// <summary>
        /// Comparing with SequenceEqual first avoids replacing the bound collection when the labels
        /// are unchanged.
        /// </summary>
        private void RefreshUnitLabels() {
            List<String> labels = GetValueLabels();
            if ( !UnitLabels.SequenceEqual( labels ) )
                UnitLabels = new ObservableCollection<String>( labels );
        }

        /// <summary>
        /// Requires a selected entry. One element is sampled per type id, so the counts are per
        /// type, not per element. With IsOverride true the type element is read. With null, a
        /// missing instance parameter falls back to the type's parameter. With false, only the
        /// instance is read. Only double parameters are counted. For example, counts of millimetres
        /// 3 and metres 1 select the millimetre option.
        /// </summary>
        private void RefreshUnitOptions() {
            List<Element> elemsOfUniqueTypes = Instances.GroupBy( z => z.GetTypeId() ).Select( z => z.First() ).ToList();  //For each Element type, pick the first element
            HashSet<ForgeTypeId> foTypesUp1 = new HashSet<ForgeTypeId>();

            Dictionary<ForgeTypeId, Int32> zCountPerType = new Dictionary<ForgeTypeId, Int32>();
            foreach ( Element element in elemsOfUniqueTypes ) {
                Element source = element;
                if ( IsOverride == true )
                    source = element.Document.GetElement( source.GetTypeId() );

                Parameter parameter = source?.LookupParameter( SelectedEntry.Text );
                if ( parameter == null && IsOverride == null )
                    parameter = source.Document.GetElement( source.GetTypeId() )?.LookupParameter( SelectedEntry.Text );

                if ( parameter?.StorageType != StorageType.Double )
                    continue;

                if ( !UsesInstances )
                    foTypesUp1.Add( RevitExtensions2.GetParameterSpec( parameter ) );

                //Keep track of the number of parameters of the same unit format
                ForgeTypeId unitId = parameter.GetUnitTypeId();
                if ( zCountPerType.ContainsKey( unitId ) )
                    zCountPerType[unitId]++;
                else
                    zCountPerType.Add( unitId, 1 );
            }

            if ( !UsesInstances ) {
                // Populate the unit type dropdown with the combined, "pre-filtered" unit list
                HashSet<ForgeTypeId> foTypes = new HashSet<ForgeTypeId>( foTypesUp1.SelectMany( z => UnitUtils.GetValidUnits( z ) ) );
                // The options follow HashSet order and are not sorted, unlike the full list from
                // CreateAllUnitOptions.
                UnitOptions = new ObservableCollection<SpecLabel>( foTypes.Select( z => new SpecLabel( z, ElementExtensions.GetDisplayLabel( z, true ) ) ) );
            }

            //Pick the most common unit format
            SpecLabel mostCommonUnitFormated = UnitOptions.FirstOrDefault( z => z.SpecId == zCountPerType.OrderByDescending( y => y.Value ).FirstOrDefault().Key );
            // On equal counts the stable descending sort keeps the unit counted first. The first
            // option is used when no counted unit matches an option or no double parameter was
            // found. The selection stays null if UnitOptions is empty.
            SelectedUnit = mostCommonUnitFormated ?? UnitOptions.FirstOrDefault();

            HasUnits = UnitOptions.Any();
        }


        /// <summary>
        /// Collects each public static unit declared on UnitTypeId whose getter has no
        /// SummaryAttribute and keeps the first unit for each display label. It drops any unit
        /// labelled with the StringTable text and sorts by label. It then puts the Custom unit
        /// first with that text as its label, so the text appears exactly once.
        /// </summary>
        private static ObservableCollection<SpecLabel> CreateAllUnitOptions() {
            List<ForgeTypeId> unitIds = new List<ForgeTypeId>();
            foreach ( PropertyInfo property in typeof( UnitTypeId ).GetProperties( BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly ) ) {
                if ( property.GetGetMethod().GetCustomAttribute<SummaryAttribute>() == null )
                    unitIds.Add( (ForgeTypeId)property.GetValue( null ) );
            }

            // Remove all duplicates of the displayed symbols/unit formats.
            List<SpecLabel> labels = unitIds.Select( z => new SpecLabel( z, ElementExtensions.GetDisplayLabel( z, true ) ) ).GroupBy( z => z.DisplayName ).Select( z => z.First() ).Where( z => z.DisplayName != StringTable.Text010() ).ToList();
            labels = labels.OrderBy( z => z.DisplayName ).ToList();
            labels.Insert( 0, new SpecLabel( UnitTypeId.Custom, StringTable.Text010() ) );

            var zx = new ObservableCollection<SpecLabel>( labels );
            return zx;
        }

        private void UpdateIsLocked() {
            IsLocked = SelectedEntry?.HasText ?? false;
        }

        private void UpdateMessageVisibility() {
            MessageVisibility = Entries.Contains( SelectedEntry ) ? Visibility.Hidden : Visibility.Visible;
        }



        private readonly Boolean _usesInstances;
        private readonly Document _document;
        private readonly App.Collections.RangeObservableCollection<Element> _instances;
        private readonly App.Collections.RangeObservableCollection<Element> _typeElements;
        private readonly ObservableCollection<Keyword> _specs;
        private readonly ObservableCollection<FilterKey> _sourceEntries;
        private ObservableCollection<SpecLabel> _unitOptions;
        private Boolean _isSuspended;
        /// <summary>
        /// While true, selection changes are stored, but OnSelectedEntryChanged refreshes nothing
        /// else.
        /// </summary>
        public Boolean IsSuspended {
            get => _isSuspended;
            set => _isSuspended = value;
        }
    }
}
