// The members of ElementExtensions that element creation (RevitHelpers2: family placement, views,
// sheets, shared parameters) and the host conversions (ElementConverters) call.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;
using Autodesk.Revit.DB.Structure;
using App.Contracts3;
using Mapping;
using Model;
using Model.Ports;
using Models;
using Options;
using Records;
using Text;
using Forces;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static RevitLinkInstance FindLinkInstanceByName(this Document document, string linkName)
        {
            if (document == null)
            {
                Logger.LogError(StringTable.NullSearchDocumentMessage());
                return null;
            }

            if (string.IsNullOrWhiteSpace(linkName))
            {
                return null;
            }

            List<ElementId> linkInstanceIds = GetLinkInstanceIds(document, linkName, true, null);
            if (linkInstanceIds.Count > 1)
            {
                Logger.LogWarning(StringTable.MultipleLinksMessagePrefix() + linkName + StringTable.MultipleLinksMessageInfix() + document.Title + StringTable.Text166());
            }

            if (linkInstanceIds.Count != 0)
            {
                // When several links share the name, the first id is used after the warning is
                // logged.
                return document.GetElement(linkInstanceIds[0]) as RevitLinkInstance;
            }

            return null;
        }

        /// <summary>
        /// Gathers loose faces plus the faces of every solid. Null geometry gives null, not an
        /// empty list.
        /// </summary>
        public static List<Face> GetFaces(this Element element, Autodesk.Revit.DB.Options geoOptions, Options.ConfigRoot dic3Contents = null)
        {
            var geoEles = GetElementGeometry(element, geoOptions, dic3Contents);
            if (geoEles == null) return null;
            var faces = geoEles.OfType<Face>().ToList();
            foreach (var so in geoEles.OfType<Solid>().Where(g => g.Faces != null))
            {
                foreach (Face f1 in so.Faces)
                {
                    faces.Add(f1);
                }
            }
            return faces;
        }

        public static Double DistanceToPlane(this Plane ba, XYZ bb)
        {
           // Normal is taken as unit length, so this is the unsigned perpendicular distance.
           return Math.Abs(ba.Normal.DotProduct(bb - ba.Origin));
        }

        public static ViewFamilyType FindViewFamilyType(this Document doc, ViewFamily viewFamily)
        {
            // Returns the first family type of the requested family, or null if the document has
            // none.
            return new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .FirstOrDefault(vft => vft.ViewFamily == viewFamily);
        }

        /// <summary>
        /// Compares the text with the localized label of every group. The first match wins, and
        /// INVALID is returned when no label matches.
        /// </summary>
        public static BuiltInParameterGroup ParseParameterGroup(this string label )
        {
            BuiltInParameterGroup result = BuiltInParameterGroup.INVALID;

            foreach (BuiltInParameterGroup p_group in Enum.GetValues(typeof(BuiltInParameterGroup)))
            {
                if (LabelUtils.GetLabelFor(p_group) == label)
                {
                    result = p_group;

                    break;
                }
            }

            return result;
        }

        public static string GetParameterGroupLabel(this BuiltInParameterGroup group)
             => LabelUtils.GetLabelFor(group);

        public static BuiltInParameterGroup GetParameterGroup(this Definition definition)
        {
            return definition.ParameterGroup;
        }

        public static CategorySet CreateBoundParameterCategorySet(this Document document)
        {
            CategorySet categories = document.Application.Create.NewCategorySet();
            foreach (Category cat in document.Settings.Categories)
            {
                // Only categories that accept bound parameters are included, because binding a
                // parameter to any other category is not allowed.
                if (cat.AllowsBoundParameters)
                    categories.Insert(cat);
            }

            return categories;
        }

        public static string GetStringBuiltInParameter(this Element element, BuiltInParameter parameter)
        {
            return GetParameterDisplayValue(element.get_Parameter(parameter));
        }

        /// <summary>
        /// Takes the first closed counterclockwise loop as the outline. If none qualifies, it takes
        /// the loop whose tessellated XY polygon has the largest area, measured with tolerance
        /// 1e-6. A face with no loops gives null.
        /// </summary>
        public static CurveLoop GetOuterCurveLoop(this PlanarFace planarFace)
        {
            var faceContext = new FaceLoopContext { Face = planarFace };
            var curveLoops = faceContext.Face.GetEdgesAsCurveLoops().ToList();
            var outlineCurveLoop = curveLoops.FirstOrDefault(faceContext.IsClosedCounterclockwise);
            if (outlineCurveLoop == null) //If no CounterClockwise CurveLoops found,
            {
                // Starting from MinValue lets even a zero-area loop be chosen, so some loop is
                // returned whenever one exists.
                var maxArea = double.MinValue;
                foreach (var cl in curveLoops)
                {
                    var xys = new List<Geometry.Vector3D>();
                    foreach (var c in cl) xys.AddRange(c.Tessellate().Select(x => x.ToXY()));
                    var area = App.Geometry.GeometryExtensions3.Area((Geometry.Contour)new Geometry.Polyline { Corners = xys }, 1e-06);
                    if (area > maxArea)
                    {
                        maxArea = area;
                        outlineCurveLoop = cl;
                    }
                }
            }
            return outlineCurveLoop;
        }

        private sealed class FaceLoopContext
        {
            public Autodesk.Revit.DB.PlanarFace Face;
            public FaceLoopContext() {
            }
            /// <summary>
            /// Keeps only closed loops that turn counterclockwise about the face normal. Open loops
            /// are rejected before orientation is tested.
            /// </summary>
            internal bool IsClosedCounterclockwise(Autodesk.Revit.DB.CurveLoop ba) => !ba.IsOpen() && ba.IsCounterclockwise(this.Face.FaceNormal);
        }

        public static FamilySymbol FindFamilySymbol(this IPivotBinding ba, Document bb, ConfigRoot bc = null)
        {
            HashSet<BuiltInCategory> bd = ba.GetCategories(true);
            // Structural framing is searched as well, except for these two record types. If that
            // search finds nothing, ResolveFamilySymbol is tried next.
            if (!(ba is ShipmentRecord) && !(ba is LedgerEntry)) bd.Add(BuiltInCategory.OST_StructuralFraming);
            FamilySymbol be = ba.ResolveElementType(ba.Extent, bb, bd, bc) as FamilySymbol;
            if (be == null) be = ba.Extent.ResolveFamilySymbol(bb, null, bc);
            return be;
        }

        public static ElementType FindTypeByNames(this Document ba, string bb, string bc, IEnumerable<BuiltInCategory> bd = null, ConfigRoot be = null)
        {
            // A blank type name never matches and never triggers a family load.
            if (string.IsNullOrEmpty(bc)) return null;
            be = be.EnsureRoot();
            ElementType bf = ba.FindNamedTypeOf<ElementType>(bb, bc, bd);
            if (bf != null)
            {
                // A matched type is activated before it is returned so it can be placed.
                bf.ActivateIfInactive();
                return bf;
            }
            if ((be.DeviceState as Loading.FamilyLibrary)?.Folder != null)
            {
                // Families are loaded one category at a time, and the first symbol that loads is
                // returned. When no valid category is given, a single load is tried with no
                // category label.
                if (bd != null && bd.Any(bg => bg != BuiltInCategory.INVALID))
                    foreach (BuiltInCategory bs in bd)
                    {
                        if (bs == BuiltInCategory.INVALID) continue;
                        FamilySymbol bt = be.DeviceState.LoadFamilySymbolFromSource(ba, bs.GetCategoryLabel(), bb, bc);
                        if (bt != null) return bt;
                    }
                else return be.DeviceState.LoadFamilySymbolFromSource(ba, null, bb, bc);
            }
            return null;
        }

        static void SplitTypeName(this IEntity ba, out string bb, out string bc)
        {
            bb = ba.Name.GetPrefixText();
            bc = ba.Name.GetSuffixText();
            // A name with no suffix part is used whole as the type name.
            if (string.IsNullOrEmpty(bc)) bc = ba.Name;
        }

        static A ResolveHostObject<A>(this IBindingSet ba, Document bb, ConfigRoot bc = null) where A : HostObjAttributes
        {
            Type bd = ba?.GetType();
            if (bd == null) return null;
            // A warning is only useful when the placement name and the host name are both set and
            // differ. This flag is worked out before the lookup so that both outcomes can log it.
            bool be = !string.IsNullOrWhiteSpace(ba.Placement?.Name) && !string.IsNullOrWhiteSpace(ba.Name) && ba.Placement.Name != ba.Name;
            // The placement's name is tried first within the host type's categories, then the
            // host's own name with no category limit.
            A bf = ba.Placement.FindTypeInCategories(bb, bd.GetCategories(), bc) as A;
            if (bf == null)
            {
                bf = ba.FindTypeOf<A>(bb, null);
                if (bf != null & be) Logger.Warning(string.Format(StringTable.HostTypeFallbackFormat(), bd.Name, StringTable.HostTypeFallbackHint(), ba.Id));
            }
            else if (be) Logger.Warning(string.Format(StringTable.HostTypeMatchFormat(), bd.Name, StringTable.HostTypeFallbackHint(), ba.Id));
            return bf;
        }
        public static FloorType FindFloorType(this OrderRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<FloorType>(bb, bc);
        }

        public static RoofType FindRoofType(this ReceiptRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<RoofType>(bb, bc);
        }

        public static ElementType FindTypeInCategories(this IEntity ba, Document bb, IEnumerable<BuiltInCategory> bc, ConfigRoot bd = null)
        {
            if (ba == null) return null;
            if (bb == null) return null;
            ba.SplitTypeName(out string be, out string bf);
            return bb.FindTypeByNames(be, bf, bc, bd);
        }

        static A FindTypeOf<A>(this IEntity ba, Document bb, IEnumerable<BuiltInCategory> bc = null) where A : ElementType
        {
            ba.SplitTypeName(out string bd, out string be);
            return bb.FindNamedTypeOf<A>(bd, be, bc);
        }
        public static RebarBarType FindRebarBarType(this IShaped ba, Document bb, ConfigRoot bc = null)
        {
            RebarBarType bd = ba.FindTypeOf<RebarBarType>(bb, null);
            if (bd == null)
            {
                // The offset is scaled by 1000 and truncated toward zero, so 0.012 becomes "12".
                // The first bar type whose name contains that text is returned.
                string bf = ((int)(ba.Offset * 1000)).ToString();
                return new FilteredElementCollector(bb).OfClass(typeof(RebarBarType)).Where(bg => bg.Name.Contains(bf)).FirstOrDefault() as RebarBarType;
            }
            return bd;
        }

        static ElementType ResolveElementType(this IEntity ba, IEntity bb, Document bc, IEnumerable<BuiltInCategory> bd, ConfigRoot be = null)
        {
            Type bf = ba?.GetType();
            if (bf == null) return null;
            // bb's name is tried first, then ba's own name, in the same categories. Either way a
            // warning is logged when the two names differ.
            bool bl = !string.IsNullOrWhiteSpace(bb?.Name) && !string.IsNullOrWhiteSpace(ba.Name) && bb.Name != ba.Name;
            ElementType bm = bb.FindTypeInCategories(bc, bd, be);
            if (bm == null)
            {
                bm = ba.FindTypeInCategories(bc, bd, be);
                if (bm != null & bl) Logger.Warning(string.Format(StringTable.TypeFallbackFormat(), bf.Name, ba.Id));
            }
            else if (bl) Logger.Warning(string.Format(StringTable.TypeMatchFormat(), bf.Name, ba.Id));
            return bm;
        } 

        public static Element ResolveElement(this IEntity item, Document doc,
        ConfigRoot config, bool findIfMissing = false)
        {
            if (item == null)
            {
                Logger.Error(StringTable.CachedString1101());

                return null;
            }

            if (doc == null)
            {
                Logger.Error(StringTable.CachedString1102());

                return null;
            }

            config = ModelExtensions.EnsureRoot(config);

            Element result_sample = null;

            IdentityRecord identity = Cloner.ConvertTo<IdentityRecord>(item, null);


            // An id of -1 means the record holds no direct reference; in that case the element is
            // searched for only when findIfMissing is set.
            if (identity != null && identity.Id != -1)
            {
                Document linked_doc = doc;

                // A non-blank name means the id belongs to a linked model. If no link instance
                // with that name is found, or its document is not loaded, the method logs an error
                // and returns null instead of looking in the host document.
                if (!string.IsNullOrWhiteSpace(identity.Name))
                {
                    var li = FindLinkInstanceByName(doc, identity.Name);

                    linked_doc = li?.GetLinkDocument();

                    if (linked_doc == null)
                    {
                        Logger.Error(StringTable.CachedString1104());

                        return null;
                    }
                }

                result_sample = linked_doc.GetElement(ElementConverters.ToElementId(identity.Id));
            }
            else if (findIfMissing)
                result_sample = FamilyLoaderExtensions.FindElementForItem(item, doc, config);

            return result_sample;
        }


        public static HashSet<BuiltInCategory> GetCategories(this TextValueList list, bool caseSensitive = true)
        {
            // Names that don't match any category map to INVALID, and the HashSet keeps at most
            // one of them. A null list or null Values gives null, not an empty set.
            return list?.Values?.Select(x => x.Text.ParseCategory(caseSensitive)).ToHashSet();
        }

        public static HashSet<BuiltInCategory> GetCategories(this IEntity entity, bool caseSensitive = true)
        {
            // An entity whose name is itself a category label maps to just that category.
            // Otherwise its categories come from its runtime type.
            var builtInCategory = entity.GetName().ParseCategory(caseSensitive);
            if (builtInCategory != BuiltInCategory.INVALID)
                return new HashSet<BuiltInCategory>() { builtInCategory };
            else
                return entity.GetType().GetCategories();
        }

        /// <summary>
        /// Lookup is a linear scan of the label dictionary. If several categories share a label,
        /// the first one found wins. No match returns INVALID.
        /// </summary>
        public static BuiltInCategory ParseCategory(this string name, bool caseSensitive = true)
        {
            var bic = GetCategoryLabels();
            if (caseSensitive)
            {
                if (bic.ContainsValue(name))
                {
                    var kvp = bic.FirstOrDefault(x => x.Value == name);
                    return kvp.Key;
                }
            }
            else
            {
                // A null name becomes a null lower-case string, which never equals any label, so
                // the result is INVALID.
                string lwName = name?.ToLower();
                foreach (var kvp in bic)
                {
                    if (kvp.Value.ToLower() == lwName)
                        return kvp.Key;
                }
            }

            return BuiltInCategory.INVALID;

        }

        public static BuiltInCategory ParseCategory(this ISpan span, bool caseSensitive = true)
        {
            return span?.Begin.ParseCategory(caseSensitive) ?? BuiltInCategory.INVALID;
        }

        public static BuiltInCategory ParseCategory(this TextValue textValue, bool caseSensitive = true)
        {
            return textValue?.Text.ParseCategory(caseSensitive) ?? BuiltInCategory.INVALID;
        }

        public static string GetCategoryLabel(this BuiltInCategory category)
        {
            var bic = GetCategoryLabels();
            foreach (var kvp in bic)
            {
                if (kvp.Key == category)
                    return kvp.Value;
            }

            return null;
        }

        public static ElementId GetElementIdFromReference(this App.Contracts3.IEntity ba)
        {
            long ho = MetadataExtensions.GetSequenceNumber(ba);
            // A sequence number of -1 marks an entity with no stored id.
            if (ho == -1L) return ElementId.InvalidElementId;
            return RevitHelpers2.ToElementId(ho);
        }


        /// <summary>
        /// First looks in the document for a family with the description's name, limited to the
        /// given categories when any valid ones are given. If none is found and a source is given,
        /// it tries to load the family, trying valid categories in order until one loads. A blank
        /// description or null document gives null.
        /// </summary>
        public static Family FindFamily(this Model.Ports.TextValueList materialModel, Document skinModelGeneratorRevitDoc, IEnumerable<BuiltInCategory> builtinCategories, Options.DeviceState offset = null)
        {
            if (!(materialModel != null && !string.IsNullOrWhiteSpace(materialModel.Description)) || skinModelGeneratorRevitDoc == null) return null;
            var familyCollector = new FilteredElementCollector(skinModelGeneratorRevitDoc).OfClass(typeof(Family));
            // INVALID entries are dropped. If only INVALID entries remain, the filter is skipped
            // and every family is searched.
            if (builtinCategories != null && builtinCategories.Any(builtinCategory => builtinCategory != BuiltInCategory.INVALID))
                familyCollector = familyCollector.WherePasses(new LogicalOrFilter(builtinCategories.Where(builtinCategory => builtinCategory != BuiltInCategory.INVALID).Select<BuiltInCategory, ElementFilter>(builtinCategory => new ElementCategoryFilter(builtinCategory)).ToList()));
            var matchFamily = familyCollector.FirstOrDefault(ele => ele.Name == materialModel.Description) as Family;
            if (matchFamily != null) return matchFamily;
            if (offset != null)
            {
                if (builtinCategories != null && builtinCategories.Any(builtinCategory => builtinCategory != BuiltInCategory.INVALID))
                {
                    foreach (var builtInCategory in builtinCategories)
                    {
                        if (builtInCategory == BuiltInCategory.INVALID) continue;
                        matchFamily = FamilyLoaderExtensions.LoadFamilyFromSource(offset, skinModelGeneratorRevitDoc, GetCategoryLabel(builtInCategory), materialModel.Description);
                        if (matchFamily != null) return matchFamily;
                    }
                }
                else return FamilyLoaderExtensions.LoadFamilyFromSource(offset, skinModelGeneratorRevitDoc, null, materialModel.Description);
            }
            return null;
        }

    }
}
