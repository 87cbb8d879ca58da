/*
 * Decides which Revit elements a user may pick. ElementSelectionFilter is passed as the
 * ISelectionFilter to Selection.PickObject or PickObjects. Each candidate element is accepted only
 * when the ElementFilterCriteria held in its SelectionSettings approves it. The picked references
 * are then resolved to elements of the UIDocument's document.
 */
namespace RevitLinkSelection {
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.UI.Selection;
	using FilterModel;
	using Rules;
	using App.Graph;
	using RevitHelpers;

	/// <summary>
	/// Pairs display options with filter criteria. Display starts as an EmptyRecord and Criteria as
	/// a new ElementFilterCriteria.
	/// </summary>
	public class SelectionSettings {
		public DisplayOptions Display {
			get => _display;
			set => _display = value;
		}

		public ElementFilterCriteria Criteria {
			get => _criteria;
			set => _criteria = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private DisplayOptions _display = new EmptyRecord();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ElementFilterCriteria _criteria = new ElementFilterCriteria();
	}

	public class ElementFilterCriteria {
		public CategoryCondition ExcludeFilter {
			get => _excludeFilter;
			set => _excludeFilter = value;
		}

		public CategoryFilter ExcludeRule {
			get => _excludeRule;
			set => _excludeRule = value;
		}

		public FlagOptions IncludeRule {
			get => _includeRule;
			set => _includeRule = value;
		}

		public TypeSet IncludeFilter {
			get => _includeFilter;
			set => _includeFilter = value;
		}

		public FilterItem ExcludeCondition {
			get => _excludeCondition;
			set => _excludeCondition = value;
		}

		/// <summary>
		/// A null element is rejected. Each criterion is checked only when it is set, and the
		/// element must evaluate true on every one that is set; a null result counts as false. With
		/// all five null, every non-null element passes.
		/// </summary>
		public bool IsElementAllowed(Element element) {
			if (element == null) {
				return false;
			}
			if (IncludeFilter != null) {
				if (!RevitExtensions2.MatchesRule(element, IncludeFilter).GetValueOrDefault()) {
					return false;
				}
			}
			if (IncludeRule != null) {
				if (!RevitExtensions2.MatchesRule(element, IncludeRule).GetValueOrDefault()) {
					return false;
				}
			}
			if (ExcludeFilter != null) {
				bool? excludeFilterResult = App.Conditions.ObjectExtensions.EvaluateCondition(element, ExcludeFilter);
				if (!excludeFilterResult.GetValueOrDefault()) {
					return false;
				}
			}
			if (ExcludeRule != null) {
				bool? excludeRuleResult = App.Conditions.ObjectExtensions.EvaluateCondition(element, ExcludeRule);
				if (!excludeRuleResult.GetValueOrDefault()) {
					return false;
				}
			}
			if (ExcludeCondition != null) {
				bool? excludeConditionResult = App.Conditions.ObjectExtensions.EvaluateCondition(element, ExcludeCondition);
				if (!excludeConditionResult.GetValueOrDefault()) {
					return false;
				}
			}
			return true;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private CategoryCondition _excludeFilter = null;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private CategoryFilter _excludeRule = null;

		/// <summary>
		/// This default is non-null, so IncludeRule is tested unless it is set to null.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FlagOptions _includeRule = new FlagOptions();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private TypeSet _includeFilter = null;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FilterItem _excludeCondition = null;
	}

	public class ElementSelectionFilter: IElementSelectionFilter, ISelectionFilter {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly SelectionSettings _settings;

		public SelectionSettings FilterSettings {
			get => _settings;
		}

		SelectionSettings IElementSelectionFilter.Rules => FilterSettings;

		/// <summary>
		/// Stores the criteria as given inside new settings; Display keeps its EmptyRecord default.
		/// </summary>
		public ElementSelectionFilter(ElementFilterCriteria criteria) {
			_settings = new SelectionSettings {
				Criteria = criteria
			};
		}

		public bool AllowElement(Element element) {
			return FilterSettings.Criteria.IsElementAllowed(element);
		}

		/// <summary>
		/// Always true, so acceptance rests only on AllowElement.
		/// </summary>
		public bool AllowReference(Reference reference, XYZ position) {
			return true;
		}

		/// <summary>
		/// Picks one element. A null prompt uses the PickObject overload without a prompt, and the
		/// reference is resolved in the UIDocument's document.
		/// </summary>
		public Element AllowElement2(UIDocument uiDocument, string prompt) {
			Reference reference;
			if (prompt != null) reference = uiDocument.Selection.PickObject(ObjectType.Element, this, prompt); else reference = uiDocument.Selection.PickObject(ObjectType.Element, this);
			if (reference != null) return uiDocument.Document.GetElement(reference);
			return null;
		}

		/// <summary>
		/// Picks several elements and resolves the references in their returned order. A null
		/// reference list gives an empty list.
		/// </summary>
		public List<Element> CollectElements(UIDocument uiDocument, string prompt) {
			DocumentCapture capture = new DocumentCapture();
			capture.document = uiDocument;
			IList<Reference> references;
			if (prompt != null) references = capture.document.Selection.PickObjects(ObjectType.Element, this, prompt); else references = capture.document.Selection.PickObjects(ObjectType.Element, this);
			if (references != null) return new List<Element>(Enumerable.Select<Reference, Element>(references, capture.GetElementFromReference));
			return new List<Element>();
		}

		/// <summary>
		/// Holds the UIDocument so that GetElementFromReference can be passed to Select as a method
		/// group.
		/// </summary>
		private sealed class DocumentCapture {
			public UIDocument document;

			public DocumentCapture() {
			}

			internal Element GetElementFromReference(Reference reference) => document.Document.GetElement(reference);
		}
	}
}
