/*
 * Extension methods that turn Revit family instances, materials and view settings into the
 * application's own material, section-profile and offset models. GetOrCreateInstanceModel and
 * GetOrCreateMirroredInstanceModel first look up a dictionary passed in and keyed by element id.
 * On a miss they combine BuildInstanceMaterial with the symbol's section profile, rebuild that
 * profile for mirrored instances, and store the result back under the instance id.
 * BuildInstanceMaterial resolves a material through a chain of fallbacks and, when none is found,
 * attaches an asset from BuildMaterialAsset. GetHostedMaterialAttributes exports wall layers when
 * a host wall or wall type is found, and otherwise builds a single-entry list from the material of
 * the largest face.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Builds a material asset whose concrete type depends on the structural material type and
        /// whose Description is built from resource text, with the enum value formatted in unless
        /// it is Undefined.
        /// </summary>
        public static Annotations3.IAnalysisBase BuildMaterialAsset(this StructuralMaterialType structuralMaterialType, string name)
        {
            string cSharpClassName;
            if (structuralMaterialType == StructuralMaterialType.Undefined) cSharpClassName = Resources.StringTable.mq();
            else cSharpClassName = string.Format(Resources.StringTable.QN(), structuralMaterialType);
            // A null, empty or whitespace-only name leaves the description without a suffix;
            // otherwise the name is appended after another resource string.
            if (!string.IsNullOrWhiteSpace(name)) cSharpClassName = cSharpClassName + Resources.StringTable.NM() + name;
            // Concrete and PrecastConcrete share one asset type, and any value not listed,
            // Undefined included, falls to the default type.
            switch (structuralMaterialType)
            {
                case StructuralMaterialType.Aluminum:
                    return new Annotations3.Annotation { Description = cSharpClassName };
                case StructuralMaterialType.Concrete:
                case StructuralMaterialType.PrecastConcrete:
                    return new Annotations3.ScoreRecord { Description = cSharpClassName };
                case StructuralMaterialType.Wood:
                    return new Annotations3.ShapeDetail { Description = cSharpClassName };
                case StructuralMaterialType.Steel:
                    return new Annotations3.ShapeSummary { Description = cSharpClassName };
                default:
                    return new Annotations3.SummaryRecord { Description = cSharpClassName };
            }
        }

        /// <summary>
        /// Maps detail level to a scale factor: Coarse gives 0, Fine gives 1, and Medium or any
        /// other value gives 0.3.
        /// </summary>
        public static double GetDetailLevelScale(this ViewDetailLevel viewDetailLevel)
        {
            switch (viewDetailLevel)
            {
                case ViewDetailLevel.Coarse: return 0;
                case ViewDetailLevel.Fine: return 1;
                default: return 0.3;
            }
        }

        /// <summary>
        /// Returns the start (First) and end (Second) offsets of a family instance as vectors with
        /// X always 0, Y from the Y offsets and Z from the Z offsets. Justification codes 0 and 3
        /// also shift an offset by half of the symbol's bounding-box size.
        /// </summary>
        public static App.Contracts3.PairHolder<Geometry.Vector3, Geometry.Vector3> GetInstanceOffsets(this FamilyInstance familyInstance)
        {
            var rotVec = new App.Contracts3.PairHolder<Geometry.Vector3, Geometry.Vector3> { First = new Geometry.Vector3 { X = 0, Y = 0, Z = 0 }, Second = new Geometry.Vector3 { X = 0, Y = 0, Z = 0 } };
            var yzJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.YZ_JUSTIFICATION);
            // A -1 result is treated as 0, so the uniform branch below runs and one offset applies
            // to both ends.
            if (yzJustification == -1) yzJustification = 0;
            if (yzJustification == 0)
            {
                var yOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.Y_OFFSET_VALUE, true);
                // A NaN offset counts as no offset, so the sums below never carry NaN.
                if (double.IsNaN(yOffset)) yOffset = 0;
                var zOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.Z_OFFSET_VALUE, true);
                if (double.IsNaN(zOffset)) zOffset = 0;
                var yJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.Y_JUSTIFICATION);
                // A -1 result becomes 2, which falls through both shift checks below and leaves
                // the offset as read.
                if (yJustification == -1) yJustification = 2;
                var zJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.Z_JUSTIFICATION);
                if (zJustification == -1) zJustification = 2;
                // Only codes 0 and 3 need the symbol's size, so the bounding box is fetched only
                // when one of them is present.
                if (yJustification == 0 || yJustification == 3 || zJustification == 0 || zJustification == 3)
                {
                    if (familyInstance?.Symbol != null)
                    {
                        // Passing null as the view asks for the symbol's model bounding box rather
                        // than one clipped to a view. If it is null, the offsets are used without
                        // any shift.
                        var bb = familyInstance.Symbol.get_BoundingBox(null);
                        if (bb != null)
                        {
                            // Depth is the box's Z extent and width its Y extent, each passed
                            // through ConvertToInternal as a length.
                            var depth = ElementConverters.ConvertToInternal(bb.Max.Z - bb.Min.Z, SpecTypeId.Length);
                            var width = ElementConverters.ConvertToInternal(bb.Max.Y - bb.Min.Y, SpecTypeId.Length);
                            // Code 0 subtracts and code 3 adds half the width. For example, width
                            // 0.4 with yOffset 0.1 gives -0.1 for code 0 and 0.3 for code 3.
                            if (yJustification == 0) yOffset -= width * 0.5; else if (yJustification == 3) yOffset += width * 0.5;
                            if (zJustification == 0) zOffset -= depth * 0.5; else if (zJustification == 3) zOffset += depth * 0.5;
                        }
                    }
                    else
                    {
                        // With no symbol, the instance is reported and the all-zero pair is
                        // returned, so the offsets already read are dropped.
                        FamilyLoaderExtensions.ReportInstanceTotal(familyInstance);
                        return rotVec;
                    }
                }
                // In the uniform case both ends get the same vector.
                rotVec.First = new Geometry.Vector3 { X = 0, Y = yOffset, Z = zOffset };
                rotVec.Second = new Geometry.Vector3 { X = 0, Y = yOffset, Z = zOffset };
            }
            else if (yzJustification == 1)
            {
                var startYOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.START_Y_OFFSET_VALUE, true);
                if (double.IsNaN(startYOffset)) startYOffset = 0;
                var endYOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.END_Y_OFFSET_VALUE, true);
                if (double.IsNaN(endYOffset)) endYOffset = 0;
                var startZOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.START_Z_OFFSET_VALUE, true);
                if (double.IsNaN(startZOffset)) startZOffset = 0;
                var endZOffset = GetDoubleBuiltInParameter(familyInstance, BuiltInParameter.END_Z_OFFSET_VALUE, true);
                if (double.IsNaN(endZOffset)) endZOffset = 0;
                var startYJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.START_Y_JUSTIFICATION);
                if (startYJustification == -1) startYJustification = 2;
                var endYJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.END_Y_JUSTIFICATION);
                if (endYJustification == -1) endYJustification = 2;
                var startZJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.START_Z_JUSTIFICATION);
                if (startZJustification == -1) startZJustification = 2;
                var endZJustification = GetIntBuiltInParameter(familyInstance, BuiltInParameter.END_Z_JUSTIFICATION);
                if (endZJustification == -1) endZJustification = 2;
                // The start and end justifications are read separately, so the box is needed if
                // any of the four is code 0 or 3.
                if (startYJustification == 0 || startYJustification == 3 || endYJustification == 0 || endYJustification == 3 || startZJustification == 0 || startZJustification == 3 || endZJustification == 0 || endZJustification == 3)
                {
                    if (familyInstance?.Symbol != null)
                    {
                        var bb = familyInstance.Symbol.get_BoundingBox(null);
                        if (bb != null)
                        {
                            var depth = ElementConverters.ConvertToInternal(bb.Max.Z - bb.Min.Z, SpecTypeId.Length);
                            var width = ElementConverters.ConvertToInternal(bb.Max.Y - bb.Min.Y, SpecTypeId.Length);
                            // Each end is shifted on its own; a start code of 0 and an end code of
                            // 2 move only the start offset.
                            if (startYJustification == 0) startYOffset -= width * 0.5; else if (startYJustification == 3) startYOffset += width * 0.5;
                            if (endYJustification == 0) endYOffset -= width * 0.5; else if (endYJustification == 3) endYOffset += width * 0.5;
                            if (startZJustification == 0) startZOffset -= depth * 0.5; else if (startZJustification == 3) startZOffset += depth * 0.5;
                            if (endZJustification == 0) endZOffset -= depth * 0.5; else if (endZJustification == 3) endZOffset += depth * 0.5;
                        }
                    }
                    else
                    {
                        FamilyLoaderExtensions.ReportInstanceTotal(familyInstance);
                        return rotVec;
                    }
                }
                // Unlike the uniform case, start and end may differ here.
                rotVec.First = new Geometry.Vector3 { X = 0, Y = startYOffset, Z = startZOffset };
                rotVec.Second = new Geometry.Vector3 { X = 0, Y = endYOffset, Z = endZOffset };
            }
            // A yzJustification other than 0 or 1 skips both branches and returns two zero
            // vectors.
            return rotVec;
        }

        /// <summary>
        /// Passes the parameter straight to GetParameterValue2.
        /// </summary>
        public static object GetParameterValue(this Parameter parameter)
        {
            return GetParameterValue2(parameter);
        }
        /// <summary>
        /// Classifies an instance by category: windows are Glass, curtain wall panels are Glass
        /// only when IsHighlyTransparent holds and Invalid otherwise, doors are Frame, and every
        /// other category is Panel.
        /// </summary>
        public static App.Network.Grade GetOpeningKind(this FamilyInstance curtainPanelFamilyInstance)
        {
            // The category id comes back from GetIntegerId and is narrowed to int before it is
            // cast to the BuiltInCategory enum.
            var cateId = (BuiltInCategory)(int)GetIntegerId(curtainPanelFamilyInstance.Category.Id);
            if (cateId == BuiltInCategory.OST_Windows)
                return App.Network.Grade.Glass;
            else if (cateId == BuiltInCategory.OST_CurtainWallPanels)
            {
                if (IsHighlyTransparent(curtainPanelFamilyInstance)) return App.Network.Grade.Glass;
                else return App.Network.Grade.Invalid;
            }
            else if (cateId == BuiltInCategory.OST_Doors) return App.Network.Grade.Frame;
            else return App.Network.Grade.Panel;
        }

        /// <summary>
        /// Returns the layer list for a hosted instance. A curtain panel whose host is a Wall uses
        /// that wall's type, a walls-category instance uses its own type, and anything else gets
        /// the single-entry list from BuildFallbackMaterial.
        /// </summary>
        public static Models.EntryList GetHostedMaterialAttributes(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict)
        {
            // The as-cast yields null for instances that are not Panels, so FindHostPanel runs
            // only on panels and the wall lookup is skipped for the rest.
            var hostPanelEleId = (familyInstance as Panel)?.FindHostPanel();
            Wall wall = null;
            if (hostPanelEleId != null) wall = familyInstance.Document.GetElement(hostPanelEleId) as Wall;
            if (wall != null)
            {
                var wallType = wall.Document.GetElement(wall.GetTypeId()) as HostObjAttributes;
                // The key comes from the wall, not the panel, so panels hosted by the same wall
                // build the same key.
                var keyStr = GetSanitizedParameterText(wall, geoOptions);
                return ElementConverters.ExportLayers(wallType, keyStr, geoOptions, htosGeoDict);
            }
            else
            {
                // Reached when there is no host panel id or the host element is not a Wall.
                var cateId = GetIntegerId(familyInstance.Category.Id);
                if (cateId == (long)BuiltInCategory.OST_Walls)
                {
                    var hostWallType = familyInstance.Document.GetElement(familyInstance.GetTypeId()) as HostObjAttributes;
                    var keyStr = GetSanitizedParameterText(familyInstance, geoOptions);
                    return ElementConverters.ExportLayers(hostWallType, keyStr, geoOptions, htosGeoDict);
                }
                else return BuildFallbackMaterial(familyInstance, geoOptions);
            }
        }

        /// <summary>
        /// Builds a one-entry layer list from the material of the instance's largest face, or from
        /// resource text plus a logged warning when no such material is found. The single Sample
        /// has weight 0.
        /// </summary>
        private static Models.EntryList BuildFallbackMaterial(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions = null)
        {
            // A null instance returns null rather than an empty list.
            if (familyInstance == null) return null;
            App.Graph2.Node oSlabModel = null;
            var classNameStr = Resources.StringTable.Text010();
            var material = GetLargestFaceMaterial(familyInstance);
            if (material != null)
            {
                // The typed null fixes which GetRegionDivision overload receives it, and that call
                // gets no cache dictionary. The resulting Description also labels the list and its
                // entry.
                oSlabModel = ElementConverters.GetRegionDivision(material, geoOptions, (Dictionary<string, List<App.Contracts3.IEntity>>)null);
                classNameStr = oSlabModel.Description;
            }
            else
            {
                // The warning carries the instance's id so the element with no face material can
                // be found in the model.
                Diagnostics.Logger.RecordWarning(string.Format(Resources.StringTable.Qn(), GetIntegerId(familyInstance.Id)));
                classNameStr = Resources.StringTable.QO();
                oSlabModel = new App.Graph2.Node { Description = Resources.StringTable.Qo() };
            }
            // The list Description and the one entry's Description are the same string.
            var slabSkin = new List<Models.Sample> { new Models.Sample { Description = classNameStr, Details = oSlabModel, Weight = 0d } };
            return new Models.EntryList { Description = classNameStr, Entries = slabSkin };
        }

        /// <summary>
        /// Returns the cached model for this instance id, or builds one from the instance material,
        /// the symbol's section profile (rebuilt when the instance is mirrored), the rotation angle
        /// and the family-and-type name, then caches it. geoOptions must be non-null here, since
        /// its Templates property is read directly.
        /// </summary>
        public static Loading.AbstractTypeRule GetOrCreateInstanceModel(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict = null)
        {
            if (familyInstance == null || familyInstance.Symbol == null) return null;
            // A hit returns the cached object as is, so repeat calls for one instance share a
            // single model.
            var fiAFSSkinModel = GetSingleElementByKey<Loading.PriceQuote>(htosGeoDict, familyInstance.Id);
            if (fiAFSSkinModel != null) return fiAFSSkinModel;
            var claModel = BuildInstanceMaterial(familyInstance, geoOptions, htosGeoDict);
            var symModel = ElementConverters.GetSectionProfile(familyInstance.Symbol, geoOptions, htosGeoDict);
            // A missing profile is reported, but building goes on with a null profile.
            if (symModel == null) FamilyLoaderExtensions.ReportInvalidTarget(familyInstance.Symbol);
            //If Mirrored, Mirror the source coordinates
            if (symModel != null && familyInstance.Mirrored)
            {
                // This profile kind is rebuilt by mapping each of its links through a projection
                // along the X axis, then analysed again with the flag set to true.
                if (symModel is App.Curves.EmptyCalibration)
                {
                    var mirrorContext = new MirrorOffsetContext { Projection = new Geometry.Pose { Day = Geometry.Vector3.UnitX } };
                    symModel = Geometry.Sections.SectionFactory.AnalyzeProfile(symModel.Links.Select(mirrorContext.MapByProjection), true);
                }
                else if (symModel is App.Curves.FullCalibration fsPolyModel)
                {
                    // This kind and the box kind below are rebuilt from their six stored values
                    // with the first boolean set to true. Any other profile type is kept
                    // unmirrored.
                    symModel = Geometry.Sections.SectionFactory.CreateRectangleSection(fsPolyModel.Primary, fsPolyModel.Secondary, fsPolyModel.Tertiary, fsPolyModel.Quaternary, fsPolyModel.Quinary, fsPolyModel.Senary, true, false);
                }
                else if (symModel is App.Curves.FlaggedCalibration fsPolylineModel)
                {
                    symModel = Geometry.Sections.SectionFactory.CreateBoxSection(fsPolylineModel.Primary, fsPolylineModel.Secondary, fsPolylineModel.Tertiary, fsPolylineModel.Quaternary, fsPolylineModel.Quinary, fsPolylineModel.Senary, true);
                }
            }
            // The rotation angle, the material and the profile are combined into one model named
            // after the symbol's family and type.
            var rotZ = GetRotationAngle(familyInstance, geoOptions);
            fiAFSSkinModel = Valuation.ShapeFactory.CreatePriceQuote(symModel, claModel, rotZ, GetFamilyAndTypeName(familyInstance.Symbol));
            // Identity and parameters are copied from the symbol, not the instance, so instances
            // of one type carry the same values.
            PointTransforms.CopyElementIdentity(fiAFSSkinModel, familyInstance.Symbol);
            PointTransforms.ExchangeParameters((App.Contracts3.IEntity)fiAFSSkinModel, (Element)familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.CopyIdentityAndParameters(fiAFSSkinModel, familyInstance.Symbol, geoOptions.Templates);
            // Caching comes last, after the model is fully filled in.
            PointTransforms.CacheEntity(htosGeoDict, familyInstance.Id, (App.Contracts3.IEntity)fiAFSSkinModel);
            return fiAFSSkinModel;
        }

        /// <summary>
        /// Follows the same steps as GetOrCreateInstanceModel, with two differences: a null profile
        /// is not reported, and links are mapped through MirroredOffsetContext.ApplyProjection. It
        /// reads and writes the same dictionary key, so whichever of the two runs first for an
        /// instance id supplies the model both return.
        /// </summary>
        public static Loading.AbstractTypeRule GetOrCreateMirroredInstanceModel(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict = null)
        {
            if (familyInstance == null || familyInstance.Symbol == null) return null;
            var fiAFSSkinModel = GetSingleElementByKey<Loading.PriceQuote>(htosGeoDict, familyInstance.Id);
            if (fiAFSSkinModel != null) return fiAFSSkinModel;
            var claModel = BuildInstanceMaterial(familyInstance, geoOptions, htosGeoDict);
            var symModel = ElementConverters.GetSectionProfile(familyInstance.Symbol, geoOptions, htosGeoDict);
            //If Mirrored, Mirror the source coordinates
            if (familyInstance.Mirrored && symModel != null)
            {
                if (symModel is App.Curves.EmptyCalibration)
                {
                    // Uses the same X-axis projection as the other builder, but through a
                    // different context type and mapping method.
                    var mirrorContext = new MirroredOffsetContext { Projection = new Geometry.Pose { Day = Geometry.Vector3.UnitX } };
                    symModel = Geometry.Sections.SectionFactory.AnalyzeProfile(symModel.Links.Select(mirrorContext.ApplyProjection), true);
                }
                else if (symModel is App.Curves.FullCalibration fsPolyModel)
                {
                    symModel = Geometry.Sections.SectionFactory.CreateRectangleSection(fsPolyModel.Primary, fsPolyModel.Secondary, fsPolyModel.Tertiary, fsPolyModel.Quaternary, fsPolyModel.Quinary, fsPolyModel.Senary, true, false);
                }
                else if (symModel is App.Curves.FlaggedCalibration fsPolylineModel)
                {
                    symModel = Geometry.Sections.SectionFactory.CreateBoxSection(fsPolylineModel.Primary, fsPolylineModel.Secondary, fsPolylineModel.Tertiary, fsPolylineModel.Quaternary, fsPolylineModel.Quinary, fsPolylineModel.Senary, true);
                }
            }
            var rotZ = GetRotationAngle(familyInstance, geoOptions);
            fiAFSSkinModel = Valuation.ShapeFactory.CreatePriceQuote(symModel, claModel, rotZ, GetFamilyAndTypeName(familyInstance.Symbol));
            PointTransforms.CopyElementIdentity(fiAFSSkinModel, familyInstance.Symbol);
            PointTransforms.ExchangeParameters((App.Contracts3.IEntity)fiAFSSkinModel, (Element)familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.CopyIdentityAndParameters(fiAFSSkinModel, familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.CacheEntity(htosGeoDict, familyInstance.Id, (App.Contracts3.IEntity)fiAFSSkinModel);
            return fiAFSSkinModel;
        }

        /// <summary>
        /// Resolves the instance's material in this order: the instance's structural material, the
        /// symbol's structural material parameter, then the one material shared by all coarse
        /// faces, then the category material. It then converts that material into a node.
        /// </summary>
        public static App.Graph2.Node BuildInstanceMaterial(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict = null)
        {
            // The reassignment is local, so a caller's null geoOptions stays null outside this
            // method.
            geoOptions = Mapping.ModelExtensions.EnsureRoot(geoOptions);
            ElementId structuralMaterialId = familyInstance.StructuralMaterialId;
            // A negative id means none is set on the instance, so the symbol's parameter is tried
            // next.
            if (GetIntegerId(structuralMaterialId) < 0) structuralMaterialId = GetElementIdBuiltInParameter(familyInstance.Symbol, BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
            if (GetIntegerId(structuralMaterialId) < 0)
            {
                // Coarse detail is used for the face scan that picks a single face material.
                var coarseOptions = new Autodesk.Revit.DB.Options { DetailLevel = ViewDetailLevel.Coarse };
                var geoEles = GetFaces(familyInstance, coarseOptions, null);
                if (geoEles != null)
                {
                    // Only an unambiguous material is taken. For example, faces with materials A,
                    // A and B give two distinct ids, so the id stays unresolved.
                    var emIds = geoEles.Where(geoEle => geoEle.MaterialElementId != null && GetIntegerId(geoEle.MaterialElementId) >= 0).Select(geoEle => geoEle.MaterialElementId).Distinct().ToList();
                    if (emIds.Count == 1) structuralMaterialId = emIds[0];
                }
            }
            // An unresolved id or a non-Material element yields null here, and then the category
            // material is tried.
            var material = familyInstance.Document.GetElement(structuralMaterialId) as Material;
            if (material == null)
                material = familyInstance.Category.Material;
            // The key is built from the instance and passed to GetRegionDivision along with the
            // dictionary.
            var matKey = GetSanitizedParameterText(familyInstance, geoOptions);
            var osModel = ElementConverters.GetRegionDivision(material, matKey, geoOptions, htosGeoDict);
            // When no material was found at all, the node is relabelled with the structural
            // material type and gets an asset from BuildMaterialAsset, built with the same key.
            if (osModel != null && material == null)
            {
                osModel.Description = string.Format(Resources.StringTable.QN(), familyInstance.StructuralMaterialType);
                osModel.Links.Add((App.Graph2.Element2)familyInstance.StructuralMaterialType.BuildMaterialAsset(matKey));
            }
            return osModel;
        }

    
    }
}
