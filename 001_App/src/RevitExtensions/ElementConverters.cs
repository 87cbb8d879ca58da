/*
 * Converts Revit elements into the application's export records. A material becomes an
 * ExtendedRecord. Ceilings, floors, roofs, walls, family instances and energy analysis surfaces
 * become Order objects, and a spatial element becomes a Document2 of boundaries. Each Export
 * method first resolves the configuration root with EnsureRoot and looks up the element in the
 * shared cache dictionary, returning any cached result instead of rebuilding it. On a miss, it
 * derives geometry, fills TextFields, MatrixValues, FlagSet and WeightPair components from type
 * and instance parameters through PointTransforms, and adds the result to the cache under the key
 * it first looked up. Callers that pass the same cache across calls reuse earlier results.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {

        /// <summary>
        /// Builds or reuses one ExtendedRecord for a material. A null material yields null before
        /// any config or cache work. Otherwise the cache is consulted by material.Id, and only a
        /// miss creates a record, fills it and adds it to the cache, so a later call with the same
        /// cache gets the cached record back.
        /// </summary>
        public static App.Model.Records.ExtendedRecord ExportMaterial(this Autodesk.Revit.DB.Material material, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            App.Model.Records.ExtendedRecord result;
            if(material == null)
            {
                result = null;
            }
            else
            {
                // EnsureRoot's result replaces the argument, which defaults to null, before
                // config.Templates is read further down.
                config = Mapping.ModelExtensions.EnsureRoot(config);
                App.Model.Records.ExtendedRecord record = ElementExtensions.GetSingleElementByKey<App.Model.Records.ExtendedRecord>(cache, material.Id);
                bool flag = record != null;
                if (flag)
                {
                    result = record;
                }
                else
                {
                    record = new App.Model.Records.ExtendedRecord();
                    record.Description = material.Name;
                    // Label6 stays unset when the material has no model-description parameter.
                    // When the parameter exists, Label6 takes its formatted value string rather
                    // than its raw stored value.
                    Autodesk.Revit.DB.Parameter parameter = material.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION);
                    bool flag2 = parameter != null;
                    if (flag2)
                    {
                        record.Label6 = parameter.AsValueString();
                    }
                    PointTransforms.WriteMaterialInfo(record, material);
                    PointTransforms.WriteParameters(record, material, config.Templates);
                    // The record is cached only after it is fully filled, so a later cache hit
                    // returns a completed record.
                    PointTransforms.AddToCache(cache, material.Id, record);
                    result = record;
                }
            }
            return result;
        }
        /// <summary>
        /// Produces one Order per key of the ceiling's element map. There are three return cases: a
        /// non-empty cached list is returned as is; if no map can be found or built, the cache
        /// lookup result (null or an empty list) comes back; otherwise a fresh list is built.
        /// Example: a map with two ConstraintGroup keys yields two Orders, each with its own Lines
        /// and all sharing one layer export.
        /// </summary>
        public static List<App.Models4.Order> ExportCeilings(this Autodesk.Revit.DB.Ceiling ceiling, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            // The map lookup below keys on ToFormattedId(ceiling.Id), while the Orders themselves
            // are looked up here and cached later by the raw ceiling.Id.
            List<App.Models4.Order> list = ElementExtensions.GetElementsByKey<App.Models4.Order>(cache, ceiling.Id);
            // An empty cached list counts as a miss, so the ceiling is rebuilt rather than
            // reported as having no orders.
            bool flag = list != null && list.Count > 0;
            List<App.Models4.Order> result;
            if(flag)
            {
                result = list;
            }
            else
            {
                Dictionary<Geometry.ConstraintGroup, List<Geometry.ConstraintGroup>> dictionary;
                ElementGraphModels.ElementLookupMap lookupMap = ElementExtensions.GetSingleElementByKey<ElementGraphModels.ElementLookupMap>(cache, ElementExtensions.ToFormattedId(ceiling.Id));
                // A previously cached ElementLookupMap supplies the groups directly. Only without
                // one is the map built from the ceiling together with the ids GetInsertIds returns
                // for Code1.
                if(lookupMap != null)
                {
                    dictionary = lookupMap.ItemGroups;
                }
                else
                {
                    dictionary = ElementExtensions.BuildElementMap(ceiling, ElementExtensions.GetInsertIds(ceiling, Shared.Codes.CodeB.Code1), config);
                }
                // With no map there is nothing to export. At this point list is still the cache
                // lookup result, so the caller gets null or the cached empty list, not a new list.
                bool flag3 = dictionary == null;
                if (flag3)
                {
                    result = list;
                }
                else
                {
                    // The type is fetched through the document and cast with as, so ceilingType is
                    // null when the type id does not resolve to a CeilingType. That value is
                    // passed unchanged to ExportLayers and to every WriteParameters call below.
                    CeilingType ceilingType = ceiling.Document.GetElement(ceiling.GetTypeId()) as CeilingType;
                    // Layers are exported once, before the loop, and the same result is assigned
                    // to every Order's Contact rather than being exported per group.
                    Models.EntryList obj = ExportLayers(ceilingType, null, config, cache);
                    // A new list replaces the cache lookup result, so a cached empty list is not
                    // added to.
                    list = new List<App.Models4.Order>();
                    // Only the dictionary keys are used here: each key's Parent curve becomes the
                    // Order's Lines, and the list values are not read.
                    foreach (Geometry.ConstraintGroup key in dictionary.Keys)
                    {
                        App.Models4.Order order = new App.Models4.Order
                        {
                            Lines = Analysis.GeometryExtensions.ExpandToRecords(key.Parent),
                            Description = ElementExtensions.GetFamilyAndTypeName(ceiling)
                        };
                        // Code is the integer form of the ceiling id, so every Order from the same
                        // ceiling carries the same Code and Tag.
                        App.Profiles.TextFields textFields = new App.Profiles.TextFields
                        {
                            Code = ElementExtensions.GetIntegerId(ceiling.Id).ToString(),
                            Tag = ElementExtensions.GetFamilyAndTypeName(ceiling)
                        };
                        // Each profile component is filled from the type first and then the
                        // instance. Swapping the pair changes which source writes last when both
                        // supply the same field.
                        PointTransforms.WriteParameters(textFields, ceilingType, config.Templates);
                        PointTransforms.WriteParameters(textFields, ceiling, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, textFields, false);
                        App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                        PointTransforms.WriteParameters(matrixValues, ceilingType, config.Templates);
                        PointTransforms.WriteParameters(matrixValues, ceiling, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, matrixValues, false);
                        App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                        PointTransforms.WriteParameters(flagSet, ceilingType, config.Templates);
                        PointTransforms.WriteParameters(flagSet, ceiling, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, flagSet, false);
                        App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                        PointTransforms.WriteParameters(weightPair, ceilingType, config.Templates);
                        PointTransforms.WriteParameters(weightPair, ceiling, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, weightPair, false);
                        order.Contact = obj;
                        // Priority is fixed to Ceilings here, whereas ExportFamilyInstance and
                        // ExportEnergySurface derive it from the element's category.
                        order.Priority = App.Models4.UnitCode.Ceilings;
                        // Element info, entity fields and the Order's own parameters are written
                        // after all components are attached, and only then is the Order cached.
                        PointTransforms.WriteElementInfo(order, ceiling);
                        PointTransforms.WriteEntityFields(order, ceiling, config.Templates);
                        PointTransforms.WriteParameters(order, ceiling, config.Templates);
                        // Every Order goes under the same ceiling.Id that GetElementsByKey reads
                        // at the start. A later call with this cache can therefore return the
                        // whole list without rebuilding.
                        PointTransforms.AddToCache(cache, ceiling.Id, order);
                        list.Add(order);
                    }
                    result = list;
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow and the same three return cases as ExportCeilings. The differences
        /// are that the type comes from floor.FloorType and Priority is Floors.
        /// </summary>
        public static List<App.Models4.Order> ExportFloors(this Autodesk.Revit.DB.Floor floor, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            // A non-empty cached list for this floor id short-circuits everything below.
            List<App.Models4.Order> list = ElementExtensions.GetElementsByKey<App.Models4.Order>(cache, floor.Id);
            bool flag = list != null && list.Count > 0;
            List<App.Models4.Order> result;
            if(flag)
            {
                result = list;
            }
            else
            {
                Dictionary<Geometry.ConstraintGroup, List<Geometry.ConstraintGroup>> dictionary;
                // The lookup map is keyed by the formatted id, not the raw floor.Id used for the
                // Orders.
                ElementGraphModels.ElementLookupMap lookupMap = ElementExtensions.GetSingleElementByKey<ElementGraphModels.ElementLookupMap>(cache, ElementExtensions.ToFormattedId(floor.Id));
                if (lookupMap != null)
                {
                    dictionary = lookupMap.ItemGroups;
                }
                else
                {
                    dictionary = ElementExtensions.BuildElementMap(floor, ElementExtensions.GetInsertIds(floor, Shared.Codes.CodeB.Code1), config);
                }
                // Without a map, the cache lookup result (null or an empty list) is returned.
                bool flag3 = dictionary == null;
                if (flag3)
                {
                    result = list;
                }
                else
                {
                    // Read from the FloorType property rather than looked up in the document by
                    // type id.
                    FloorType floorType = floor.FloorType;
                    Models.EntryList obj = ExportLayers(floorType, null, config, cache);
                    list = new List<App.Models4.Order>();
                    // One Order per map key. Example: three keys give three Orders, each cached
                    // under floor.Id and each pointing at the same exported layers.
                    foreach (Geometry.ConstraintGroup key in dictionary.Keys)
                    {
                        App.Models4.Order order = new App.Models4.Order
                        {
                            Lines = Analysis.GeometryExtensions.ExpandToRecords(key.Parent),
                            Description = ElementExtensions.GetFamilyAndTypeName(floor)
                        };
                        App.Profiles.TextFields textFields = new App.Profiles.TextFields
                        {
                            Code = ElementExtensions.GetIntegerId(floor.Id).ToString(),
                            Tag = ElementExtensions.GetFamilyAndTypeName(floor)
                        };
                        // The type is written before the instance for every component, matching
                        // the ceiling converter.
                        PointTransforms.WriteParameters(textFields, floorType, config.Templates);
                        PointTransforms.WriteParameters(textFields, floor, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, textFields, false);
                        App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                        PointTransforms.WriteParameters(matrixValues, floorType, config.Templates);
                        PointTransforms.WriteParameters(matrixValues, floor, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, matrixValues, false);
                        App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                        PointTransforms.WriteParameters(flagSet, floorType, config.Templates);
                        PointTransforms.WriteParameters(flagSet, floor, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, flagSet, false);
                        App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                        PointTransforms.WriteParameters(weightPair, floorType, config.Templates);
                        PointTransforms.WriteParameters(weightPair, floor, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, weightPair, false);
                        order.Contact = obj;
                        // Priority is fixed to Floors regardless of the floor's category.
                        order.Priority = App.Models4.UnitCode.Floors;
                        PointTransforms.WriteElementInfo(order, floor);
                        PointTransforms.WriteEntityFields(order, floor, config.Templates);
                        PointTransforms.WriteParameters(order, floor, config.Templates);
                        // Each Order is added under floor.Id, the key read at the top of the
                        // method.
                        PointTransforms.AddToCache(cache, floor.Id, order);
                        list.Add(order);
                    }
                    result = list;
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow as ExportFloors, with roof.RoofType supplying the layers and type
        /// parameters, and Priority Roofs. Because the parameter type is RoofBase, every roof class
        /// derived from it goes through this path.
        /// </summary>
        public static List<App.Models4.Order> ExportRoofs(this Autodesk.Revit.DB.RoofBase roof, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            List<App.Models4.Order> list = ElementExtensions.GetElementsByKey<App.Models4.Order>(cache, roof.Id);
            bool flag = list != null && list.Count > 0;
            List<App.Models4.Order> result;
            if(flag)
            {
                result = list;
            }
            else
            {
                Dictionary<Geometry.ConstraintGroup, List<Geometry.ConstraintGroup>> dictionary;
                // The cached map is looked up by the formatted id; otherwise it is built below
                // from the roof and its Code1 insert ids.
                ElementGraphModels.ElementLookupMap lookupMap = ElementExtensions.GetSingleElementByKey<ElementGraphModels.ElementLookupMap>(cache, ElementExtensions.ToFormattedId(roof.Id));
                if (lookupMap != null)
                {
                    dictionary = lookupMap.ItemGroups;
                }
                else
                {
                    dictionary = ElementExtensions.BuildElementMap(roof, ElementExtensions.GetInsertIds(roof, Shared.Codes.CodeB.Code1), config);
                }
                // A null map returns the cache lookup result unchanged.
                bool flag3 = dictionary == null;
                if (flag3)
                {
                    result = list;
                }
                else
                {
                    // RoofType is read here for the layers and again at each WriteParameters call
                    // inside the loop.
                    Models.EntryList obj = ExportLayers(roof.RoofType, null, config, cache);
                    list = new List<App.Models4.Order>();
                    // Each key's Parent curve becomes a separate Order for this roof.
                    foreach (Geometry.ConstraintGroup key in dictionary.Keys)
                    {
                        App.Models4.Order order = new App.Models4.Order
                        {
                            Lines = Analysis.GeometryExtensions.ExpandToRecords(key.Parent),
                            Description = ElementExtensions.GetFamilyAndTypeName(roof)
                        };
                        App.Profiles.TextFields textFields = new App.Profiles.TextFields
                        {
                            Code = ElementExtensions.GetIntegerId(roof.Id).ToString(),
                            Tag = ElementExtensions.GetFamilyAndTypeName(roof)
                        };
                        PointTransforms.WriteParameters(textFields, roof.RoofType, config.Templates);
                        PointTransforms.WriteParameters(textFields, roof, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, textFields, false);
                        App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                        PointTransforms.WriteParameters(matrixValues, roof.RoofType, config.Templates);
                        PointTransforms.WriteParameters(matrixValues, roof, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, matrixValues, false);
                        App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                        PointTransforms.WriteParameters(flagSet, roof.RoofType, config.Templates);
                        PointTransforms.WriteParameters(flagSet, roof, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, flagSet, false);
                        App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                        PointTransforms.WriteParameters(weightPair, roof.RoofType, config.Templates);
                        PointTransforms.WriteParameters(weightPair, roof, config.Templates);
                        Diagnostics.ObjectExtensions.AddComponent(order, weightPair, false);
                        order.Contact = obj;
                        // Priority is fixed to Roofs.
                        order.Priority = App.Models4.UnitCode.Roofs;
                        PointTransforms.WriteElementInfo(order, roof);
                        PointTransforms.WriteEntityFields(order, roof, config.Templates);
                        PointTransforms.WriteParameters(order, roof, config.Templates);
                        // Caching under roof.Id lets the next call with this cache return the
                        // whole list at the first check.
                        PointTransforms.AddToCache(cache, roof.Id, order);
                        list.Add(order);
                    }
                    result = list;
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the ceiling/floor flow with one extra case: after a cache miss, a wall that
        /// belongs to a stacked wall returns null. Callers therefore get null both for a stacked
        /// member and, when the cache holds nothing, for a missing element map. Example: a wall
        /// whose StackedWallOwnerId is a valid id yields null, while a wall whose owner id is
        /// InvalidElementId continues to the map step.
        /// </summary>
        public static List<App.Models4.Order> ExportWalls(this Autodesk.Revit.DB.Wall wall, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            // The cache check runs before the stacked-wall check, so a cached list for this id is
            // returned even for a stacked member.
            List<App.Models4.Order> list = ElementExtensions.GetElementsByKey<App.Models4.Order>(cache, wall.Id);
            bool flag = list != null && list.Count > 0;
            List<App.Models4.Order> result;
            if(flag)
            {
                result = list;
            }
            else
            {
                // Together, the null test and the InvalidElementId comparison treat an absent or
                // invalid owner id as not stacked.
                bool flag2 = wall.StackedWallOwnerId != null && wall.StackedWallOwnerId != Autodesk.Revit.DB.ElementId.InvalidElementId;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    Dictionary<Geometry.ConstraintGroup, List<Geometry.ConstraintGroup>> dictionary;
                    // The map comes from the cache under the formatted id if present, otherwise
                    // from BuildElementMap with the wall's Code1 insert ids.
                    ElementGraphModels.ElementLookupMap lookupMap = ElementExtensions.GetSingleElementByKey<ElementGraphModels.ElementLookupMap>(cache, ElementExtensions.ToFormattedId(wall.Id));
                    if (lookupMap != null)
                    {
                        dictionary = lookupMap.ItemGroups;
                    }
                    else
                    {
                        dictionary = ElementExtensions.BuildElementMap(wall, ElementExtensions.GetInsertIds(wall, Shared.Codes.CodeB.Code1), config);
                    }
                    bool flag3 = dictionary == null;
                    if (flag3)
                    {
                        result = list;
                    }
                    else
                    {
                        // WallType supplies the layers and also the type-level parameters written
                        // into every component below.
                        Models.EntryList obj = ExportLayers(wall.WallType, null, config, cache);
                        list = new List<App.Models4.Order>();
                        foreach (Geometry.ConstraintGroup key in dictionary.Keys)
                        {
                            App.Models4.Order order = new App.Models4.Order
                            {
                                Lines = Analysis.GeometryExtensions.ExpandToRecords(key.Parent),
                                Description = ElementExtensions.GetFamilyAndTypeName(wall)
                            };
                            App.Profiles.TextFields textFields = new App.Profiles.TextFields
                            {
                                Code = ElementExtensions.GetIntegerId(wall.Id).ToString(),
                                Tag = ElementExtensions.GetFamilyAndTypeName(wall)
                            };
                            PointTransforms.WriteParameters(textFields, wall.WallType, config.Templates);
                            PointTransforms.WriteParameters(textFields, wall, config.Templates);
                            Diagnostics.ObjectExtensions.AddComponent(order, textFields, false);
                            App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                            PointTransforms.WriteParameters(matrixValues, wall.WallType, config.Templates);
                            PointTransforms.WriteParameters(matrixValues, wall, config.Templates);
                            Diagnostics.ObjectExtensions.AddComponent(order, matrixValues, false);
                            App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                            PointTransforms.WriteParameters(flagSet, wall.WallType, config.Templates);
                            PointTransforms.WriteParameters(flagSet, wall, config.Templates);
                            Diagnostics.ObjectExtensions.AddComponent(order, flagSet, false);
                            App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                            PointTransforms.WriteParameters(weightPair, wall.WallType, config.Templates);
                            PointTransforms.WriteParameters(weightPair, wall, config.Templates);
                            Diagnostics.ObjectExtensions.AddComponent(order, weightPair, false);
                            order.Contact = obj;
                            // Priority is fixed to Walls.
                            order.Priority = App.Models4.UnitCode.Walls;
                            PointTransforms.WriteElementInfo(order, wall);
                            PointTransforms.WriteEntityFields(order, wall, config.Templates);
                            PointTransforms.WriteParameters(order, wall, config.Templates);
                            // All Orders for this wall share the key wall.Id.
                            PointTransforms.AddToCache(cache, wall.Id, order);
                            list.Add(order);
                        }
                        result = list;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Has no access modifier, so it is private to ElementConverters. It produces one Order for
        /// an energy analysis surface by resolving the Revit element the surface came from. The
        /// Order is cached under surface.Id, the surface's own id, not under the resolved element's
        /// id.
        /// </summary>
        static App.Models4.Order ExportEnergySurface(this Autodesk.Revit.DB.Analysis.EnergyAnalysisSurface surface, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            App.Models4.Order order = ElementExtensions.GetSingleElementByKey<App.Models4.Order>(cache, surface.Id);
            App.Models4.Order result;
            if(order != null)
            {
                result = order;
            }
            else
            {
                // The curve stays null when surface is null, and ExpandToRecords then receives
                // null.
                Geometry.Curve2 curve = null;
                bool flag = surface != null;
                if (flag)
                {
                    // The surface polyloop, converted by ToPolyloopCurve, supplies the curve that
                    // becomes the Order's Lines.
                    curve = ToPolyloopCurve(surface.GetPolyloop());
                }
                // The source element is resolved from the surface's CAD object and link unique
                // ids. If it cannot be found, order still holds the null cache result, so the
                // method returns null and nothing is cached.
                Autodesk.Revit.DB.Element element = ElementExtensions.GetElementFromLink(surface.Document, surface.CADObjectUniqueId, surface.CADLinkUniqueId);
                ElementType elementType = null;
                bool flag2 = element == null;
                if (flag2)
                {
                    result = order;
                }
                else
                {
                    // The type is cast with as, so elementType is null when the element's type id
                    // does not resolve to an ElementType.
                    elementType = (element.Document.GetElement(element.GetTypeId()) as ElementType);
                    order = new App.Models4.Order
                    {
                        Lines = Analysis.GeometryExtensions.ExpandToRecords(curve),
                        Description = ElementExtensions.GetFamilyAndTypeName(element)
                    };
                    App.Profiles.TextFields textFields = new App.Profiles.TextFields
                    {
                        Code = ElementExtensions.GetIntegerId(element.Id).ToString(),
                        Tag = ElementExtensions.GetFamilyAndTypeName(element)
                    };
                    // Here TextFields is written from the element first and the type second, while
                    // MatrixValues and FlagSet below use type-then-element order.
                    PointTransforms.WriteParameters(textFields, element, config.Templates);
                    PointTransforms.WriteParameters(textFields, elementType, config.Templates);
                    Diagnostics.ObjectExtensions.AddComponent(order, textFields, false);
                    App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                    PointTransforms.WriteParameters(matrixValues, elementType, config.Templates);
                    PointTransforms.WriteParameters(matrixValues, element, config.Templates);
                    Diagnostics.ObjectExtensions.AddComponent(order, matrixValues, false);
                    App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                    // Collects the display names of the surface's analytical space and then its
                    // adjacent analytical space. Example: with both spaces present the list holds
                    // two names; when GetAdjacentAnalyticalSpace returns null it holds at most
                    // one.
                    List<string> list = new List<string>();
                    Autodesk.Revit.DB.Analysis.EnergyAnalysisSpace energyAnalysisSpace = null;
                    energyAnalysisSpace = surface.GetAnalyticalSpace();
                    bool flag3 = energyAnalysisSpace != null;
                    if(flag3)
                    {
                        Autodesk.Revit.DB.SpatialElement spatialElement = ElementExtensions.GetElementFromLink(energyAnalysisSpace.Document, energyAnalysisSpace.CADObjectUniqueId, null) as Autodesk.Revit.DB.SpatialElement;
                        list.Add(ElementExtensions.GetSpatialDisplayName(spatialElement));
                    }
                    energyAnalysisSpace = surface.GetAdjacentAnalyticalSpace();
                    bool flag4 = energyAnalysisSpace != null;
                    if (flag4)
                    {
                        // The adjacent space's element is resolved by its CAD object id with no
                        // link id and cast with as, so anything that is not a SpatialElement is
                        // skipped.
                        Autodesk.Revit.DB.SpatialElement spatialElement2 = ElementExtensions.GetElementFromLink(energyAnalysisSpace.Document, energyAnalysisSpace.CADObjectUniqueId, null) as Autodesk.Revit.DB.SpatialElement;
                        bool flag5 = spatialElement2 != null;
                        if(flag5)
                        {
                            list.Add(ElementExtensions.GetSpatialDisplayName(spatialElement2));
                            // The WeightPair is added only when the adjacent element is a
                            // Mechanical Space, not for other SpatialElement kinds such as rooms.
                            // Weight holds the design cooling load and Bias the design heating
                            // load, each passed through ConvertToInternal with its SpecTypeId.
                            bool flag6 = spatialElement2 is Autodesk.Revit.DB.Mechanical.Space;
                            if(flag6)
                            {
                                Autodesk.Revit.DB.Mechanical.Space space = (Autodesk.Revit.DB.Mechanical.Space)spatialElement2;
                                App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                                weightPair.Weight = ConvertToInternal(space.DesignCoolingLoad, SpecTypeId.CoolingLoad);
                                weightPair.Bias = ConvertToInternal(space.DesignHeatingLoad, SpecTypeId.HeatingLoad);
                                Diagnostics.ObjectExtensions.AddComponent(order, weightPair, false);
                            }
                        }
                    }
                    // Notes is assigned after both lookups, so it holds zero, one or two names.
                    order.Notes = list;
                    // FlagSet is created before the space lookups but filled and attached only
                    // after them.
                    PointTransforms.WriteParameters(flagSet, elementType, config.Templates);
                    PointTransforms.WriteParameters(flagSet, element, config.Templates);
                    Diagnostics.ObjectExtensions.AddComponent(order, flagSet, false);
                    // A category that ToCategoryKind cannot map gives null, which falls back to
                    // Generic below.
                    App.Models4.UnitCode? category = ElementExtensions.ToCategoryKind(element.Category);
                    bool flag7 = category != null;
                    if (flag7)
                    {
                        order.Priority = category.Value;
                    }
                    else
                    {
                        order.Priority = App.Models4.UnitCode.Generic;
                    }
                    // The dynamic cast makes ExportLayers choose its overload at run time from the
                    // actual type of elementType rather than from the static ElementType.
                    order.Contact = ExportLayers((dynamic)elementType, null, config, cache);
                    PointTransforms.WriteElementInfo(order, element);
                    PointTransforms.WriteEntityFields(order, element, config.Templates);
                    PointTransforms.WriteParameters(order, element, config.Templates);
                    // Stored under surface.Id, the same key checked at the start, so the next call
                    // with this cache returns this Order.
                    PointTransforms.AddToCache(cache, surface.Id, order);
                    result = order;
                }
            }
            return result;
        }

        /// <summary>
        /// Measures boundaries at the wall center line without storing free boundary faces, and
        /// delegates to GetSpatialBoundariesWithOptions. Config is resolved with EnsureRoot here,
        /// whereas calling GetSpatialBoundariesWithOptions directly passes config on unresolved.
        /// </summary>
        public static App.Models4.Document2 GetSpatialBoundaries(this Autodesk.Revit.DB.SpatialElement spatialElement, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            Autodesk.Revit.DB.SpatialElementBoundaryOptions spatialElementBoundaryOptions = new Autodesk.Revit.DB.SpatialElementBoundaryOptions();
            spatialElementBoundaryOptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Center;
            spatialElementBoundaryOptions.StoreFreeBoundaryFaces = false;
            return spatialElement.GetSpatialBoundariesWithOptions(spatialElementBoundaryOptions, config, cache);
        }

        public static App.Models4.Document2 GetSpatialBoundariesWithOptions(this Autodesk.Revit.DB.SpatialElement spatialElement, Autodesk.Revit.DB.SpatialElementBoundaryOptions boundaryOptions, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            App.Models4.Document2 result;
            // A null element or null options yields an empty Document2 rather than null, and no
            // geometry calculator is created.
            if(spatialElement == null || boundaryOptions == null)
            {
                result = new App.Models4.Document2();
            }
            else
            {
                // A new SpatialElementGeometryCalculator is created on each call from the
                // element's document and the given options. Boundary extraction then happens in
                // GetSpatialBoundariesFromCalculator.
                Autodesk.Revit.DB.SpatialElementGeometryCalculator spatialElementGeometryCalculator = new Autodesk.Revit.DB.SpatialElementGeometryCalculator(spatialElement.Document, boundaryOptions);
                result = spatialElement.GetSpatialBoundariesFromCalculator(spatialElementGeometryCalculator, config, cache);
            }
            return result;
        }
        /// <summary>
        /// Builds one Order per family instance from the curve of its hosted part. It returns null
        /// when FindHostedPart gives no ConstraintGroup or the group has no Parent curve. Unlike
        /// the host converters, components go straight into order.Collection instead of through
        /// AddComponent, and no Contact is set.
        /// </summary>
        public static App.Models4.Order ExportFamilyInstance(this Autodesk.Revit.DB.FamilyInstance instance, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            App.Models4.Order order = ElementExtensions.GetSingleElementByKey<App.Models4.Order>(cache, instance.Id);
            App.Models4.Order result;
            if(order != null)
            {
                result = order;
            }
            else
            {
                // FindHostedPart's result is cast with as, so a result of any other type is
                // treated the same as no result.
                Geometry.ConstraintGroup group = ElementExtensions.FindHostedPart(instance, null, config) as Geometry.ConstraintGroup;
                Geometry.Curve2 parentCurve = group != null ? group.Parent : null;
                bool flag = parentCurve == null;
                if (flag)
                {
                    result = null;
                }
                else
                {
                    order = new App.Models4.Order
                    {
                        Lines = Analysis.GeometryExtensions.ExpandToRecords(parentCurve),
                        Description = ElementExtensions.GetFamilyAndTypeName(instance)
                    };
                    App.Profiles.TextFields textFields = new App.Profiles.TextFields
                    {
                        Code = ElementExtensions.GetIntegerId(instance.Id).ToString(),
                        Tag = ElementExtensions.GetFamilyAndTypeName(instance)
                    };
                    // Symbol, the instance's family type, is written before the instance itself
                    // for each component.
                    PointTransforms.WriteParameters(textFields, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(textFields, instance, config.Templates);
                    order.Collection.Add(textFields);
                    App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                    PointTransforms.WriteParameters(matrixValues, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(matrixValues, instance, config.Templates);
                    order.Collection.Add(matrixValues);
                    App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                    PointTransforms.WriteParameters(flagSet, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(flagSet, instance, config.Templates);
                    order.Collection.Add(flagSet);
                    App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                    PointTransforms.WriteParameters(weightPair, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(weightPair, instance, config.Templates);
                    order.Collection.Add(weightPair);
                    // A category that ToCategoryKind cannot map falls back to Generic.
                    App.Models4.UnitCode? category = ElementExtensions.ToCategoryKind(instance.Category);
                    bool flag2 = category != null;
                    if (flag2)
                    {
                        order.Priority = category.Value;
                    }
                    else
                    {
                        order.Priority = App.Models4.UnitCode.Generic;
                    }
                    PointTransforms.WriteElementInfo(order, instance);
                    PointTransforms.WriteEntityFields(order, instance, config.Templates);
                    PointTransforms.WriteParameters(order, instance, config.Templates);
                    // Cached under instance.Id, the key read by the lookup at the start, so a
                    // repeat call with this cache returns this Order.
                    PointTransforms.AddToCache(cache, instance.Id, order);
                    result = order;
                }
            }
            return result;
        }
    }
}
