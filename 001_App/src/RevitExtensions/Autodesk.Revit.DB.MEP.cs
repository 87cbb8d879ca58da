/*
 * Turns model objects (complex pipes, segments, curve bands and samples, offset options) into
 * Revit ducts, pipes, duct, pipe and cable tray types and pipe segments, and turns a Revit family
 * instance back into a document record. Every method first looks in a map for an element already
 * made from the same object, returning it if found. Otherwise it finds or creates the element,
 * copies model data onto it and records it in the map. CreateDuct and CreatePipe call the type
 * methods first, and CreatePipe can call CreatePipeSegment, so a type or segment shared by many
 * objects is resolved once per map.
 */
using Autodesk.Revit.DB;
using DocumentRecord = Model.DocumentRecord;
using Curve2 = Geometry.Curve2; // App.Curves holds a rate curve of that name
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Graph2;
using Core.Models;
using Diagnostics;
using Geometry;
using Geometry.Spline;
using Loading;
using Mapping;
using Model;
using Model.Offsets;
using Model.Ports;
using Options;
using Resources;
using Valuation;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {

        public static Duct CreateDuct(this ComplexPipe pipe, Document document, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (document == null || pipe == null) return null;
            // A duct already mapped to this pipe's UniqueId comes back unchanged, before any type,
            // level or system lookup, so converting the same pipe twice with one map does not
            // create a second duct.
            Duct duct = ElementExtensions.GetSingleElementByGuid<Duct>(elementMap, document, pipe.UniqueId);
            if (duct != null) return duct;
            // Runs only after the map lookup, so an early hit never fills in a default config.
            config = ModelExtensions.EnsureRoot(config);
            // A null Section makes this call return null, because the extension method returns
            // null for a null segment, so the later frame check never sees a null Section.
            DuctType ductType = pipe.Section.GetOrCreateDuctType(document, new List<BuiltInCategory>() { BuiltInCategory.OST_DuctSystem }, config, elementMap);
            if (ductType == null)
            {
                Logger.Error(StringTable.CachedString1306());
                return null;
            }
            XYZ start = ToXyz(pipe.InletNode); XYZ end = ToXyz(pipe.OutletNode);
            // The level is searched from the lower endpoint: for start Z 10 and end Z 4 it looks
            // at or below 4.
            Level level = ElementExtensions.FindLevelAtOrBelow(document, Math.Min(start.Z, end.Z), config, true);
            if (level == null) 
                return null;

            // Takes the first mechanical system type the collector yields, with no match by name.
            // A document without one stops the conversion before any duct exists.
            MechanicalSystemType systemType = new FilteredElementCollector(document).OfClass(typeof(MechanicalSystemType)).OfType<MechanicalSystemType>().FirstOrDefault();
            if (systemType == null)
            {
                Logger.Error(StringTable.CachedString1307());
                return null;
            }
            // Logged on every run that gets past the system type lookup, before the frame check.
            Logger.Warning(StringTable.CachedString1308());

            ControlFrame frame = pipe.Section?.Frame;
            if (frame == null)
            {
                Logger.Error(StringTable.CachedString1309());
                return null;
            }

            CurveSegment section = pipe.Section;

            // The duct is created only after every lookup has passed, so an early return leaves no
            // partial duct in the document.
            duct = Duct.Create(document, systemType.Id , ductType.Id, level.Id, start, end);
            if (duct == null)
            {
                Logger.Error(StringTable.CachedString1310());
                return null;
            }

            PointTransforms.ApplyModelData(duct, pipe, config);

            // Rotates the duct about its own centreline by pipe.Length radians, but only when the
            // magnitude exceeds config.Scale. With Scale 0.001 and Length 0.0005, no rotation
            // happens.
            if (Math.Abs(pipe.Length) > config.Scale) ElementTransformUtils.RotateElement(document, duct.Id, Line.CreateBound(start, end), pipe.Length);

            System.Double elevation = pipe.Elevation;
            PointTransforms.SetParameter(duct, BuiltInParameter.RBS_OFFSET_PARAM, elevation, true);

            System.Double sectionWidth = section.Width;
            PointTransforms.SetParameter(duct, BuiltInParameter.RBS_HYDRAULIC_DIAMETER_PARAM, sectionWidth, true);


            // A missing lining or insulation type is logged but does not stop the conversion. The
            // duct is then simply made without that layer.
            DuctLiningType liningType = null;
            if (frame.Yaxis != null)
            {
                liningType = new FilteredElementCollector(document).OfClass(typeof(DuctLiningType)).FirstOrDefault() as DuctLiningType;
                if (liningType == null)
                {
                    Logger.Error(StringTable.CachedString1311());
                }
            }

            DuctInsulationType insulationType = null;
            if (frame.Zaxis != null)
            {
                insulationType = new FilteredElementCollector(document).OfClass(typeof(DuctInsulationType)).FirstOrDefault() as DuctInsulationType;
                if (insulationType == null)
                {
                    Logger.Error(StringTable.CachedString1312());
                }
            }

            // The Xaxis kind decides which size parameters are written. If it is neither kind, the
            // duct keeps its default size and gets no lining or insulation, even when their types
            // were found.
            if (frame.Xaxis is PartialCalibration)
            {
                var calibration = frame.Xaxis as PartialCalibration;

                System.Double height = calibration.Primary;
                PointTransforms.SetParameter(duct, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, height, true);

                System.Double width = calibration.Secondary;
                PointTransforms.SetParameter(duct, BuiltInParameter.RBS_CURVE_WIDTH_PARAM, width, true);

                if (liningType != null)
                {
                    // The Yaxis is read as the same kind as the Xaxis, and its Tertiary value is
                    // the lining thickness.
                    var liningCalibration = frame.Yaxis as PartialCalibration;

                    System.Double liningThickness = liningCalibration.Tertiary;

                    DuctLining lining = Autodesk.Revit.DB.Mechanical.DuctLining.Create(document, duct.Id, liningType.Id, liningThickness);
                }

                if (insulationType != null)
                {
                    var insulationCalibration = frame.Zaxis as PartialCalibration;

                    System.Double insulationThickness = insulationCalibration.Tertiary;

                    DuctInsulation insulation = Autodesk.Revit.DB.Mechanical.DuctInsulation.Create(document, duct.Id, insulationType.Id, insulationThickness);
                }

                // The equivalent diameter is taken from the section height, and only in this
                // rectangular branch.
                System.Double sectionHeight = section.Height;
                PointTransforms.SetParameter(duct, BuiltInParameter.RBS_EQ_DIAMETER_PARAM, sectionHeight, true);

            }
            else if (frame.Xaxis is TwoValueSet)
            {
                var values = frame.Xaxis as TwoValueSet;

                // In this branch First is the diameter, and the Second value of the Yaxis and
                // Zaxis gives the lining and insulation thicknesses.
                System.Double diameter = values.First;
                PointTransforms.SetParameter(duct, BuiltInParameter.RBS_CURVE_DIAMETER_PARAM, diameter, true);

                if (liningType != null)
                {
                    var liningValues = frame.Yaxis as TwoValueSet;

                    System.Double liningThickness = liningValues.Second;

                    DuctLining lining = Autodesk.Revit.DB.Mechanical.DuctLining.Create(document, duct.Id, liningType.Id, liningThickness);
                }

                if (insulationType != null)
                {
                    var insulationValues = frame.Zaxis as TwoValueSet;

                    System.Double insulationThickness = insulationValues.Second;

                    DuctInsulation insulation = Autodesk.Revit.DB.Mechanical.DuctInsulation.Create(document, duct.Id, insulationType.Id, insulationThickness);
                }
            }

            // The mapping is recorded after all parameters and layers are set, so a later lookup
            // gets the finished duct.
            PointTransforms.RegisterMapping(elementMap, pipe, duct);
            return duct;
        }

        public static DuctType GetOrCreateDuctType(this CurveSegment segment, Document document, IEnumerable<BuiltInCategory> categories = null, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (segment == null || document == null) return null;
            // The map is checked first, then types in the given categories. Only when both miss
            // does the code fall back to scanning every duct type in the document.
            DuctType ductType = ElementExtensions.GetSingleElementByGuid<DuctType>(elementMap, document, segment.UniqueId);
            if (ductType != null) return ductType;
            config = ModelExtensions.EnsureRoot(config);

            ductType = ElementExtensions.FindTypeInCategories(segment, document, categories, config) as DuctType;
            if (ductType != null) return ductType;
            var ductTypes = new FilteredElementCollector(document).OfClass(typeof(DuctType)).Cast<DuctType>().ToList();
            // A PartialCalibration section (height and width) picks a non-circular type and a
            // TwoValueSet section (diameter) picks a circular one, as CreateDuct reads these same
            // kinds. Any other kind leaves ductType null, so the method returns null.
            if (segment.Frame.Xaxis is PartialCalibration)
                ductType = ductTypes.FirstOrDefault(t => !t.IsCircular);
            else if (segment.Frame.Xaxis is TwoValueSet)
                ductType = ductTypes.FirstOrDefault(t => t.IsCircular);

            if (ductType != null)
                Logger.Info(StringTable.CachedString1313() + ductType.Name + StringTable.Text166());
            else
                return null;

            // The model data is written onto an existing document type, not onto a new one, so
            // every element already using that type sees the change.
            PointTransforms.ApplyModelData(ductType, segment, config);

            // Mapping the segment's UniqueId to the type lets the next CreateDuct for the same
            // section skip the scan.
            PointTransforms.RegisterMapping(elementMap, segment, ductType);
            return ductType;
        }

        public static PipeType GetOrCreatePipeType(this CurveBand band, Document document, IEnumerable<BuiltInCategory> categories = null, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (band == null || document == null) return null;
            PipeType pipeType = ElementExtensions.GetSingleElementByGuid<PipeType>(elementMap, document, band.UniqueId);
            if (pipeType != null) return pipeType;
            config = ModelExtensions.EnsureRoot(config);

            pipeType = ElementExtensions.FindTypeInCategories(band, document, categories, config) as PipeType;
            if (pipeType != null) return pipeType;

            var pipeTypes = new FilteredElementCollector(document).OfClass(typeof(PipeType)).Cast<PipeType>().ToList();
            // Only a TwoValueSet frame leads to a pick: the first pipe type whose IsCircular is
            // false. Any other kind leaves pipeType null, and the method returns null.
            if (band.Frame.Xaxis is TwoValueSet)
                pipeType = pipeTypes.FirstOrDefault(t => !t.IsCircular);

            if (pipeType != null)
                Logger.Info(StringTable.CachedString1314() + pipeType.Name + StringTable.Text166());
            else
                return null;

            // As with duct types, the data lands on an existing pipe type that other pipes may
            // share.
            PointTransforms.ApplyModelData(pipeType, band, config);

            PointTransforms.RegisterMapping(elementMap, band, pipeType);
            return pipeType;
        }

        public static CableTrayType GetOrCreateCableTrayType(this CurveSample sample, Document document, IEnumerable<BuiltInCategory> categories = null, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (sample == null || document == null) return null;
            CableTrayType trayType = ElementExtensions.GetSingleElementByGuid<CableTrayType>(elementMap, document, sample.UniqueId);
            if (trayType != null) return trayType;
            config = ModelExtensions.EnsureRoot(config);

            trayType = ElementExtensions.FindTypeInCategories(sample, document, categories, config) as CableTrayType;
            if (trayType != null) return trayType;

            var trayTypes = new FilteredElementCollector(document).OfClass(typeof(CableTrayType)).Cast<CableTrayType>().ToList();
            // Only a PartialCalibration frame leads to a pick: the first tray type whose
            // horizontal and vertical radii compare exactly equal. Any other kind returns null.
            if (sample.Frame.Xaxis is PartialCalibration)
                trayType = trayTypes.FirstOrDefault(t => t.HorizontalRadius == t.VerticalRadius);

            if (trayType != null)
                Logger.Info(StringTable.CachedString1315() + trayType.Name + StringTable.Text166());
            else
                return null;

            PointTransforms.ApplyModelData(trayType, sample, config);

            PointTransforms.RegisterMapping(elementMap, sample, trayType);
            return trayType;
        }

        public static Pipe CreatePipe(this Core.Models.Segment segment, Document document, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (document == null || segment == null) return null;
            Pipe pipe = ElementExtensions.GetSingleElementByGuid<Pipe>(elementMap, document, segment.UniqueId);
            if (pipe != null) return pipe;
            config = ModelExtensions.EnsureRoot(config);
            // A null segment.Frame yields a null type here, since the extension method returns
            // null for a null band. That makes the error path return before segment.Frame.Frame is
            // read.
            PipeType pipeType = segment.Frame.GetOrCreatePipeType(document, new List<BuiltInCategory>() { BuiltInCategory.OST_PipingSystem }, config, elementMap);
            if (pipeType == null)
            {
                Logger.Error(StringTable.CachedString1316());
                return null;
            }
            XYZ start = ToXyz(segment.Start); XYZ end = ToXyz(segment.End);
            Level level = ElementExtensions.FindLevelAtOrBelow(document, Math.Min(start.Z, end.Z), config, true);
            if (level == null)
                return null;

            // Takes the first piping system type found, with no match by name.
            PipingSystemType systemType = new FilteredElementCollector(document).OfClass(typeof(PipingSystemType)).OfType<PipingSystemType>().FirstOrDefault();
            if (systemType == null)
            {
                Logger.Error(StringTable.CachedString1317());
                return null;
            }
            Logger.Warning(StringTable.CachedString1318());

            ControlFrame frame = segment.Frame.Frame;
            if (frame == null)
            {
                Logger.Error(StringTable.CachedString1319());
                return null;
            }

            CurveBand band = segment.Frame;

            pipe = Autodesk.Revit.DB.Plumbing.Pipe.Create(document, systemType.Id, pipeType.Id, level.Id, start, end);
            if (pipe == null)
            {
                Logger.Error(StringTable.CachedString1320());
                return null;
            }

            // Model data is applied before the roughness, diameters and segment are set, so those
            // explicit values are written last.
            PointTransforms.ApplyModelData(pipe, segment, config);

            System.Double weight = segment.Weight;
            // The roughness parameter is filled from the segment's Weight.
            PointTransforms.SetParameter(pipe, BuiltInParameter.RBS_PIPE_ROUGHNESS_PARAM, weight, true);

            PipeInsulationType insulationType = null;
            if (frame.Zaxis != null)
            {
                insulationType = new FilteredElementCollector(document).OfClass(typeof(PipeInsulationType)).FirstOrDefault() as PipeInsulationType;
                if (insulationType == null)
                {
                    Logger.Error(StringTable.CachedString1321());
                }
            }

            // Diameters and insulation are written only for a TwoValueSet frame. Any other kind
            // leaves the pipe at its type's default size.
            if (frame.Xaxis is TwoValueSet)
            {
                var values = frame.Xaxis as TwoValueSet;

                System.Double outerDiameter = values.First;
                PointTransforms.SetParameter(pipe, BuiltInParameter.RBS_PIPE_OUTER_DIAMETER, outerDiameter, true);

                System.Double diameter = values.First;
                // The inner diameter is the outer diameter less two wall thicknesses, where Second
                // is the thickness. For First 0.5 and Second 0.05: (0.25 − 0.05) × 2 = 0.4.
                System.Double innerDiameter = (diameter / 2.0 - values.Second) * 2.0;
                PointTransforms.SetParameter(pipe, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, diameter, true);
                PointTransforms.SetParameter(pipe, BuiltInParameter.RBS_PIPE_INNER_DIAM_PARAM, innerDiameter, true);
                if (insulationType != null)
                {
                    var insulationValues = frame.Zaxis as TwoValueSet;

                    System.Double insulationThickness = insulationValues.Second;

                    PipeInsulation insulation = Autodesk.Revit.DB.Plumbing.PipeInsulation.Create(document, pipe.Id, insulationType.Id, insulationThickness);
                }
            }

            // Only the first OffsetOptions among the links of the band's Start is used. Without
            // one the pipe keeps whatever segment its type assigns.
            var offsetOptions = segment.Frame?.Start?.Links?.FirstOrDefault(link => link is OffsetOptions) as OffsetOptions;
            if (offsetOptions != null)
            {
                PathData pathData = Cloner.ConvertTo<PathData>(offsetOptions, null);
                if (pathData != null)
                {
                    // The existing segment is sought by the same Kind and Id that
                    // CreatePipeSegment uses as material and schedule names, so a segment made on
                    // an earlier run is found instead of made again.
                    Autodesk.Revit.DB.Plumbing.PipeSegment pipeSegment = ElementExtensions.FindPipeSegment(document, pathData.Kind, pathData.Id);
                    if (pipeSegment == null) pipeSegment = offsetOptions.CreatePipeSegment(document, config, elementMap);
                    if (pipeSegment != null)
                    {
                        // SetParameter reports success as a bool. A failed assignment only logs a
                        // warning, and the pipe is still mapped and returned.
                        if (PointTransforms.SetParameter(pipe, BuiltInParameter.RBS_PIPE_SEGMENT_PARAM, pipeSegment.Id)) Logger.Info(StringTable.CachedString1322() + pipeSegment.Name + StringTable.CachedString1323());
                        else Logger.Warning(StringTable.CachedString1322() + pipeSegment.Name + StringTable.CachedString1324());
                    }
                }
            }

            PointTransforms.RegisterMapping(elementMap, segment, pipe);
            return pipe;
        }

        public static PipeSegment CreatePipeSegment(this OffsetOptions offsetOptions, Document document, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (document == null || offsetOptions == null) return null;
            PipeSegment pipeSegment = ElementExtensions.GetSingleElementByGuid<PipeSegment>(elementMap, document, offsetOptions.UniqueId);
            if (pipeSegment != null) return pipeSegment;
            config = ModelExtensions.EnsureRoot(config);

            // The options are converted to PathData, which supplies the size points, the material
            // name (Kind), the schedule name (Id) and the description label.
            var pathData = Cloner.ConvertTo<PathData>(offsetOptions, null);
            List<Coordinate> points = pathData?.Points;
            if (points == null)
            {
                Logger.Warning(StringTable.CachedString1325());
                return null;
            }
            // The validation returns a flag and a point list. On success the returned list
            // replaces the original, and on failure no segment is made.
            PairHolder<System.Boolean, List<Coordinate>> validation = MetadataExtensions.ValidateCoordinates(points);
            if(validation.First) points = validation.Second;
            else
            {
                Logger.Warning(StringTable.CachedString1326());
                return null;
            }

            ForgeTypeId lengthSpec = SpecTypeId.Length;
            var sizes = new List<MEPSize>();
            foreach (var point in points)
            {
                // Each point becomes one size row: X nominal, Y inner, Z outer diameter, each
                // passed through ConvertFromInternal with the length spec and flagged for use in
                // size lists and sizing.
                sizes.Add(new MEPSize(ConvertFromInternal(point.X, lengthSpec), ConvertFromInternal(point.Y, lengthSpec), ConvertFromInternal(point.Z, lengthSpec), true, true));
            }
            var materialName = pathData.Kind;
            var scheduleName = pathData.Id;
            // The material must already exist, matched by exact name. This check comes before the
            // schedule step, so a missing material returns null without creating a schedule type.
            var material = new FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.Material)).Cast<Autodesk.Revit.DB.Material>().FirstOrDefault(m => m.Name == materialName);
            if (material == null)
            {
                Logger.Info(StringTable.CachedString1327());
                return null;
            }

            // An existing schedule type with this name is reused. Only when the lookup gives
            // InvalidElementId is a new one created.
            ElementId scheduleId = PipeScheduleType.GetPipeScheduleId(document, scheduleName);
            if (scheduleId == ElementId.InvalidElementId)
            {
                var scheduleType = PipeScheduleType.Create(document, scheduleName);
                scheduleId = scheduleType.Id;
            }

            pipeSegment = PipeSegment.Create(document, material.Id, scheduleId, sizes);

            pipeSegment.Name = offsetOptions.Description;
            pipeSegment.Description = pathData.Label;
            // The roughness comes from the options' Offset, passed through ConvertFromInternal
            // with the length spec.
            pipeSegment.Roughness = ConvertFromInternal(offsetOptions.Offset, lengthSpec);

            PointTransforms.ApplyModelData(pipeSegment, offsetOptions, config);

            // The mapping is recorded only when a map is given. Without one the segment is still
            // returned.
            if (elementMap == null) { }
            else PointTransforms.RegisterMapping(elementMap, offsetOptions, pipeSegment);
            return pipeSegment;
        }

        /// <summary>
        /// Works in the other direction from the rest of this class: it builds a model record from
        /// a Revit family instance. Its map is keyed by the instance Id, not by a GUID.
        /// </summary>
        public static DocumentRecord GetOrCreateFamilyInstanceModel(this FamilyInstance instance, ConfigRoot config = null, Dictionary<string, List<IEntity>> modelMap = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            // A record already built for this instance Id comes back directly, before any geometry
            // is read.
            DocumentRecord record = ElementExtensions.GetSingleElementByKey<DocumentRecord>(modelMap, instance.Id);
            if (record != null) return record;

            Curve2 geometry = ElementExtensions.GetCurveBasedGeometry(instance, config);

            // The type model is resolved through the same modelMap, so instances of one type can
            // share a single type model.
            AbstractTypeRule typeModel = ElementExtensions.GetOrCreateInstanceModel(instance, config, modelMap);

            record = ShapeFactory.CreateDocumentRecord(geometry, typeModel, ElementExtensions.GetFamilyAndTypeName(instance));

            PointTransforms.CopyIdentity(record, instance);
            // Data and parameters are copied through config.Templates after the identity is copied
            // onto the record.
            PointTransforms.ApplyModelData(record, instance, config.Templates);
            PointTransforms.ApplyParameters(record, instance, config.Templates);
            // The record is mapped last, so a later lookup by the same Id returns the fully filled
            // record.
            PointTransforms.RegisterMapping(modelMap, instance.Id, record);
            return record;
        }
    }
}
