namespace ResourceStyles {
	using System.Windows;
	using System;
	using ElementSelection;
	using System.Windows.Markup;
	using System.Windows.Controls;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using Resources;
	using WpfDialog;

	public class ExpanderResources: ResourceDictionary, IComponentConnector, IStyleConnector {
		private bool _contentLoaded;

		private void OnGroupExpanderInitialized(object sender, EventArgs e) {
			Expander expander = sender as Expander;
			GroupItem groupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(expander);
			GroupItemBehavior.UpdateSubgroupItemStates(groupItem, true);
		}

		private void OnGroupItemExpanderInitialized(object sender, EventArgs e) {
			Expander expander = sender as Expander;
			GroupItem groupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(expander);
			GroupItemBehavior.UpdateGroupItemState(groupItem, true);
		}

		private void OnGroupItemExpanderVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			Expander expander = sender as Expander;
			GroupItem groupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(expander);
			GroupItemBehavior.UpdateGroupItemState(groupItem, true);
		}

		private void OnSelectionExpanderInitialized(object sender, EventArgs e) {
			Expander expander = sender as Expander;
			GroupItem groupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(expander);
			GroupItemBehavior.UpdateGroupItemSelection(groupItem, true);
		}

		private void OnSelectionExpanderVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			Expander expander = sender as Expander;
			GroupItem groupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(expander);
			GroupItemBehavior.UpdateGroupItemSelection(groupItem, true);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return ;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(StringTable.ExpanderResourcesUri(), System.UriKind.Relative);
			System.Windows.Application.LoadComponent((object) this, resourceLocator);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			_contentLoaded = true;
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
			switch (connectionId) {
				case 1:
				((System.Windows.Controls.Expander) target).Initialized += new System.EventHandler(OnGroupExpanderInitialized);
				break;
				case 2:
				((System.Windows.Controls.Expander) target).Initialized += new System.EventHandler(OnGroupItemExpanderInitialized);
				((System.Windows.Controls.Expander) target).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnGroupItemExpanderVisibleChanged);
				break;
				case 3:
				((System.Windows.Controls.Expander) target).Initialized += new System.EventHandler(OnGroupItemExpanderInitialized);
				((System.Windows.Controls.Expander) target).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnGroupItemExpanderVisibleChanged);
				break;
				case 4:
				((System.Windows.Controls.Expander) target).Initialized += new System.EventHandler(OnSelectionExpanderInitialized);
				((System.Windows.Controls.Expander) target).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnSelectionExpanderVisibleChanged);
				break;
				default: break;
			}
		}
	}

	public class TreeViewResources: ResourceDictionary, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
		private bool _contentLoaded;

		public TreeViewResources() {
			InitializeComponent();
		}

		private void OnTreeViewItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			System.Windows.Controls.TreeViewItem item = (System.Windows.Controls.TreeViewItem)sender;
			if (item == null || e.Handled) {
				return ;
			}
			item.IsExpanded = !item.IsExpanded;
			item.IsSelected = false;
			e.Handled = true;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return ;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(StringTable.TreeViewResourcesUri(), System.UriKind.Relative);
			System.Windows.Application.LoadComponent((object) this, resourceLocator);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			_contentLoaded = true;
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
			if (connectionId != 1) {
				return ;
			}
			System.Windows.EventSetter setter = new System.Windows.EventSetter();
			setter.Event = System.Windows.UIElement.MouseDownEvent;
			setter.Handler = new System.Windows.Input.MouseButtonEventHandler(OnTreeViewItemMouseDown);
			((System.Windows.Style) target).Setters.Add((System.Windows.SetterBase) setter);
		}
	}
}
