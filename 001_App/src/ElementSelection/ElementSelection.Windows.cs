namespace ElementSelection {
	using System;
	using Autodesk.Revit.UI;
	using System.ComponentModel;
	using System.Windows.Markup;
	using System.Windows.Controls;
	using PaneViewModels;
	using Resources;

	public class DockablePage: Page, IDockablePaneProvider, IComponentConnector {
		internal Grid RootGrid;

		internal Frame ContentFrame;

		private bool _contentLoaded;

		public DockablePage() {
			InitializeComponent();
			this.DataContext = new HostComponent();
		}

		public void SetupDockablePane(DockablePaneProviderData data) {
			data.FrameworkElement = this;
			data.InitialState = new DockablePaneState();
			data.InitialState.DockPosition = (DockPosition) 59424;
			data.InitialState.MinimumWidth = 330;
			data.InitialState.MinimumHeight = 330;
			data.InitialState.TabBehind = DockablePanes.BuiltInDockablePanes.ProjectBrowser;
			data.EditorInteraction = new EditorInteraction((EditorInteractionType) 1);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return ;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(StringTable.DockablePageUri(), System.UriKind.Relative);
			System.Windows.Application.LoadComponent((object) this, resourceLocator);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId) {
				case 1:
				this.RootGrid = (Grid) target;
				break;
				case 2:
				this.ContentFrame = (Frame) target;
				break;
				default:
				_contentLoaded = true;
				break;
			}
		}
	}

	public class ItemsWindow: System.Windows.Window, System.Windows.Markup.IComponentConnector {
		internal System.Windows.Controls.ListView ItemsList;

		private bool _contentLoaded;

		public ItemsWindow(MainViewModel viewModel) {
			InitializeComponent();
			this.DataContext = viewModel;
			if (viewModel.CloseAction == null) viewModel.CloseAction = new Action<bool>(CloseWindow);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return ;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(StringTable.ItemsWindowUri(), System.UriKind.Relative);
			System.Windows.Application.LoadComponent((object) this, resourceLocator);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		internal System.Delegate CreateHandler(Type delegateType, string handler) {
			return System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			if (connectionId == 1) {
				this.ItemsList = (System.Windows.Controls.ListView) target;
				return ;
			}
			_contentLoaded = true;
		}

		private void CloseWindow(bool result) => Close();
	}
}
