// Members of ElementExtensions.10.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// A panel hosted in a wall takes the wall type's layers, keyed by the wall. An instance in
        /// the walls category uses its own type. Everything else falls back to a single layer from
        /// the largest face material.
        /// </summary>
        public static Models.EntryList GetHostedMaterialAttributes(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict)
        {
            var hostPanelEleId = (familyInstance as Panel)?.FindHostPanel();
            Wall wall = null;
            if (hostPanelEleId != null) wall = familyInstance.Document.GetElement(hostPanelEleId) as Wall;
            if (wall != null)
            {
                var wallType = wall.Document.GetElement(wall.GetTypeId()) as HostObjAttributes;
                var keyStr = GetSanitizedParameterText(wall, geoOptions);
                return ElementConverters.x8bd7063ba137e692(wallType, keyStr, geoOptions, htosGeoDict);
            }
            else
            {
                var cateId = GetIntegerId(familyInstance.Category.Id);
                if (cateId == (long)BuiltInCategory.OST_Walls)
                {
                    var hostWallType = familyInstance.Document.GetElement(familyInstance.GetTypeId()) as HostObjAttributes;
                    var keyStr = GetSanitizedParameterText(familyInstance, geoOptions);
                    return ElementConverters.x8bd7063ba137e692(hostWallType, keyStr, geoOptions, htosGeoDict);
                }
                else return BuildFallbackMaterial(familyInstance, null);
            }
        }

        /// <summary>
        /// Always returns one zero-weight layer. When no face material is found, this is logged
        /// with the element id, and placeholder names are used.
        /// </summary>
        private static Models.EntryList BuildFallbackMaterial(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions = null)
        {
            if (familyInstance == null) return null;
            App.Graph2.Node oSlabModel = null;
            var classNameStr = Resources.StringTable.Text010();
            var material = GetLargestFaceMaterial(familyInstance);
            if (material != null)
            {
                oSlabModel = ElementConverters.x0bd57b87042f82fb(material, geoOptions, (Dictionary<string, List<App.Contracts3.IEntity>>)null);
                classNameStr = oSlabModel.Description;
            }
            else
            {
                Diagnostics.Logger.xdb7fa1a37a59bfc0(string.Format(Resources.StringTable.Qn(), GetIntegerId(familyInstance.Id)));
                classNameStr = Resources.StringTable.QO();
                oSlabModel = new App.Graph2.Node { Description = Resources.StringTable.Qo() };
            }
            var slabSkin = new List<Models.Sample> { new Models.Sample { Description = classNameStr, Details = oSlabModel, Weight = 0d } };
            return new Models.EntryList { Description = classNameStr, Entries = slabSkin };
        }

        /// <summary>
        /// Reuses a cached record for this instance id if one exists; otherwise builds it from
        /// material and section, then stores it under the same id so later calls return the stored
        /// one.
        /// </summary>
        public static Loading.AbstractTypeRule GetOrCreateInstanceModel(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict = null)
        {
            if (familyInstance == null || familyInstance.Symbol == null) return null;
            var fiAFSSkinModel = GetSingleElementByKey<Loading.PriceQuote>(htosGeoDict, familyInstance.Id);
            if (fiAFSSkinModel != null) return fiAFSSkinModel;
            var claModel = BuildInstanceMaterial(familyInstance, geoOptions, htosGeoDict);
            var symModel = ElementConverters.GetSectionProfile(familyInstance.Symbol, geoOptions, htosGeoDict);
            if (symModel == null) FamilyLoaderExtensions.LogFamilySymbolName(familyInstance.Symbol);
            //If Mirrored, Mirror the source coordinates
            if (symModel != null && familyInstance.Mirrored)
            {
                if (symModel is App.Curves.EmptyCalibration)
                {
                    // Links are mapped through a projection whose axis is unit X, and the result
                    // is re-analysed.
                    var mirrorContext = new MirrorOffsetContext { Projection = new Geometry.Pose { Day = Geometry.Vector3.UnitX } };
                    symModel = Geometry.Sections.SectionFactory.AnalyzeProfile(symModel.Links.Select(mirrorContext.MapByProjection), true);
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
            // Rotation is computed after the mirror step so it applies to the final profile.
            var rotZ = x25637cd581772ebf(familyInstance, geoOptions);
            fiAFSSkinModel = Valuation.ShapeFactory.xdd154554b626bb23(symModel, claModel, rotZ, GetFamilyAndTypeName(familyInstance.Symbol));
            PointTransforms.xb9c7339616a13aa7(fiAFSSkinModel, familyInstance.Symbol);
            PointTransforms.xf72fed69f8890da8((App.Contracts3.IEntity)fiAFSSkinModel, (Element)familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.x980597b2bc7327f9(fiAFSSkinModel, familyInstance.Symbol, geoOptions.Templates);
            // Caching happens last, after all transforms, so a cached record is always fully set
            // up.
            PointTransforms.x451c1b64ecd96eff(htosGeoDict, familyInstance.Id, (App.Contracts3.IEntity)fiAFSSkinModel);
            return fiAFSSkinModel;
        }

        /// <summary>
        /// Same flow as GetOrCreateInstanceModel, except a missing section is not logged and the
        /// link mapping uses a different context type.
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
            var rotZ = x25637cd581772ebf(familyInstance, geoOptions);
            fiAFSSkinModel = Valuation.ShapeFactory.xdd154554b626bb23(symModel, claModel, rotZ, GetFamilyAndTypeName(familyInstance.Symbol));
            PointTransforms.xb9c7339616a13aa7(fiAFSSkinModel, familyInstance.Symbol);
            PointTransforms.xf72fed69f8890da8((App.Contracts3.IEntity)fiAFSSkinModel, (Element)familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.x980597b2bc7327f9(fiAFSSkinModel, familyInstance.Symbol, geoOptions.Templates);
            PointTransforms.x451c1b64ecd96eff(htosGeoDict, familyInstance.Id, (App.Contracts3.IEntity)fiAFSSkinModel);
            return fiAFSSkinModel;
        }

        /// <summary>
        /// Material lookup order: instance structural material, then the symbol's structural
        /// material parameter, then the single distinct material on coarse geometry faces, then the
        /// category material. Several distinct face materials count as none.
        /// </summary>
        public static App.Graph2.Node BuildInstanceMaterial(this FamilyInstance familyInstance, Options.ConfigRoot geoOptions, Dictionary<string, List<App.Contracts3.IEntity>> htosGeoDict = null)
        {
            geoOptions = Mapping.ModelExtensions.EnsureRoot(geoOptions);
            ElementId structuralMaterialId = familyInstance.StructuralMaterialId;
            // Negative ids count as unset, which covers the invalid id.
            if (GetIntegerId(structuralMaterialId) < 0) structuralMaterialId = GetElementIdBuiltInParameter(familyInstance.Symbol, BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
            if (GetIntegerId(structuralMaterialId) < 0)
            {
                var coarseOptions = new Autodesk.Revit.DB.Options { DetailLevel = ViewDetailLevel.Coarse };
                var geoEles = GetFaces(familyInstance, coarseOptions, null);
                if (geoEles != null)
                {
                    var emIds = geoEles.Where(geoEle => geoEle.MaterialElementId != null && GetIntegerId(geoEle.MaterialElementId) >= 0).Select(geoEle => geoEle.MaterialElementId).Distinct().ToList();
                    if (emIds.Count == 1) structuralMaterialId = emIds[0];
                }
            }
            var material = familyInstance.Document.GetElement(structuralMaterialId) as Material;
            if (material == null)
                material = familyInstance.Category.Material;
            var matKey = GetSanitizedParameterText(familyInstance, geoOptions);
            var osModel = ElementConverters.x0bd57b87042f82fb(material, matKey, geoOptions, htosGeoDict);
            // When no material element was found, the record is named from the structural material
            // type, and an asset built from that type is attached so the record is not left empty.
            if (osModel != null && material == null)
            {
                osModel.Description = string.Format(Resources.StringTable.QN(), familyInstance.StructuralMaterialType);
                osModel.Links.Add((App.Graph2.Element2)familyInstance.StructuralMaterialType.BuildMaterialAsset(matKey));
            }
            return osModel;
        }

    }
}
