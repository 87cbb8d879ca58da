/*
 * Collects ElementIds from a Revit document by type name, link name, view name or view type, view
 * template, or from the members of a group, assembly, MEP system, selection filter or family
 * instance. Most queries follow one pattern. They return null for a null document and an empty
 * list for an explicit but empty id scope. They run a FilteredElementCollector over the whole
 * document or only that scope, then filter by name with exact or substring matching.
 * GetDependentElementIds picks a member getter by the element's runtime type, and
 * GetGroupMemberIds calls back into it, so nested groups are followed recursively. Misses are
 * logged through Logger, not thrown; only an unsupported element kind throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using Diagnostics;
using Resources;

namespace RevitExtensions
{
	using Options = Autodesk.Revit.DB.Options;
	public static partial class ElementExtensions
	{
		/// <summary>
		/// Get ElementIds from named FilterElementTypes.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="type_name"></param>
		/// <param name="class_name"></param>
		/// <param name="exact_match"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetTypeElementIds(this Document doc, string type_name = null, string class_name = null, bool exact_match = true, IEnumerable<ElementId> element_ids = null)
		{
			if (doc == null) return null;
			// Starts empty, so every error path below returns an empty set rather than null.
			HashSet<ElementId> eids = new HashSet<ElementId>();

			// Collects every ElementType in the whole document. The element_ids scope is applied
			// only at the end, so the name checks and log messages also see types outside that
			// scope.
			IEnumerable<ElementType> element_types = new FilteredElementCollector(doc)
			  .OfClass(typeof(ElementType))
			  .Cast<ElementType>();

			// if element type name exists / is given as parameter
			if (!string.IsNullOrEmpty(type_name))
			{
				// Both branches are case-sensitive: with exact_match false, "Wall" matches "Basic
				// Wall" but not "basic wall".
				if (exact_match) element_types = element_types.Where(et => et.Name == type_name);
				else element_types = element_types.Where(et => et.Name.Contains(type_name));

				// if element type doesn't exist
				if (element_types.Count() == 0)
				{
					// Returns as soon as a given type name matches nothing, before the class
					// filter is tried.
					Logger.Error(StringTable.TypeNotFoundMessage() + type_name + StringTable.Text166());
					return eids;
				}
			}

			// if class name exists / is given as parameter
			if (!string.IsNullOrEmpty(class_name))
			{
				// ElementType.Category can be null, in which case the type is filtered out. Exact
				// and contains matching for the category follow the same exact_match flag as the
				// type name.
				if (exact_match) element_types = element_types.Where(ft => ft.Category != null && ft.Category.Name == class_name);
				else element_types = element_types.Where(ft => ft.Category != null && ft.Category.Name.Contains(class_name));

				// This is only a warning; every matching type is still returned.
				if (element_types.Count() > 1) Logger.Warning(string.Format(StringTable.MultipleTypesMessage(), class_name));
			}

			if (element_types.Count() == 0)
			{
				// The message always includes class_name, even when it is null or empty, and adds
				// type_name only when one was given.
				string msg = StringTable.NoTypesFoundMessage() + class_name;
				if (!string.IsNullOrEmpty(type_name)) msg = msg + StringTable.TypeNameJoiner() + type_name + StringTable.Text166();
				else msg += StringTable.Text166();
				Logger.Error(msg);
				return eids;
			}

			// Replaces the empty set with the surviving type ids; the HashSet drops any
			// duplicates.
			eids = new HashSet<ElementId>(element_types.Select(et => et.Id));

			// Trims the result to the caller's scope; an empty scope therefore yields an empty
			// set.
			if (element_ids != null) eids.IntersectWith(element_ids);

			return eids;
		}

		/// <summary>
		/// Get ElementIds of RevitLinkInstances in document.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="exact_match"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static List<ElementId> GetLinkInstanceIds(this Document doc, string name = null, bool exact_match = true, IEnumerable<ElementId> element_ids = null)
		{
			if (doc == null) return null;

			FilteredElementCollector linked_doc_collector;

			// With a scope, the collector only looks at those ids; ToList is used because this
			// constructor takes a collection, not a lazy sequence.
			if (element_ids == null) linked_doc_collector = new FilteredElementCollector(doc);
			else linked_doc_collector = new FilteredElementCollector(doc, element_ids.ToList());

			List<RevitLinkInstance> linked_doc_instances = linked_doc_collector
			  .OfClass(typeof(RevitLinkInstance))
			  .Cast<RevitLinkInstance>()
			  .ToList();

			// With no name given, every link instance in range is returned.
			if (linked_doc_instances.Count == 0) return new List<ElementId>();
			else if (string.IsNullOrWhiteSpace(name)) return linked_doc_instances.Select(li => li.Id).ToList();

			long li_eid_val;
			// A numeric name is first tried as an element id, looked up in the whole document
			// rather than the scope. If that element is not a RevitLinkInstance, the digits fall
			// through and are matched as text.
			if (long.TryParse(name, out li_eid_val))
			{
				RevitLinkInstance current_li = doc.GetElement(ElementConverters.ToElementId(li_eid_val)) as RevitLinkInstance;
				if (current_li != null) return new List<ElementId>() { current_li.Id };
			}

			string doc_name = name;
			// Only the non-exact path lowercases, so substring matches here are case-insensitive,
			// unlike GetTypeElementIds.
			if (!exact_match) doc_name = doc_name.ToLower();

			List<ElementId> han;

			// exact match
			if (exact_match) han = linked_doc_instances.Where(li => li.GetLinkDocument() != null && li.GetLinkDocument().Title == doc_name).Select(li => li.Id).ToList();

			// contains
			else han = linked_doc_instances.Where(li => li.GetLinkDocument() != null && li.GetLinkDocument().Title.ToLower().Contains(doc_name)).Select(li => li.Id).ToList();

			// append the file extension if the name lacks it
			bool extension_added = false;
			// The test is case-insensitive. For example, "Site" becomes "Site" plus
			// LinkFileExtension() for the second pass only, because the Title pass above already
			// ran with the unextended name.
			if (!doc_name.ToLower().EndsWith(StringTable.LinkFileExtension()))
			{
				doc_name = doc_name + StringTable.LinkFileExtension();
				extension_added = true;
			}

			List<RevitLinkInstance> lii;
			// If the name contains the Text006 string, it is compared with the linked document's
			// PathName. Otherwise it is compared with the name of the link's type element, which
			// does not need a loaded link document.
			if (doc_name.Contains(StringTable.Text006()))
			{
				if (exact_match) lii = linked_doc_instances.Where(li => li.GetLinkDocument() != null && li.GetLinkDocument().PathName == doc_name).ToList();
				else lii = linked_doc_instances.Where(li => li.GetLinkDocument() != null && li.GetLinkDocument().PathName.ToLower().Contains(doc_name)).ToList();
			}
			else
			{
				if (exact_match) lii = linked_doc_instances.Where(li => doc.GetElement(li.GetTypeId()).Name == doc_name).ToList();
				else lii = linked_doc_instances.Where(li => doc.GetElement(li.GetTypeId()).Name.ToLower().Contains(doc_name)).ToList();
			}

			// Drops ids already found by Title, so the result has no duplicates. Title matches
			// come first, then PathName or type-name matches.
			lii = lii.Where(li => !han.Contains(li.Id)).ToList();
			han.AddRange(lii.Select(li => li.Id));

			// Warns, quoting the caller's original name, only when the extension was appended and
			// that second pass found something.
			if (extension_added && lii.Count != 0) Logger.Warning(StringTable.LinkExtensionHintPrefix() + name + StringTable.LinkExtensionHintSuffix());

			return han;
		}

		/// <summary>
		/// Get Element Ids from element dependent.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetDependentElementIds(this Element e)
		{
			if (e == null) return null;

			// Each supported kind maps to one member getter. Any other kind throws
			// ArgumentException instead of returning an empty set, and callers such as
			// GetDependentIdsForElementId do not catch it.
			switch (e)
			{
				case Group g: return GetGroupMemberIds(g);
				case AssemblyInstance ai: return GetAssemblyMemberIds(ai);
				case MechanicalSystem ms: return GetMechanicalSystemIds(ms);
				case PipingSystem ps: return GetPipingSystemIds(ps);
				case ElectricalSystem es: return GetElectricalSystemIds(es);
				case SelectionFilterElement sfe: return GetSelectionFilterIds(sfe);
				case FamilyInstance fi: return GetSubComponentIds(fi);
				default: throw new ArgumentException("Unsupported element type: " + e.GetType().Name, nameof(e));
			}
		}

		/// <summary>
		/// Get Element Ids from element dependent.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="element_id"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetDependentIdsForElementId(this Document doc, long element_id, IEnumerable<ElementId> element_ids = null)
		{
			if (doc == null) return null;

			// An explicit empty scope short-circuits before any element lookup or logging.
			if (element_ids != null && element_ids.Count() == 0) return new List<ElementId>();

			HashSet<ElementId> eids = new HashSet<ElementId>();

			Element e = doc.GetElement(ElementConverters.ToElementId(element_id));
			if (e == null)
			{
				// A missing element gives a warning and an empty set, not null.
				Logger.Warning(string.Format(StringTable.ElementNotFoundMessage(), element_id));
				return eids;
			}

			// Can throw for an unsupported element kind; see GetDependentElementIds.
			eids.UnionWith(GetDependentElementIds(e));

			if (element_ids != null) eids.IntersectWith(element_ids);

			return eids;
		}

		/// <summary>
		/// Get elements in group.
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetGroupMemberIds(this Group g)
		{
			// The HashSet merges members reached through more than one nested group.
			HashSet<ElementId> eids = new HashSet<ElementId>();

			IEnumerable<ElementId> member_ids = g.GetMemberIds();
			foreach (ElementId member_eid in member_ids)
			{
				Element member = g.Document.GetElement(member_eid);
				// A member is kept only if it has a category, that category's integer id is
				// neither of the two listed values, and HasTrackedCategory is false. Members
				// without a category are skipped.
				if (member.Category != null && GetIntegerId(member.Category.Id) != -2000261 && GetIntegerId(member.Category.Id) != -2000045 && !HasTrackedCategory(member))
					eids.Add(member.Id);

				// Nested groups are expanded recursively through GetDependentElementIds. The
				// nested group's own id is added only if it passed the filter above.
				if (member is Group) eids.UnionWith(GetDependentElementIds(member));
			}

			return eids;
		}

		/// <summary>
		/// Get elements in AssemblyInstance.
		/// </summary>
		/// <param name="ai"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetAssemblyMemberIds(this AssemblyInstance ai)
		{
			// Returns the assembly's member ids unfiltered, unlike GetGroupMemberIds.
			return ai.GetMemberIds();
		}

		/// <summary>
		/// Get elements in MechanicalSystem.
		/// </summary>
		/// <param name="ms"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetMechanicalSystemIds(this MechanicalSystem ms)
		{
			HashSet<ElementId> eids = new HashSet<ElementId>();

			// Merges the duct network with the system's Elements; ids found in both appear once.
			foreach (Element e in ms.DuctNetwork)
			{
				eids.Add(e.Id);
			}

			foreach (Element e in ms.Elements)
			{
				eids.Add(e.Id);
			}

			return eids;
		}

		/// <summary>
		/// Get elements in PipingSystem.
		/// </summary>
		/// <param name="ps"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetPipingSystemIds(this PipingSystem ps)
		{
			HashSet<ElementId> eids = new HashSet<ElementId>();

			// Same merge as the mechanical case: piping network plus the system's Elements,
			// deduplicated.
			foreach (Element e in ps.PipingNetwork)
			{
				eids.Add(e.Id);
			}

			foreach (Element e in ps.Elements)
			{
				eids.Add(e.Id);
			}

			return eids;
		}

		/// <summary>
		/// Get elements in ElectricalSystem.
		/// </summary>
		/// <param name="es"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetElectricalSystemIds(this ElectricalSystem es)
		{
			HashSet<ElementId> eids = new HashSet<ElementId>();

			// Only the system's Elements are read; there is no network pass here.
			foreach (Element e in es.Elements)
			{
				eids.Add(e.Id);
			}

			return eids;
		}

		/// <summary>
		/// Get elements in SelectionFilterElement.
		/// </summary>
		/// <param name="sfe"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetSelectionFilterIds(this SelectionFilterElement sfe)
		{
			// Pass-through of the filter's stored ids, with no category or existence checks.
			return sfe.GetElementIds();
		}

		/// <summary>
		/// Get elements in FamilyInstance.
		/// </summary>
		/// <param name="fi"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetSubComponentIds(this FamilyInstance fi)
		{
			// Pass-through of the instance's sub-component ids.
			return fi.GetSubComponentIds();
		}

		/// <summary>
		/// Get ElementIds of elements with geometry.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetElementsWithGeometry(this Document doc, IEnumerable<ElementId> element_ids = null)
		{
			if (doc == null) return null;
			if (element_ids != null && element_ids.Count() == 0) return new List<ElementId>();

			// Coarse, reference-free extraction of visible geometry only; it is used just to
			// decide whether any geometry exists.
			Options options = new Options();
			options.ComputeReferences = false;
			options.IncludeNonVisibleObjects = false;
			options.DetailLevel = ViewDetailLevel.Coarse;

			List<ElementId> eids = new List<ElementId>();

			FilteredElementCollector collector;
			if (element_ids == null) collector = new FilteredElementCollector(doc);
			else collector = new FilteredElementCollector(doc, element_ids.ToList());

			// Keeps only instances, not types, and only view-independent elements; view-specific
			// elements are never considered.
			IEnumerable<Element> es = collector
			  .WhereElementIsNotElementType()
			  .WhereElementIsViewIndependent();

			foreach (Element e in es)
			{
				// Tracked-category elements are skipped before the geometry call.
				if (HasTrackedCategory(e)) continue;

				GeometryElement geometry_element = e.get_Geometry(options);

				// An element counts only if its geometry is non-empty and at least one top-level
				// object is not a GeometryInstance. For example, geometry made of one
				// GeometryInstance alone is excluded, while a top-level Solid plus a
				// GeometryInstance is kept.
				if (geometry_element != null && geometry_element.Count() > 0)
				{
					if (!geometry_element.All(o => o is GeometryInstance))
						eids.Add(e.Id);
				}
			}

			return eids;
		}

		/// <summary>
		/// Get ElementIds of Views.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="exact_match"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetViewIdsByName(this Document doc, string name = null, bool exact_match = true, IEnumerable<ElementId> element_ids = null)
		{
			if (doc == null) return null;
			if (element_ids != null && element_ids.Count() == 0) return new List<ElementId>();

			FilteredElementCollector collector;
			if (element_ids == null) collector = new FilteredElementCollector(doc);
			else collector = new FilteredElementCollector(doc, element_ids.ToList());

			if (!string.IsNullOrEmpty(name))
			{
				IEnumerable<ElementId> views;
				// This branch does not filter out view templates, so templates whose names match
				// are returned too.
				if (exact_match)
					views = collector.OfClass(typeof(View))
					  .Where(v => v.Name == name)
					  .Select(v => v.Id);
				else
					views = collector.OfClass(typeof(View))
					  .Where(v => v.Name.Contains(name))
					  .Select(v => v.Id);

				// Zero matches or several matches only log a warning; the (possibly empty)
				// sequence is returned either way.
				if (views.Count() == 0) Logger.Warning(StringTable.ViewNotFoundPrefix() + name + StringTable.Text166());
				else if (views.Count() > 1) Logger.Warning(StringTable.MultipleViewsPrefix() + name + StringTable.MultipleViewsSuffix());
				return views;
			}
			else return collector.OfClass(typeof(View)).Select(v => v.Id);
		}

		/// <summary>
		/// Get ElementIds of views of specific view type.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="view_type"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetViewIdsByType(this Document doc, ViewType view_type, IEnumerable<ElementId> element_ids = null)
		{
			if (element_ids != null && element_ids.Count() == 0) return new List<ElementId>();

			FilteredElementCollector collector;
			if (element_ids == null) collector = new FilteredElementCollector(doc);
			else collector = new FilteredElementCollector(doc, element_ids.ToList());

			// Templates are excluded, so only real views of the requested ViewType are returned.
			return collector.OfClass(typeof(View)).Cast<View>()
			  .Where(v => !v.IsTemplate)
			  .Where(v => v.ViewType == view_type)
			  .Select(v => v.Id);
		}

		/// <summary>
		/// Get ElementIds of views of specific view template.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="element_id"></param>
		/// <param name="element_ids"></param>
		/// <returns></returns>
		public static IEnumerable<ElementId> GetTemplateDependentViewIds(this Document doc, long element_id, IEnumerable<ElementId> element_ids = null)
		{
			// The template id is checked against the whole document before the scope check, so a
			// bad id logs an error even when the scope is empty.
			View view_template = doc.GetElement(ElementConverters.ToElementId(element_id)) as View;
			if (view_template == null || !view_template.IsTemplate)
			{
				Logger.Error(string.Format(StringTable.ViewTemplateNotFoundMessage(), element_id));
				return new List<ElementId>();
			}

			if (element_ids != null && element_ids.Count() == 0) return new List<ElementId>();

			FilteredElementCollector collector;
			if (element_ids == null) collector = new FilteredElementCollector(doc);
			else collector = new FilteredElementCollector(doc, element_ids.ToList());

			// Returns non-template views whose assigned ViewTemplateId is exactly this template.
			return collector.OfClass(typeof(View)).Cast<View>()
			  .Where(v => !v.IsTemplate)
			  .Where(v => v.ViewTemplateId == view_template.Id)
			  .Select(v => v.Id);
		}
	}
}
