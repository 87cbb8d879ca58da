/*
 * Collects, for each chosen element, outline points and text from a Revit 2D export pass.
 * OnElementBegin2D picks the current element, keeping only elements with a category, inside the
 * optional id list, and with a bounding box in the active view. It turns that box into bounds in
 * the user coordinate system and records an IndependentTag's head position. OnCurve then adds the
 * element's curve points, and OnText adds text whose position matches the bounds. The
 * current-element fields change with each element, while dicEleTagText builds up over the whole
 * pass. CollectTagRecords is read after the export has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ScheduleModel;
using ViewUtilities;
using ViewHelper = KeyHelpers.ActiveViewAccessor;

namespace TagCommands
{
    public class TagExportContext : IExportContext2D
    {
        #region Private variables
        /// <summary>
        /// Must be an ExportTransformContext at run time, because every coordinate conversion casts
        /// it to that type and would throw InvalidCastException otherwise.
        /// </summary>
        private ExclusionRule inputOption;
        private Document _document = null;
        private Element currentTag = null;
        private XYZ _headPosition = null;
        private List<ElementId> _elementIds = null;
        private BoundsInfo currentTaglineToOrigin = null;
        /// <summary>
        /// Static and built once from a string-table pattern, so every instance shares it.
        /// </summary>
        private static readonly Regex TagTextRegex = new Regex(StringTable.LazyString86());
        private List<XYZ> boundingBoxXYZs = new List<XYZ>();
        #endregion

        #region Private variables
        /// <summary>
        /// One record per element id, filled by both OnCurve and OnText and never cleared by Start.
        /// </summary>
        private Dictionary<ElementId, TagRecord> dicEleTagText = new Dictionary<ElementId, TagRecord>();
        #endregion

        public TagExportContext(List<ElementId> eleIdList, Document doc, ExclusionRule tagInputOptionDefs)
        {
            this._document = doc;
            this._elementIds = eleIdList;
            this.inputOption = tagInputOptionDefs;
        }

        #region Public function
        /// <summary>
        /// Returns a new dictionary with the same keys. Each record first gets its key set as its
        /// element id, and any non-null text is passed through the regex replacement. Records with
        /// null text, such as those made only from curves, are kept unchanged.
        /// </summary>
        public Dictionary<ElementId, TagRecord> CollectTagRecords()
        {
            Dictionary<ElementId, TagRecord> copiedDictEleTagText = new Dictionary<ElementId, TagRecord>();

            foreach (KeyValuePair<ElementId, TagRecord> kvp in this.dicEleTagText)
            {
                TagRecord tagText = kvp.Value;
                tagText.SetElementIds(kvp.Key);

                if (tagText.GetTagText() != null)
                {
                    tagText.SetTagText(TagTextRegex.Replace(tagText.GetTagText(), StringTable.LazyString68()));
                }

                copiedDictEleTagText.Add(kvp.Key, tagText);
            }

            return copiedDictEleTagText;
        }
        #endregion

        #region Standard function
        /// <summary>
        /// Clears only the current-element state; records gathered so far stay in dicEleTagText.
        /// </summary>
        public bool Start()
        {
            this.currentTag = null;
            this.currentTaglineToOrigin = null;
            this._headPosition = null;
            this.boundingBoxXYZs.Clear();
            return true;
        }

        /// <summary>
        /// Always false, so the export runs to the end.
        /// </summary>
        public bool IsCanceled()
        {
            return false;
        }

        public void Finish()
        {
            return;
        }

        /// <summary>
        /// Curves are used only while an element accepted by OnElementBegin2D is current.
        /// </summary>
        public RenderNodeAction OnCurve(CurveNode node)
        {
            if (this.currentTag == null)
                return RenderNodeAction.Skip;

            Autodesk.Revit.DB.Curve curve = node.GetCurve();
            ElementId id = this.currentTag.Id;
            List<Candidate> ptList = new List<Candidate>();

            // Unbound curves are tessellated into points, while bound curves are reduced to their
            // two end points below.
            if (!curve.IsBound)
            {
                ptList = curve.Tessellate().Select(p => CurveTransforms.Transform(VectorConverter.ToCandidate(p), ((ExportTransformContext)this.inputOption).GetUcs())).ToList();
            }
            else
            {

                var pt12 = new List<XYZ>() { curve.GetEndPoint(0), curve.GetEndPoint(1) };
                // Keeps the end points that match none of boundingBoxXYZs. If both are kept, both
                // are added. If exactly one is kept, the curve is skipped. If none is kept, ptList
                // stays empty and nothing is recorded.
                var pt12Free = pt12.Where(pt => boundingBoxXYZs.All(p => !p.IsAlmostEqualTo(pt))).ToList();
                if (pt12Free.Count == 1)
                {
                    return RenderNodeAction.Skip;
                }
                if (pt12Free.Any())
                {
                    ptList = pt12.Select(p => CurveTransforms.Transform(VectorConverter.ToCandidate(p), ((ExportTransformContext)this.inputOption).GetUcs())).ToList();
                }
            }

            if (ptList.Any())
            {
                GeometrySketch path = new GeometrySketch();
                path.SetPoints(ptList);

                TagRecord tagText = null;
                if (dicEleTagText.TryGetValue(id, out tagText))
                {
                    // Points are appended in the order the curves arrive, so one record can hold
                    // the points of many curves.
                    tagText.GetPathList().AddRange(ptList);
                }
                else
                {
                    TagRecord newTagText = new TagRecord();
                    newTagText.SetPathList(ptList);
                    dicEleTagText[id] = newTagText;
                }
            }

            // Skip is returned in every case, since the curve's points have already been read.
            return RenderNodeAction.Skip;
        }

        public RenderNodeAction OnPolyline(PolylineNode node)
        {
            return RenderNodeAction.Skip;
        }

        public void OnLineSegment(LineSegment segment)
        {
        }

        public void OnPolylineSegments(PolylineSegments segments)
        {
        }

        public RenderNodeAction OnElementBegin(ElementId id)
        {
            return RenderNodeAction.Skip;
        }

        public RenderNodeAction OnElementBegin2D(ElementNode node)
        {
            // Every 2D element resets currentTag, so curves and text are credited to the element
            // being visited.
            this.currentTag = this._document.GetElement(node.ElementId);

            // A null id list means every element with a category is accepted.
            if (this.currentTag == null || this.currentTag.Category == null ||
                (this._elementIds != null && !this._elementIds.Contains(node.ElementId)))
            {
                this.currentTag = null;
                return RenderNodeAction.Skip;
            }

            BoundingBoxXYZ boundingBox = currentTag.get_BoundingBox(ViewHelper.GetActiveView(this._document));
            this.currentTaglineToOrigin = boundingBox == null ? null : VectorConverter.AsBounds(boundingBox);
            // Without a bounding box in the active view, the element's children are not visited.
            if (this.currentTaglineToOrigin == null) return RenderNodeAction.Skip;

            // Both direction vectors are moved into the user coordinate system, so OnText compares
            // positions in the same space.
            this.currentTaglineToOrigin.UpdateXYZDirection(CurveTransforms.Transform(this.currentTaglineToOrigin.GetXYZDirection(), ((ExportTransformContext)this.inputOption).GetUcs()));
            this.currentTaglineToOrigin.UpdateYXZDirection(CurveTransforms.Transform(this.currentTaglineToOrigin.GetYXZDirection(), ((ExportTransformContext)this.inputOption).GetUcs()));

            // Only IndependentTag elements supply a head position; for other elements OnText uses
            // the text position itself.
            if (this.currentTag is IndependentTag indepTag)
            {
                this._headPosition = indepTag.TagHeadPosition;
            }
            else
            {
                this._headPosition = null;
            }

            // Proceed lets Revit visit this element's curve and text nodes.
            return RenderNodeAction.Proceed;
        }

        public void OnElementEnd(ElementId id)
        {
        }

        public void OnElementEnd2D(ElementNode node)
        {
        }

        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            return RenderNodeAction.Skip;
        }

        public RenderNodeAction OnFaceEdge2D(FaceEdgeNode faceEdgeNode)
        {
            return RenderNodeAction.Skip;
        }

        public void OnFaceEnd(FaceNode node)
        {
        }

        public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode faceSilhouetteNode)
        {
            return RenderNodeAction.Skip;
        }

        /// <summary>
        /// Proceed lets elements nested in instances be reached.
        /// </summary>
        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public void OnInstanceEnd(InstanceNode node)
        {
        }

        public void OnLight(LightNode node)
        {
        }

        /// <summary>
        /// Linked models are skipped, so their elements are never collected.
        /// </summary>
        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            return RenderNodeAction.Skip;
        }

        public void OnLinkEnd(LinkNode node)
        {
        }

        public void OnMaterial(MaterialNode node)
        {
        }

        public void OnPolymesh(PolymeshTopology node)
        {
        }

        public void OnRPC(RPCNode node)
        {
        }

        /// <summary>
        /// Text is kept only while an element is current and has a position. When bounds exist, the
        /// converted position must match them within 1e-06. If it does not, a second try uses the
        /// head position, or the text position, plus the position times the scale factor. If both
        /// tries fail, the text is dropped.
        /// </summary>
        public void OnText(TextNode node)
        {
            if (this.currentTag == null) return;
            XYZ tagText = node.Position;
            if (tagText == null) return;
            if (this.currentTaglineToOrigin != null)
            {
                Candidate nowLine = CurveTransforms.Transform(VectorConverter.ToCandidate(tagText), ((ExportTransformContext)this.inputOption).GetUcs());
                if (!CurveMeasures.LineEqual(nowLine, this.currentTaglineToOrigin, 1e-06))
                {
                    XYZ dir = this._headPosition ?? tagText;
                    nowLine = CurveTransforms.Transform(VectorConverter.ToCandidate(dir + tagText * this.inputOption.GetScaleFactor()), ((ExportTransformContext)this.inputOption).GetUcs());
                    if (!CurveMeasures.LineEqual(nowLine, this.currentTaglineToOrigin, 1e-06)) return;
                }
            }

            ElementId id = this.currentTag.Id;
            TagRecord _tagText = null;
            if (this.dicEleTagText.TryGetValue(id, out _tagText))
            {
                // Text is joined with no separator in the order it arrives, so nodes "A" then "B"
                // give "AB".
                _tagText.SetTagText(_tagText.GetTagText() + node.Text);
            }
            else
            {
                TagRecord newTagText = new TagRecord();
                newTagText.SetTagText(node.Text);
                this.dicEleTagText[id] = newTagText;
            }
        }

        /// <summary>
        /// Proceed lets the view's elements be visited.
        /// </summary>
        public RenderNodeAction OnViewBegin(ViewNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public void OnViewEnd(ElementId elementId)
        {
        }
        #endregion
    }
}
