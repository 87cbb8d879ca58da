using Autodesk.Revit.DB;

namespace ElementSelection
{
	/// <summary>
	/// The parts of the element-picking dialog that its constructor creates: the element set
	/// taken from the active document, the filter over it and the result panel.
	/// </summary>
	public partial class SelectionViewModel
	{
		/// <summary>The document of the host's active view, which the dialog picks from.</summary>
		public Document ActiveDocument => Geometry5.RevitApplication.Current?.UiApplication?.ActiveUIDocument?.Document;

		public ElementSetViewModel ElementSource { get; private set; }

		public ElementFilterPresenter FilterPresenter { get; private set; }

		public PanelViewModel ResultPanel { get; private set; }
	}
}
