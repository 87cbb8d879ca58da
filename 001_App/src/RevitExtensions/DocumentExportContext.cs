/*
 * Collects the element ids that a Revit custom export reports for the host document and for any
 * linked documents it enters, and supplies family-load answers taken from two stored flags. The
 * export context keeps a stack of documents so that each reported id is filed under the document
 * being walked. The host sits at the bottom, a link is pushed when the exporter enters it and
 * popped when it leaves. Element begin decides whether to descend into a link, while face and
 * instance callbacks return Skip. The id maps only hold callbacks already received, so reading
 * them before the export ends gives partial sets.
 */
using System.Collections.Generic;
using System.Linq;
using Options;
using Diagnostics;

namespace RevitExtensions
{
    public class DocumentExportContext : Autodesk.Revit.DB.IExportContext
    {
        /// <summary>
        /// Host document, and the bottom of the stack; only its active view is walked.
        /// </summary>
        protected Autodesk.Revit.DB.Document document;
        /// <summary>
        /// When non-null, only a link whose document has this PathName is entered, and the combined
        /// element map is refused.
        /// </summary>
        protected Autodesk.Revit.DB.Document documentToVisit;
        /// <summary>
        /// The top is the document whose elements are being reported; link begin and end must stay
        /// balanced for this to hold.
        /// </summary>
        private Stack<Autodesk.Revit.DB.Document> documents = new Stack<Autodesk.Revit.DB.Document>();
        /// <summary>
        /// Keyed by PathName; holds the host plus each link that was entered, and a repeated path
        /// overwrites the earlier entry.
        /// </summary>
        private Dictionary<string, Autodesk.Revit.DB.Document> visited = new Dictionary<string, Autodesk.Revit.DB.Document>();
        /// <summary>
        /// One id set per document PathName; the HashSet drops ids reported more than once.
        /// </summary>
        private Dictionary<string, HashSet<Autodesk.Revit.DB.ElementId>> elementIdsByDocument =
            new Dictionary<string, HashSet<Autodesk.Revit.DB.ElementId>>();

        public DocumentExportContext(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Document documentToVisit)
        {
            this.document = document;
            this.documentToVisit = documentToVisit;
            documents.Push(document);
            visited[document.PathName] = document;
            elementIdsByDocument.Add(document.PathName, new HashSet<Autodesk.Revit.DB.ElementId>());
        }

        public Dictionary<Autodesk.Revit.DB.Document, HashSet<Autodesk.Revit.DB.ElementId>> GetDocumentElementMap()
        {
            if(documentToVisit != null)
            {
                Logger.LogError(Resources.StringTable.ElementMapUnavailableMessage());
                return null;
            }
            // Example: with host H and one entered link L, this gives two entries, H with its ids
            // and L with its ids.
            return visited.ToDictionary(x => x.Value, x => elementIdsByDocument[x.Key]);
        }

        public HashSet<Autodesk.Revit.DB.ElementId> GetElementIds(Autodesk.Revit.DB.Document document)
        {
            HashSet<Autodesk.Revit.DB.ElementId> value = null;
            // When no set exists for the document's path, this logs and returns null.
            if(!elementIdsByDocument.TryGetValue(document?.PathName, out value))
                Logger.LogError(Resources.StringTable.MissingDocumentMessagePrefix() + document.Title + Resources.StringTable.MissingDocumentMessageSuffix());
            return value;
        }
        
        public void Finish()
        {
        }

        public bool IsCanceled()
        {
            return false;
        }

        public Autodesk.Revit.DB.RenderNodeAction OnElementBegin(Autodesk.Revit.DB.ElementId elementId)
        {
            Autodesk.Revit.DB.Document currentDocument = documents.Peek();
            // The id is recorded before the type check, so link instances and skipped elements are
            // filed too, under the document on top of the stack.
            elementIdsByDocument[currentDocument.PathName].Add(elementId);
            var element = currentDocument.GetElement(elementId);
            if (element is Autodesk.Revit.DB.RevitLinkInstance link)
            {
                Autodesk.Revit.DB.Document doc = link.GetLinkDocument();
                if (doc == null)
                    return Autodesk.Revit.DB.RenderNodeAction.Skip;
                // Example: with no filter, every loaded link is entered; with a filter whose path
                // is P, only a link whose document path is P is entered.
                if (documentToVisit == null || documentToVisit.PathName == doc.PathName)
                {
                    visited[doc.PathName] = doc;
                    return Autodesk.Revit.DB.RenderNodeAction.Proceed;
                }
            }
            // Non-link elements are skipped, so the exporter does not descend into their geometry.
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public void OnElementEnd(Autodesk.Revit.DB.ElementId elementId)
        {
        }

        public Autodesk.Revit.DB.RenderNodeAction OnFaceBegin(Autodesk.Revit.DB.FaceNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public void OnFaceEnd(Autodesk.Revit.DB.FaceNode node)
        {
        }

        public Autodesk.Revit.DB.RenderNodeAction OnInstanceBegin(Autodesk.Revit.DB.InstanceNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public void OnInstanceEnd(Autodesk.Revit.DB.InstanceNode node)
        {
        }

        public void OnLight(Autodesk.Revit.DB.LightNode node)
        {
        }

        public Autodesk.Revit.DB.RenderNodeAction OnLinkBegin(Autodesk.Revit.DB.LinkNode node)
        {
            Autodesk.Revit.DB.Document cDoc = node.GetDocument();
            // Ids reported inside the link now go to the link's set until OnLinkEnd pops it.
            documents.Push(cDoc);
            // The set is created only if absent, so several instances of the same link share one
            // set.
            if (!elementIdsByDocument.ContainsKey(cDoc.PathName))
                elementIdsByDocument[cDoc.PathName] = new HashSet<Autodesk.Revit.DB.ElementId>();
            return Autodesk.Revit.DB.RenderNodeAction.Proceed;
        }

        public void OnLinkEnd(Autodesk.Revit.DB.LinkNode node)
        {
            documents.Pop();
        }

        public void OnMaterial(Autodesk.Revit.DB.MaterialNode node)
        {
        }

        public void OnPolymesh(Autodesk.Revit.DB.PolymeshTopology node)
        {
        }

        public void OnRPC(Autodesk.Revit.DB.RPCNode node)
        {
        }

        public Autodesk.Revit.DB.RenderNodeAction OnViewBegin(Autodesk.Revit.DB.ViewNode node)
        {
            // Only the host's active view proceeds, and every other view node is skipped.
            if (node.ViewId == document.ActiveView.Id)
                return Autodesk.Revit.DB.RenderNodeAction.Proceed;
            else
                return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public void OnViewEnd(Autodesk.Revit.DB.ElementId elementId)
        {
        }

        public bool Start()
        {
            return true;
        }
    }

    /// <summary>
    /// Answers Revit's family-load prompts with two flags read once from a DeviceState when the
    /// options object is constructed.
    /// </summary>
    public class FamilyLoadOptions : Autodesk.Revit.DB.IFamilyLoadOptions
    {
        bool overwriteParameterValues;
        bool overwriteExisting;

        public FamilyLoadOptions(DeviceState settings)
        {
            this.overwriteParameterValues = settings.IsReady;
            this.overwriteExisting = settings.IsOnline;
        }

        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameters)
        {
            overwriteParameters = this.overwriteParameterValues;
            // familyInUse is ignored; IsOnline alone decides whether the existing family is
            // overwritten, and IsReady decides whether parameter values are overwritten.
            return overwriteExisting;
        }

        /// <summary>
        /// When overwriting, the loaded family's copy of a shared family is the source; otherwise the
        /// family's own copy is kept and loading is declined.
        /// </summary>
        public bool OnSharedFamilyFound(Autodesk.Revit.DB.Family sharedFamily, bool familyInUse, out Autodesk.Revit.DB.FamilySource source, out bool overwriteParameters)
        {
            overwriteParameters = this.overwriteParameterValues;
            if (overwriteExisting)
            {
                source = Autodesk.Revit.DB.FamilySource.Family;
                return true;
            }
            else
            {
                source = Autodesk.Revit.DB.FamilySource.Family;
                return false;
            }
        }
    }
}
