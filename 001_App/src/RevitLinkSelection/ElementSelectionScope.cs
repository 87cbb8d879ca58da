using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitLinkSelection
{
	/// <summary>
	/// Spans one multi-element pick: the elements the user has selected in the active document
	/// while it runs, as far as the pick's filter allows them, stay available after a cancelled
	/// pick.
	/// </summary>
	public sealed class ElementSelectionScope : IDisposable
	{
		private readonly IElementSelectionFilter filter;
		private UIDocument document;

		public ElementSelectionScope(IElementSelectionFilter filter, string prompt)
		{
			this.filter = filter;
			Prompt = prompt;
			document = Geometry5.RevitApplication.Current?.UiApplication?.ActiveUIDocument;
		}

		public string Prompt { get; }

		/// <summary>The selected elements the filter accepts; empty once the scope is disposed.</summary>
		public List<Element> SelectedElements => document == null ? new List<Element>() : document.Selection.GetElementIds()
			.Select(id => document.Document.GetElement(id)).Where(e => e != null && (filter == null || filter.AllowElement(e))).ToList();

		public void Dispose() => document = null;
	}
}
