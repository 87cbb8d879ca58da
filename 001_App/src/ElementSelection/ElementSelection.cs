using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace ElementSelection {
	public class DynamicGridView : UserControl, IComponentConnector, IStyleConnector {
		internal System.Windows.Controls.DataGrid ResultsGrid;
		internal System.Windows.Controls.Button SaveButton;
		internal System.Windows.Controls.Button CancelButton;
		private bool _contentLoaded;
		public DynamicGridView() {
			InitializeComponent();
		}
		private void OnGridTargetUpdated(Object sender, System.Windows.Data.DataTransferEventArgs e) {
			IDictionary<String, Object> firstRow = ResultsGrid.ItemsSource?.OfType<IDictionary<String, Object>>().FirstOrDefault();
			if (firstRow == null) {
				return;
			}
			DataGridColumn firstColumn = ResultsGrid.Columns.FirstOrDefault();
			ResultsGrid.Columns.Clear();
			ResultsGrid.Columns.Add(firstColumn);
			foreach (String key in firstRow.Keys) {
				if (key == global::Resources.StringTable.GetCachedText692() || key == global::Resources.StringTable.GetCachedText693()) {
					continue;
				}
				DataGridTextColumn column = new DataGridTextColumn();
				column.Header = key;
				String path = key + global::Resources.StringTable.GetString2421();
				System.Windows.Data.Binding binding = new System.Windows.Data.Binding(path);
				binding.Mode = System.Windows.Data.BindingMode.TwoWay;
				binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
				column.Binding = binding;
				System.Windows.Style style = new System.Windows.Style(typeof(System.Windows.Controls.TextBlock));
				style.Setters.Add(new Setter(TextBlock.MarginProperty, new Thickness(3,0,3,0)));
				column.ElementStyle = style;
				ResultsGrid.Columns.Add(column);
			}
		}
		private void OnRowCheckBoxChecked(Object sender, RoutedEventArgs e) {
			List<Object> selected = ResultsGrid.SelectedItems.OfType<Object>().ToList();
			if (selected.Count > 1) {
				foreach (dynamic item in selected) {
					IDictionary<String, Object> row = item;
					row[global::Resources.StringTable.GetCachedText692()] = true;
				}
			}
		}
		private void OnRowCheckBoxUnchecked(Object sender, RoutedEventArgs e) {
			List<Object> selected = ResultsGrid.SelectedItems.OfType<Object>().ToList();
			if (selected.Count > 1) {
				foreach (dynamic item in selected) {
					IDictionary<String, Object> row = item;
					row[global::Resources.StringTable.GetCachedText692()] = false;
				}
			}
		}
		private void OnGridSelectionChanged(Object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
			foreach (dynamic removed in e.RemovedItems) {
				IDictionary<String, Object> row = removed;
				row[global::Resources.StringTable.GetCachedText693()] = false;
			}
			foreach (dynamic added in e.AddedItems) {
				IDictionary<String, Object> row = added;
				row[global::Resources.StringTable.GetCachedText693()] = true;
			}
		}
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2422(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			switch (connectionId) {
			case 1:
				ResultsGrid = (System.Windows.Controls.DataGrid)target;
				ResultsGrid.TargetUpdated += new EventHandler<System.Windows.Data.DataTransferEventArgs>(OnGridTargetUpdated);
				ResultsGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnGridSelectionChanged);
				break;
			case 3:
				SaveButton = (System.Windows.Controls.Button)target;
				break;
			case 4:
				CancelButton = (System.Windows.Controls.Button)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IStyleConnector.Connect(Int32 connectionId, Object target) {
			if (connectionId != 2) {
				return;
			}
			((System.Windows.Controls.CheckBox)target).Checked += new RoutedEventHandler(OnRowCheckBoxChecked);
			((System.Windows.Controls.CheckBox)target).Unchecked += new RoutedEventHandler(OnRowCheckBoxUnchecked);
		}
	}
	public class UniformGridView : UserControl, IComponentConnector {
		internal System.Windows.Controls.Primitives.UniformGrid ItemGrid;
		private bool _contentLoaded;
		public UniformGridView() {
			InitializeComponent();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2423(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			if (connectionId == 1) {
				ItemGrid = (System.Windows.Controls.Primitives.UniformGrid)target;
				return;
			}
			_contentLoaded = true;
		}
	}
	public class EmptyView : UserControl, IComponentConnector {
		private bool _contentLoaded;
		public EmptyView() {
			InitializeComponent();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2424(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			_contentLoaded = true;
		}
	}
	public class ItemsHostView : UserControl, IComponentConnector {
		internal ItemsListView InnerView;
		private bool _contentLoaded;
		public ItemsListView Inner {
			get {
				return InnerView;
			}
		}
		public ItemsHostView() {
			InitializeComponent();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2425(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		internal Delegate CreateEventDelegate(Type delegateType, String handler) {
			return Delegate.CreateDelegate(delegateType, this, handler);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			if (connectionId == 1) {
				InnerView = (ItemsListView)target;
				return;
			}
			_contentLoaded = true;
		}
	}
	public class ComboEditView : UserControl, IComponentConnector {
		internal System.Windows.Controls.ComboBox PrimaryCombo;
		internal System.Windows.Controls.CheckBox EnableCheckBox;
		internal System.Windows.Controls.ComboBox SecondaryCombo;
		internal System.Windows.Controls.Button ConfirmButton;
		internal System.Windows.Controls.ComboBox EditCombo;
		internal System.Windows.Controls.ComboBox TertiaryCombo;
		private bool _contentLoaded;
		public ComboEditView() {
			InitializeComponent();
			ConfirmButton.Visibility = Visibility.Collapsed;
		}
		private void OnEditComboLostFocus(Object sender, RoutedEventArgs e) {
			BindingExpression expression = EditCombo.GetBindingExpression(System.Windows.Controls.ComboBox.TextProperty);
			expression.UpdateSource();
			ConfirmButton.Visibility = Visibility.Collapsed;
		}
		private void OnEditComboGotFocus(Object sender, RoutedEventArgs e) {
			ConfirmButton.Visibility = Visibility.Visible;
		}
		private void OnEditComboKeyDown(Object sender, System.Windows.Input.KeyEventArgs e) {
			if (e.Key == System.Windows.Input.Key.Return) {
				ConfirmButton.Focus();
			}
		}
		private void OnPrimaryComboLostFocus(Object sender, RoutedEventArgs e) {
			UnitParameterViewModel viewModel = (sender as ComboBox)?.DataContext as UnitParameterViewModel;
			if (viewModel != null) {
				viewModel.IsSuspended = false;
			}
			BindingExpression expression = PrimaryCombo.GetBindingExpression(System.Windows.Controls.ComboBox.TextProperty);
			if (expression == null) {
				return;
			}
			expression.UpdateSource();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2426(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			switch (connectionId) {
			case 1:
				PrimaryCombo = (System.Windows.Controls.ComboBox)target;
				PrimaryCombo.LostFocus += new RoutedEventHandler(OnPrimaryComboLostFocus);
				break;
			case 2:
				EnableCheckBox = (System.Windows.Controls.CheckBox)target;
				break;
			case 3:
				SecondaryCombo = (System.Windows.Controls.ComboBox)target;
				break;
			case 4:
				ConfirmButton = (System.Windows.Controls.Button)target;
				break;
			case 5:
				EditCombo = (System.Windows.Controls.ComboBox)target;
				EditCombo.LostFocus += new RoutedEventHandler(OnEditComboLostFocus);
				EditCombo.GotFocus += new RoutedEventHandler(OnEditComboGotFocus);
				EditCombo.KeyDown += new System.Windows.Input.KeyEventHandler(OnEditComboKeyDown);
				break;
			case 6:
				TertiaryCombo = (System.Windows.Controls.ComboBox)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
	}
	public class ItemsListView : UserControl, IComponentConnector {
		internal System.Windows.Controls.ItemsControl PrimaryItems;
		internal System.Windows.Controls.ItemsControl SecondaryItems;
		private bool _contentLoaded;
		public ItemsListView() {
			InitializeComponent();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2427(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			switch (connectionId) {
			case 1:
				PrimaryItems = (System.Windows.Controls.ItemsControl)target;
				break;
			case 2:
				SecondaryItems = (System.Windows.Controls.ItemsControl)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
	}
	public class DetailPanel : UserControl, IComponentConnector {
		internal System.Windows.Controls.ListView ItemListView;
		internal System.Windows.Controls.ComboBox FilterCombo;
		internal System.Windows.Controls.ComboBox SortCombo;
		private bool _contentLoaded;
		public DetailPanel() {
			InitializeComponent();
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri(global::Resources.StringTable.GetString2428(), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(Int32 connectionId, Object target) {
			switch (connectionId) {
			case 1:
				ItemListView = (System.Windows.Controls.ListView)target;
				break;
			case 2:
				FilterCombo = (System.Windows.Controls.ComboBox)target;
				break;
			case 3:
				SortCombo = (System.Windows.Controls.ComboBox)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
	}
}
