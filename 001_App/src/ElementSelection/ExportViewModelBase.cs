/*
 * Two view models that UI bindings read. ExportViewModelBase holds three child view models, each
 * change-notified through SetProperty. It captures the active Revit document once, when it is
 * constructed. BuildExportPayload merges the current selections of PrimarySet and SecondaryGroup
 * into one ElementQuery. CommandItemViewModel is a command descriptor in which only the five check
 * flags raise change notifications.
 */
using Autodesk.Revit.DB;
using System.Diagnostics;
using App.Models;
using FilterModel;
using Geometry5;

namespace ElementSelection {
	public abstract class ExportViewModelBase : App.Models.ViewModelBase {
		private ElementSetViewModel _primarySet;
		private ElementFilterPresenter _secondaryGroup;
		private PanelViewModel _filterCriteria;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Autodesk.Revit.DB.Document _activeDocument;
		public ElementSetViewModel PrimarySet {
			get => _primarySet;
			// SetProperty stores the value and raises the change notification under the property
			// name taken from the string table; the other two child properties follow the same
			// pattern.
			set => this.SetProperty(ref _primarySet, value, Resources.StringTable.ResourceString4905());
		}
		public ElementFilterPresenter SecondaryGroup {
			get => _secondaryGroup;
			set {
				this.SetProperty(ref _secondaryGroup, value, Resources.StringTable.ResourceString4906());
			}
		}
		public PanelViewModel FilterCriteria {
			get => _filterCriteria;
			set {
				this.SetProperty(ref _filterCriteria, value, Resources.StringTable.ResourceString4907());
			}
		}
		public Autodesk.Revit.DB.Document ActiveDocument => _activeDocument;
		public ExportViewModelBase() {
			// Requires Revit to have an active UI document when the view model is created;
			// otherwise this chain dereferences null and the constructor throws.
			_activeDocument = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
		}
		/// <summary>
		/// Both PrimarySet and SecondaryGroup must be assigned before calling. The two id lists
		/// come from PrimarySet's two sources, while the filter settings and the inversion flag
		/// both come from SecondaryGroup. Subclasses can override this to extend or replace the
		/// query.
		/// </summary>
		public virtual ElementQuery BuildExportPayload() {
			ElementQuery query = new ElementQuery() {
				ParentIds = PrimarySet.CategoryFilterSource.GetSelectedIds(),
				Ids = PrimarySet.FilterSource.GetSelectedIds(),
				Filter = SecondaryGroup.ExportSettings(),
				IsInverted = SecondaryGroup.IsLiveUpdate
			};
			return query;
		}
	}
	public class CommandItemViewModel : App.Models.ViewModelBase {
		public CommandItemViewModel() {
		}
		private bool _isPrimaryChecked;
		private bool _isSecondaryChecked;
		private bool _isTertiaryChecked;
		private bool _isQuaternaryChecked;
		private bool _isQuinaryChecked;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _title;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Reflection.MethodInfo _actionMethod;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _tooltip;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _description;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Windows.Media.ImageSource _icon;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Windows.Media.ImageSource _largeIcon;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Windows.Media.Brush _background;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isHighlighted;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _subtitle;
		public bool IsPrimaryChecked {
			get {
				return _isPrimaryChecked;
			}
			// The setter notifies even when the new value equals the old one, so bound controls
			// may refresh on every assignment. The other four check flags behave the same way.
			set {
				_isPrimaryChecked = value;
				OnPropertyChanged(Resources.StringTable.GetString2405());
			}
		}
		public bool IsSecondaryChecked {
			get => _isSecondaryChecked;
			set {
				_isSecondaryChecked = value;
				OnPropertyChanged(Resources.StringTable.ResourceString4908());
			}
		}
		public bool IsTertiaryChecked {
			get => _isTertiaryChecked;
			set {
				_isTertiaryChecked = value;
				OnPropertyChanged(Resources.StringTable.ResourceString4909());
			}
		}
		public bool IsQuaternaryChecked {
			get => _isQuaternaryChecked;
			set {
				_isQuaternaryChecked = value;
				OnPropertyChanged(Resources.StringTable.ResourceString4910());
			}
		}
		public bool IsQuinaryChecked {
			get => _isQuinaryChecked;
			set {
				_isQuinaryChecked = value;
				OnPropertyChanged(Resources.StringTable.ResourceString4911());
			}
		}
		/// <summary>
		/// Unlike the check flags, this and the remaining properties below are plain storage
		/// without notification, so bindings show the value present when they first read it.
		/// </summary>
		public string Title {
			get => _title;
			set => _title = value;
		}
		public System.Reflection.MethodInfo ActionMethod {
			get => _actionMethod;
			set => _actionMethod = value;
		}
		public string Tooltip {
			get => _tooltip;
			set => _tooltip = value;
		}
		public string Description {
			get => _description;
			set => _description = value;
		}

		
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Collections.Generic.List<Configuration.AppSettings> _entries = new System.Collections.Generic.List<Configuration.AppSettings>();
		public System.Collections.Generic.List<Configuration.AppSettings> Entries {
			get => _entries;
			set => _entries = value;
		}
		public System.Windows.Media.ImageSource Icon {
			get => _icon;
			set => _icon = value;
		}
		public bool HasIcon {
			// Computed from Icon on each read and never notified, so a binding will not update if
			// Icon is assigned after it has been read.
			get {
				return Icon != null;
			}
		}
		public System.Windows.Media.ImageSource LargeIcon {
			get => _largeIcon;
			set => _largeIcon = value;
		}
		public System.Windows.Media.Brush Background {
			get => _background;
			set => _background = value;
		}
		public bool IsHighlighted {
			get => _isHighlighted;
			set => _isHighlighted = value;
		}
		public string Subtitle {
			get => _subtitle;
			set => _subtitle = value;
		}
		
	}
}
