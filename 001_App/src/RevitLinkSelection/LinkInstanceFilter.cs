/*
 * Limits interactive picking to elements inside a given set of Revit link instances that also pass
 * an ElementFilterCriteria. AllowElement accepts only allowed link instances and stores the one
 * under test in currentLink. AllowReference then looks up the linked element in that link's
 * document and applies the criteria, so it relies on AllowElement having just run. AllowElement2
 * and CollectElements run single and multiple pick prompts with this filter and turn each
 * Reference back into the element inside the link.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Linq;
using FilterModel;
using RevitExtensions;

namespace RevitLinkSelection
{

    public class LinkInstanceFilter : IElementSelectionFilter, ISelectionFilter
    {
        private readonly SelectionSettings state;
        public SelectionSettings State => state;
        SelectionSettings IElementSelectionFilter.Rules => State;

        private HashSet<long> allowedLinkIds;
        private RevitLinkInstance currentLink;

        public LinkInstanceFilter(
          IEnumerable<RevitLinkInstance> linkInstances,
          ElementFilterCriteria criteria)
        {
            // Link IDs are stored as integers through GetIntegerId. The same set is also given to
            // the display settings as ExcludedIds.
            allowedLinkIds = new HashSet<long>(linkInstances.Select(x => ElementExtensions.GetIntegerId(x.Id)));
            state = new SelectionSettings()
            {
                Display = new ExcludedIdFilter()
                {
                    ExcludedIds = allowedLinkIds
                },
                Criteria = criteria
            };
        }

        public bool AllowElement(Element element)
        {
            // Saves the candidate for the AllowReference call that follows. A non-link element
            // clears it to null.
            currentLink = element as RevitLinkInstance;
            return currentLink != null && (allowedLinkIds == null || allowedLinkIds.Contains(ElementExtensions.GetIntegerId(currentLink.Id)));
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // Without a saved link instance there is nothing to look up, so every reference is
            // accepted.
            if (currentLink != null)
            {
                Document document = currentLink.GetLinkDocument();
                Element element = document?.GetElement(reference.LinkedElementId);
                return element != null && State.Criteria.IsElementAllowed(element);
            }
            return true;
        }

        public Element AllowElement2(UIDocument uiDoc, string message)
        {

            Reference reference;

            if (message != null)
                reference = uiDoc.Selection.PickObject(ObjectType.LinkedElement, this, message);
            else
                reference = uiDoc.Selection.PickObject(ObjectType.LinkedElement, this);

            if (reference != null)
                return ((RevitLinkInstance)uiDoc.Document.GetElement(reference.ElementId))
                        .GetLinkDocument().GetElement(reference.LinkedElementId);
            return null;
        }

        public List<Element> CollectElements(UIDocument uiDoc, string message)
        {
            IList<Reference> references;

            // The prompt message is passed only when it is not null.
            if (message != null)
                references = uiDoc.Selection.PickObjects(ObjectType.LinkedElement, this, message);
            else
                references = uiDoc.Selection.PickObjects(ObjectType.LinkedElement, this);

            if (references != null)
                return references.Select(x => ((RevitLinkInstance)uiDoc.Document.GetElement(x.ElementId))
                        .GetLinkDocument().GetElement(x.LinkedElementId)).ToList();
            // Returns an empty list instead of null when no references come back.
            return new List<Element>();
        }
    }
}
