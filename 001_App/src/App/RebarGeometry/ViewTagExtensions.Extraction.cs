// The MEP curve groups per document that the tag layout reads (BundleContext.ParameterPaths).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementTagExport;

namespace App.RebarGeometry
{
	public static partial class ViewTagExtensions
	{
		public static void StoreDocumentCurves(this IExportSettings settings, Document document, List<MEPCurve> curves)
		{
			// Curve groups are computed once per document path; later calls for the same path keep
			// the first result even when the curves differ.
			if (!settings.ParameterPaths.ContainsKey(document.PathName))
			{
				settings.ParameterPaths[document.PathName] = ElementExtensions.GetMepSystemGroups(document, settings.Profile.ActiveView, curves);
			}
		}
		public static void ProcessMepCurvesByDocument(this IExportSettings settings, List<Element> elements)
		{
			// Elements are grouped by document path, so host and linked elements get separate
			// entries.
			List<IGrouping<string, Element>> groups = elements.GroupBy((Element element) => element.Document.PathName).ToList();
			foreach (IGrouping<string, Element> group in groups)
			{
				List<MEPCurve> curves = group.Where((Element element) => element is MEPCurve).Cast<MEPCurve>().ToList();
				if (curves.Any())
				{
					Document document = curves.First().Document;
					settings.StoreDocumentCurves(document, curves);
				}
			}
		}
	}
}
