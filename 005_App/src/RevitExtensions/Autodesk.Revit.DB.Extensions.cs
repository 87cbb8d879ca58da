/*
 * Extension methods that move data between Revit elements and the application's record objects
 * (IProperties and related types) in both directions, along with geometry, view and parameter
 * helpers. Reading goes from an Element into a record through CopyElementParameters(IProperties,
 * Element), ApplyPropertyMappings and ReadTagsFromParameter. Writing starts at
 * ApplyRecordToElement, which picks a type-specific Apply*Record method; that method in turn calls
 * ApplyRecordData to set the element type, copy parameters, rename and, when asked, reposition the
 * element through ApplyLocation. Every mapped parameter write passes through SetParameterValue,
 * which converts the incoming object to the parameter's storage type. Methods that change the
 * document need an open transaction, and several call Document.Regenerate between steps so that
 * later reads see the geometry left by earlier writes.
 */
using App.Abstractions;
using App.Bounds;
using App.Codes;
using App.ColorTransforms;
using App.Datums;
using App.Dimensions;
using App.Exports;
using App.Groups;
using App.Links;
using App.Mapping;
using App.Materials;
using App.Models;
using App.Paths;
using App.Phases;
using App.Ratings;
using App.Sections;
using App.Strings;
using App.Transforms;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Configuration4;
using Constants;
using Core;
using CurveGeometry;
using Geometry;
using Labels;
using Sheets;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RevitExtensions
{
    /// <summary>
    /// Static holder for all the extensions; its only state is the constant parameter ids below and
    /// the ExcludedTypes array at the end of the class.
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>
        /// Built-in parameter ids given by raw enum values; each is read through get_Parameter like
        /// any named BuiltInParameter. This one is used by AddSpatialLoadEntry.
        /// </summary>
        private const BuiltInParameter SpaceLoadTypeParameter = (BuiltInParameter)(-1114172);
        /// <summary>
        /// Read and reset in ApplyRotatedSymbolLocation.
        /// </summary>
        private const BuiltInParameter BeamJustificationParameter = (BuiltInParameter)(-1152361);
        /// <summary>
        /// Written in ApplyPointPlacement as the offset from the instance's level.
        /// </summary>
        private const BuiltInParameter PointOffsetParameter = (BuiltInParameter)(-1001951);

        /// <summary>
        /// Replaces and never merges: an existing list under the key is swapped for a new one built
        /// from values. A null dictionary, a blank key or null values make the call do nothing, so
        /// this overload cannot be used to clear an entry.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<string, List<IProperties>> dict, string key, IEnumerable<IProperties> values)
        {
            if (dict == null || string.IsNullOrWhiteSpace(key) || values == null)
                return;

            // ToList takes a snapshot, so later changes to a lazy source sequence do not alter the
            // stored list.
            var _values = values.ToList();
            if (dict.ContainsKey(key))
                dict[key] = _values;
            else
                dict.Add(key, _values);
        }

        /// <summary>
        /// ElementId keys are stored by their ToString text, so an entry written here can be read
        /// back through the string overloads under the same id text.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<string, List<IProperties>> dict, ElementId key, IEnumerable<IProperties> values)
            => dict.SetDictionaryEntry(key.ToString(), values);

        /// <summary>
        /// Single-value form: the key ends up mapped to a one-element list, and whatever list was
        /// stored before is dropped.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<string, List<IProperties>> dict, string key, IProperties value)
        {
            if (dict == null || string.IsNullOrWhiteSpace(key) || value == null)
                return;

            var values = new List<IProperties>() { value };
            if (dict.ContainsKey(key))
                dict[key] = values;
            else
                dict.Add(key, values);
        }

        public static void SetDictionaryEntry(this Dictionary<string, List<IProperties>> dict, ElementId key, IProperties value)
            => dict.SetDictionaryEntry(key.ToString(), value);

        /// <summary>
        /// Guid-keyed variant with the same replace rule; Guid.Empty counts as no key and is
        /// ignored.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<Guid, List<long>> dict, Guid key, IEnumerable<long> values)
        {
            if (dict == null || key == Guid.Empty || values == null)
                return;

            var _values = values.ToList();
            if (dict.ContainsKey(key))
                dict[key] = _values;
            else
                dict.Add(key, _values);
        }

        /// <summary>
        /// A long cannot be null, so only the dictionary and key are checked; the key is rebound to
        /// a list holding just this value.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<Guid, List<long>> dict, Guid key, long value)
        {
            if (dict == null || key == Guid.Empty)
                return;

            var values = new List<long>() { value };
            if (dict.ContainsKey(key))
                dict[key] = values;
            else
                dict.Add(key, values);
        }

        /// <summary>
        /// Keys the entry by the record's Guid and stores the elements' ids as long values through
        /// ElementExtensions2.ToLongId; a null record is ignored.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<Guid, List<long>> dict, IProperties key, IEnumerable<Element> values)
        {
            if (key == null)
                return;

            dict.SetDictionaryEntry(key.Guid, values.Select(l => ElementExtensions2.ToLongId(l.Id)));
        }

        /// <summary>
        /// Single-element form of the overload above; a null record or element leaves the
        /// dictionary unchanged.
        /// </summary>
        public static void SetDictionaryEntry(this Dictionary<Guid, List<long>> dict, IProperties key, Element value)
        {
            if (key == null || value == null)
                return;

            dict.SetDictionaryEntry(key.Guid, ElementExtensions2.ToLongId(value.Id));
        }

        /// <summary>
        /// Returns the subset of elements that nobody owned, after asking worksharing to check them
        /// out. Elements held by the current user or by another user are logged and left out of the
        /// result, and elements whose status comes back null are skipped without a log entry. A
        /// null list is logged as an error and yields null rather than an empty list.
        /// </summary>
        public static List<Element> CheckOutElements(this List<Element> elements)
        {
            if (elements == null)
            {
                Logger.LogError(StringTable.NullElementList());
                return null;
            }

            var res = new List<Element>();
            foreach (var element in elements)
            {
                CheckoutStatus? status = ElementExtensions2.GetCheckoutStatus(element);
                if (!status.HasValue)
                    continue;

                switch (status.Value)
                {
                    case CheckoutStatus.NotOwned:
                        res.Add(element);
                        break;
                    case CheckoutStatus.OwnedByCurrentUser:
                        FamilyElementHelpers.LogElementIdMessage(element);
                        break;
                    case CheckoutStatus.OwnedByOtherUser:
                        FamilyElementHelpers.LogElementIdAlt(element);
                        break;
                }
            }

            // WorksharingUtils.CheckoutElements works on one document per call, so ids are grouped
            // by owning document first; elements from different open documents each get their own
            // call.
            foreach (var group in res.GroupBy(l => l.Document))
                WorksharingUtils.CheckoutElements(group.Key, group.Select(l => l.Id).ToList());
            return res;
        }

        /// <summary>
        /// Merges solids into their union and returns that union split into disjoint volumes.
        /// Example: three solids where two overlap give one union whose SplitVolumes yields two
        /// solids. On any exception a warning is logged and the list is returned as it stood, which
        /// is the volume-filtered list when the failure came from a Boolean step.
        /// </summary>
        public static List<Solid> UnionSolids(this List<Solid> solids)
        {
            try
            {
                // Drops solids with volume at or below 1e-06 before any Boolean step.
                solids = solids.Where(l => l.Volume > 1e-06).ToList();

                if (solids.Count == 0) return new List<Solid>();
                // A lone solid skips the Boolean step but is still split, so a single solid made
                // of separate lumps comes back as several.
                if (solids.Count == 1) return SolidUtils.SplitVolumes(solids[0]).ToList();

                var union = solids[0];
                foreach (var solid in solids.Skip(1))
                {
                    // Unions are chained left to right, each result feeding the next call; one
                    // failing pair sends the whole operation into the catch below.
                    union = BooleanOperationsUtils.ExecuteBooleanOperation(union, solid, BooleanOperationsType.Union);
                }
                return SolidUtils.SplitVolumes(union).ToList();
            }
            catch (Exception ex)
            {
                Logger.LogWarning(string.Concat(StringTable.SolidUnionFailedPrefix(), ex.Message, StringTable.SolidUnionFailedSuffix()));
                return solids;
            }
        }

        /// <summary>
        /// Copies material assets onto a record, chosen by the record's runtime type; the first
        /// matching case wins if a target fits both, and any other record kind only gets a warning.
        /// </summary>
        public static void ApplyMaterialLink(this IDisplayable target, Material source)
        {
            switch (target)
            {
                case ThermalData thermal:
                    thermal.ApplyThermalAssetFromMaterial(source);
                    break;
                case IBeam structure:
                    structure.ApplyStructuralAssetFromMaterial(source);
                    break;
                default:
                    target.LogUnsupportedMaterialLink(source);
                    break;
            }
        }

        /// <summary>
        /// The material-from-record direction has no implementation; the call only logs a warning
        /// naming the record's Guid.
        /// </summary>
        public static void ApplyMaterialLink(this Material target, IDisplayable source)
        {
            target.LogUnsupportedMaterialLink(source);
        }

        /// <summary>
        /// Looks up the material's thermal asset through its PropertySetElement and copies it. A
        /// missing asset id, an element that is not a PropertySetElement, and one without a thermal
        /// asset each lead to the same log call and leave the record unchanged.
        /// </summary>
        public static void ApplyThermalAssetFromMaterial(this ThermalData target, Material source)
        {
            if (source == null)
            {
                FamilyElementHelpers.LogNullItem(target);
                return;
            }

            var assetID = source.ThermalAssetId;
            if (assetID == null || assetID == ElementId.InvalidElementId)
            {
                FamilyElementHelpers.LogRsGuid(target);
            }
            else
            {
                var eThermalAsset = source.Document.GetElement(assetID) as PropertySetElement;
                var thermalAsset = eThermalAsset?.GetThermalAsset();
                if (thermalAsset == null)
                {
                    FamilyElementHelpers.LogRsGuid(target);
                }
                else
                    target.CopyThermalProperties(thermalAsset);
            }
        }

        /// <summary>
        /// Structural counterpart of ApplyThermalAssetFromMaterial, with the same three failure
        /// paths sharing one log call and leaving the record unchanged.
        /// </summary>
        public static void ApplyStructuralAssetFromMaterial(this IBeam target, Material source)
        {
            if (source == null)
            {
                FamilyElementHelpers.LogNullItem(target);
                return;
            }

            var assetID = source.StructuralAssetId;
            if (assetID == null || assetID == ElementId.InvalidElementId)
            {
                FamilyElementHelpers.LogSOVariantA(target);
            }
            else
            {
                var eStructuralAsset = source.Document.GetElement(assetID) as PropertySetElement;
                var structuralAsset = eStructuralAsset?.GetStructuralAsset();
                if (structuralAsset == null)
                {
                    FamilyElementHelpers.LogSOVariantA(target);
                }
                else
                    target.CopyStructuralProperties(structuralAsset);
            }
        }

        /// <summary>
        /// The warning text is built with string.Format from the record's type name and the
        /// material's id as a long.
        /// </summary>
        private static void LogUnsupportedMaterialLink(this IDisplayable target, Material source)
        {
            Logger.LogWarning(string.Format(StringTable.MaterialLinkUnsupported(), target.GetType().Name, ElementExtensions2.ToLongId(source.Id)));
        }

        private static void LogUnsupportedMaterialLink(this Material target, IDisplayable source)
        {
            Logger.LogWarning(string.Format(StringTable.MaterialLinkUnsupportedReverse(), target.GetType().Name, source.Guid));
        }

        /// <summary>
        /// Each asset value is passed through ElementBuilders.FromInternal with the spec matching
        /// its quantity, so the record receives converted values rather than raw asset numbers.
        /// </summary>
        public static void CopyThermalProperties(this ThermalData target, ThermalAsset source)
        {
            target.ThermalConductivity = ElementBuilders.FromInternal(source.ThermalConductivity, SpecTypeId.ThermalConductivity);
            target.SpecificHeat = ElementBuilders.FromInternal(source.SpecificHeat, SpecTypeId.SpecificHeat);
            target.Density = ElementBuilders.FromInternal(source.Density, SpecTypeId.MassDensity);
        }

        /// <summary>
        /// Density goes to Limit for every IBeam; the three directional asset values are converted
        /// into vectors, and the target's concrete type decides where they land.
        /// </summary>
        public static void CopyStructuralProperties(this IBeam target, StructuralAsset source)
        {
            target.Limit = ElementBuilders.FromInternal(source.Density, SpecTypeId.MassDensity);

            var youngModulus = ArcFactory.CreateVector(
                ElementBuilders.FromInternal(source.YoungModulus.X, SpecTypeId.Stress),
                ElementBuilders.FromInternal(source.YoungModulus.Y, SpecTypeId.Stress),
                ElementBuilders.FromInternal(source.YoungModulus.Z, SpecTypeId.Stress));
            var thermalExpansionCoefficient = ArcFactory.CreateVector(
                ElementBuilders.FromInternal(source.ThermalExpansionCoefficient.X, SpecTypeId.ThermalExpansionCoefficient),
                ElementBuilders.FromInternal(source.ThermalExpansionCoefficient.Y, SpecTypeId.ThermalExpansionCoefficient),
                ElementBuilders.FromInternal(source.ThermalExpansionCoefficient.Z, SpecTypeId.ThermalExpansionCoefficient));
            // Poisson ratio has no unit, so its components are copied without conversion.
            var poissonRatio = ArcFactory.CreateVector(source.PoissonRatio.X, source.PoissonRatio.Y, source.PoissonRatio.Z);

            // Scalar targets take only the X component of each vector; WaveSignal is the one
            // branch that stores whole vectors. A target of any other type keeps only the Limit
            // written above.
            if (target is SampleRow sampleRow)
            {
                sampleRow.Deviation = youngModulus.X;
                sampleRow.Median = thermalExpansionCoefficient.X;
                sampleRow.Average = poissonRatio.X;
            }
            else if (target is SampleRowExtended sampleRowExtended)
            {
                sampleRowExtended.Weight = youngModulus.X;
                sampleRowExtended.Offset = thermalExpansionCoefficient.X;
                sampleRowExtended.Step = poissonRatio.X;
            }
            else if (target is PhysicalProperties physical)
            {
                physical.Mass = youngModulus.X;
                physical.Density = thermalExpansionCoefficient.X;
                physical.Thickness = poissonRatio.X;
            }
            else if (target is WaveSignal wave)
            {
                wave.Start2 = youngModulus;
                wave.Direction = thermalExpansionCoefficient;
                wave.Midpoint2 = poissonRatio;
            }
            else if (target is StatsRow stats)
            {
                stats.Rate = youngModulus.X;
                stats.Fee = thermalExpansionCoefficient.X;
                stats.Tax = poissonRatio.X;
            }
        }

        /// <summary>
        /// Reads an element's parameters into one ReadOnlyOptionSet added to the record's metadata.
        /// With a config, the type's parameters are included only where CreateOption matches them
        /// against the descriptor's TaggedValue fields, and the remaining fields are passed along
        /// when converting instance parameters. Without a config, operationParameters stays null
        /// and every instance parameter is converted.
        /// </summary>
        public static void CopyElementParameters(this IProperties target, Element source, ModelConfig config = null)
        {
            if (target == null || source == null)
                return;

            var parameters = new List<SelectOption>();
            var descriptor = config != null ? MappingResolver.GetDescriptor(config, target.GetType()) : null;
            IEnumerable<ILabeled> operationParameters = null;

            if (descriptor != null)
            {
                // The type is fetched from the element's own document; when GetElement yields no
                // type the type step is skipped.
                var type = source.Document.GetElement(source.GetTypeId());
                var sourceParameters = descriptor.Fields.Where(l => l is TaggedValue);
                if (type != null && sourceParameters.Count() != 0)
                {
                    foreach (Parameter parameter in type.ParametersMap)
                    {
                        // CreateOption returns null for type parameters it does not match, and
                        // only non-null results are kept.
                        var _parameter = ElementBuilders.CreateOption(parameter, sourceParameters, true);
                        if (_parameter != null)
                            parameters.Add(_parameter);
                    }
                }
                operationParameters = descriptor.Fields.Where(l => !(l is TaggedValue));
            }

            var parameterMap = source.ParametersMap;
            // When the parameter map is empty the full Parameters set is walked instead.
            IEnumerable mapParameters = parameterMap.IsEmpty ? source.Parameters : (IEnumerable)parameterMap;
            foreach (Parameter parameter in mapParameters)
                parameters.Add(ElementBuilders.CreateOption(parameter, operationParameters, false));

            // Add, not replace: calling twice on one record leaves two option sets in its
            // metadata.
            target.Metadata.Add(new ReadOnlyOptionSet(parameters));
        }

        /// <summary>
        /// Writes a record back onto an element: first its mapped CLR properties, then the values
        /// of its first OptionSet, then a regeneration so later geometry reads see the new values.
        /// </summary>
        public static void CopyElementParameters(this Element target, IProperties source, Calibration calibration = null)
        {
            if (source == null || target == null)
                return;

            // OptionsDefaults.Resolve supplies a calibration when none is passed; the mapping
            // lookups below read ModelSettings from it.
            calibration = OptionsDefaults.Resolve(calibration);

            var type = target.Document.GetElement(target.GetTypeId()) as ElementType;
            var sourceType = source.GetType();
            var settings = calibration?.ModelSettings;
            var descriptor = settings == null ? null : MappingResolver.GetDescriptor(settings, sourceType);

            var properties = MappingResolver.GetMappedProperties(sourceType);
            if (properties != null)
            {
                // Non-double properties are moved ahead of double ones, and Union also removes any
                // property listed twice. The same ordering is applied to the options further down.
                properties = properties.Where(l => l.PropertyType != typeof(double)).Union(properties.Where(l => l.PropertyType == typeof(double)));
                foreach (var property in properties)
                {
                    var value = property.GetValue(source);
                    // Instance parameter names are tried first; only when they are missing or no
                    // write succeeds does the loop fall back to the type's parameter names.
                    var names = MappingResolver.GetParameterNames(calibration.ModelSettings, sourceType, property.Name, false);
                    if (names != null && target.SetParameterValueByNames(names, value))
                        continue;

                    if (type == null)
                        continue;

                    names = MappingResolver.GetParameterNames(calibration.ModelSettings, sourceType, property.Name, true);
                    if (names != null)
                        type.SetParameterValueByNames(names, value);
                }
            }

            var optionSet = source.Metadata.FirstOrDefault(l => l is OptionSet) as OptionSet;
            if (optionSet != null)
            {
                foreach (var option in optionSet.Options.Where(l => !(l.Value is double)).Union(optionSet.Options.Where(l => l.Value is double)))
                {
                    // Selected options are not written; each one is reported with a warning
                    // instead.
                    if (option.IsSelected)
                    {
                        Logger.LogWarning(string.Concat(StringTable.CachedString559(), option.Label, StringTable.OptionSelectedSuffix()));
                        continue;
                    }

                    // Descriptor fields decide the destination: TaggedText fields write to the
                    // instance, other fields to the type, and an option with no fields is written
                    // to every instance parameter whose name equals its label.
                    var fields = MappingResolver.GetFields(descriptor, option.Label);
                    if (fields != null)
                    {
                        foreach (var field in fields)
                        {
                            if (field is TaggedText)
                                target.SetParameterValueByNames(field.Names, option.Value);
                            else if (type != null)
                                type.SetParameterValueByNames(field.Names, option.Value);
                        }
                    }
                    else
                        target.SetParameterValueByName(option.Label, option.Value);
                }
            }

            target.Document.Regenerate();
        }

        /// <summary>
        /// Copies writable parameter values between two elements, pairing parameters by id; a
        /// source parameter with no same-id, writable counterpart on the target is skipped.
        /// </summary>
        public static void CopyOrderedParameterValues(this Element target, Element source, IEnumerable<BuiltInParameter> ignores = null)
        {
            if (target == null || source == null)
                return;

            var targetParameters = target.GetOrderedParameters().ToList();
            var sourceParameters = source.GetOrderedParameters().ToList();
            foreach (var parameter in sourceParameters)
            {
                var destination = targetParameters.FirstOrDefault(l => ElementExtensions2.ToLongId(l.Id) == ElementExtensions2.ToLongId(parameter.Id));
                if (destination == null || destination.IsReadOnly)
                    continue;
                // Ignores are compared by BuiltInParameter enum value against the destination id,
                // which works because built-in parameter ids carry that enum value.
                if (ignores != null && ignores.Any(l => (long)l == ElementExtensions2.ToLongId(destination.Id)))
                    continue;

                switch (parameter.StorageType)
                {
                    case StorageType.Double:
                        destination.Set(parameter.AsDouble());
                        break;
                    case StorageType.ElementId:
                        destination.Set(parameter.AsElementId());
                        break;
                    case StorageType.Integer:
                        destination.Set(parameter.AsInteger());
                        break;
                    case StorageType.String:
                        destination.Set(parameter.AsString());
                        break;
                    // For StorageType.None the source's display string is passed to Set.
                    case StorageType.None:
                        destination.Set(parameter.AsValueString());
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one load entry to the record. It uses the HVAC load type referenced by the space's
        /// load-type parameter when that holds a valid id, and otherwise the element's own type
        /// through AddTypeLoadEntry.
        /// </summary>
        public static void AddSpatialLoadEntry(this SpatialElement target, RecordBase source, Calibration calibration = null, Dictionary<string, List<IProperties>> refObjects = null)
        {
            calibration = OptionsDefaults.Resolve(calibration);

            var lhtParameter = target.get_Parameter(SpaceLoadTypeParameter)?.AsElementId();
            if (lhtParameter != null && lhtParameter != ElementId.InvalidElementId)
            {
                var lht = target.Document.GetElement(lhtParameter) as HVACLoadType;
                source.Properties.Add(ElementBuilders.CreateLoadEntry(lht, calibration, refObjects));
            }
            else
                target.AddTypeLoadEntry(source, calibration, refObjects);
        }

        /// <summary>
        /// Without an ElementType nothing is added and the element id is logged.
        /// </summary>
        public static void AddTypeLoadEntry(this Element target, RecordBase source, Calibration calibration = null, Dictionary<string, List<IProperties>> refObjects = null)
        {
            calibration = OptionsDefaults.Resolve(calibration);

            var type = target.Document.GetElement(target.GetTypeId()) as ElementType;
            if (type != null)
                source.Properties.Add(ElementBuilders.CreateLoadEntry(type, calibration, refObjects));
            else
                Logger.LogWarning($"{StringTable.LoadTypeMissing()}{ElementExtensions2.ToLongId(target.Id)}");
        }

        /// <summary>
        /// Grows the box by offset on all three axes at both corners; a negative offset shrinks it,
        /// and offsets whose magnitude is at or under the fixed threshold leave it unchanged.
        /// Example: offset 1 turns Min (0,0,0) and Max (2,2,2) into (-1,-1,-1) and (3,3,3).
        /// </summary>
        public static void ExpandBoundingBox(this BoundingBoxXYZ target, double offset)
        {
            if (target == null)
                return;

            if (Math.Abs(offset) > 0.000780368637062501)
            {
                var delta = new XYZ(offset, offset, offset);
                target.Min -= delta;
                target.Max += delta;
            }
        }

        /// <summary>
        /// Wraps an angle in radians into [-π, π]. C# % keeps the sign of the dividend, so
        /// afterwards the value lies in (-2π, 2π) and one shift of 2π is enough. Examples: 4
        /// becomes 4 − 2π ≈ -2.283, -4 becomes ≈ 2.283, and 7 becomes 7 mod 2π ≈ 0.717 and stays.
        /// </summary>
        public static double NormalizeAngle(this double target)
        {
            target %= 2 * Math.PI;
            if (target < -Math.PI)
                target += 2 * Math.PI;
            else if (target > Math.PI)
                target -= 2 * Math.PI;
            return target;
        }

        /// <summary>
        /// Dispatches by runtime type; ScheduleRecord and LevelType are tested before
        /// IConfigurable, so a record matching several is handled by the first case. Records of
        /// other kinds are returned as they are, not copied.
        /// </summary>
        public static IProperties TransformRecord(this IProperties target, Transform transform, Calibration calibration)
        {
            switch (target)
            {
                case ScheduleRecord scheduleRecord:
                    return (IProperties)scheduleRecord.TransformElementRecord(transform, calibration);
                case LevelType levelType:
                    return (IProperties)levelType.TransformLevelRecord(transform, calibration);
                case IConfigurable configurable:
                    return (IProperties)configurable.TransformConfigurable(transform, calibration);
                default:
                    return target;
            }
        }

        /// <summary>
        /// A null or identity transform returns the input unchanged, because transform?.IsIdentity
        /// == false is false for null. Otherwise the object is transformed at the calibration
        /// tolerance, and when it is also an IProperties its ResultSet and RecordList metadata are
        /// rebuilt with the same affine.
        /// </summary>
        public static IConfigurable TransformConfigurable(this IConfigurable target, Transform transform, Calibration calibration)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.TransformNullRecord());
                return null;
            }

            calibration = OptionsDefaults.Resolve(calibration);
            if (transform?.IsIdentity == false)
            {
                var affine = ElementBuilders.ToAffine(transform);
                target = TransformEngine.Transform(target, affine, calibration.Tolerance);
                if (target is IProperties record)
                {
                    record.TransformResultSet(affine);
                    record.TransformRecordList(affine);
                }
            }
            return target;
        }

        public static IExportSet TransformElementRecord(this ScheduleRecord target, Transform transform, Calibration calibration)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.TransformNullRecord());
                return null;
            }

            calibration = OptionsDefaults.Resolve(calibration);
            if (transform?.IsIdentity == false)
            {
                var affine = ElementBuilders.ToAffine(transform);
                // The result is cast with as, so it must still be a ScheduleRecord for the
                // metadata steps that follow.
                target = OptionsDefaults.Transform(target, affine, calibration.Tolerance) as ScheduleRecord;
                target.TransformResultSet(affine);
                target.TransformRecordList(affine);
            }
            return target;
        }

        /// <summary>
        /// Works on a deep clone so the caller's level record keeps its old elevation. Only the
        /// translation's Z shifts the elevation; rotation and X/Y have no effect on it. Example:
        /// elevation 3 and a transform origin whose Z converts to 1.5 give 4.5.
        /// </summary>
        public static LevelType TransformLevelRecord(this LevelType target, Transform transform, Calibration calibration)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.TransformNullRecord());
                return null;
            }

            if (transform?.IsIdentity == false)
            {
                target = ObjectCloner.DeepClone(target);
                target.Elevation += ElementBuilders.FromInternal(transform.Origin.Z, SpecTypeId.Length);
                var affine = ElementBuilders.ToAffine(transform);
                target.TransformResultSet(affine);
                target.TransformRecordList(affine);
            }
            return target;
        }

        /// <summary>
        /// Replaces the record's ResultSet with a transformed copy: the old instance is removed
        /// from Metadata and a new one built from transformed entries, groups and links is added. A
        /// null collection in the old set stays null in the new one, and a record without a
        /// ResultSet is left alone.
        /// </summary>
        private static void TransformResultSet(this IProperties target, Affine affine)
        {
            var resultSet = ObjectCloner.FindProperty<ResultSet>(target, null);
            if (resultSet == null)
                return;

            target.Metadata.Remove(resultSet);
            var metadata = target.Metadata;
            var entries = resultSet.Entries?.Select(l => ShapeTransforms.Transform(l, affine)).ToList();
            var groups = resultSet.Groups?.Select(l => ShapeTransforms.Transform(l, affine)).ToList();
            var links = resultSet.Links?.Select(l => ShapeTransforms.TransformLabel(l, affine)).ToList();
            metadata.Add(new ResultSet(entries, groups, links));
        }

        /// <summary>
        /// Same replace pattern for the RecordList, with records transformed at a fixed tolerance
        /// of 1e-06 rather than the calibration tolerance.
        /// </summary>
        private static void TransformRecordList(this IProperties target, Affine affine)
        {
            var recordList = ObjectCloner.FindProperty<RecordList>(target, null);
            if (recordList == null)
                return;

            target.Metadata.Remove(recordList);
            var metadata = target.Metadata;
            var records = recordList.Records?.Select(l => RecordTransforms.Transform(l, affine, 1e-06));
            metadata.Add(new RecordList(records));
        }

        /// <summary>
        /// Orthogonal projection: moves the point along the plane normal by n·(origin − point).
        /// Example: a plane through (0,0,5) with normal (0,0,1) and the point (1,2,3) give offset
        /// (−1,−2,2), distance 2 and result (1,2,5). The formula relies on the normal having unit
        /// length.
        /// </summary>
        public static XYZ ProjectPointToPlane(this XYZ point, Plane plane)
        {
            if (point == null || plane == null)
                return null;

            var offset = plane.Origin - point;
            var distance = plane.Normal.DotProduct(offset);
            return point + plane.Normal * distance;
        }

        /// <summary>
        /// Projects both end points and rebuilds the line. When they land closer than the fixed
        /// minimum length, as for a line perpendicular to the plane, a warning is logged and null
        /// is returned.
        /// </summary>
        public static Line ProjectLineToPlane(this Line line, Plane plane)
        {
            if (line == null || plane == null)
                return null;

            var start = line.GetEndPoint(0).ProjectPointToPlane(plane);
            var end = line.GetEndPoint(1).ProjectPointToPlane(plane);
            if (start.DistanceTo(end) > 0.00256026455729167)
                return Line.CreateBound(start, end);

            Logger.LogWarning(StringTable.ProjectedLineTooShort());
            return null;
        }

        /// <summary>
        /// Drops energy-analysis openings, spaces and surfaces whose CADObjectUniqueId matches the
        /// UniqueId of another element in the same input, keeping that other element.
        /// </summary>
        public static List<ElementId> RemoveEnergyAnalysisDuplicates(this IEnumerable<ElementId> ids, Document document)
        {
            var result = new List<ElementId>(ids);
            var elements = ids.Select(id => document.GetElement(id)).ToList();
            // Walks backwards so each RemoveAt only shifts entries already visited; elements is
            // never shortened, so index i still lines up with result[i].
            for (int i = result.Count - 1; i >= 0; i--)
            {
                var element = elements[i];
                if (element is EnergyAnalysisOpening opening && elements.Any(l => l.UniqueId == opening.CADObjectUniqueId))
                    result.RemoveAt(i);
                else if (element is EnergyAnalysisSpace space && elements.Any(l => l.UniqueId == space.CADObjectUniqueId))
                    result.RemoveAt(i);
                else if (element is EnergyAnalysisSurface surface && elements.Any(l => l.UniqueId == surface.CADObjectUniqueId))
                    result.RemoveAt(i);
            }
            return result;
        }

        /// <summary>
        /// Returns the ids minus panels that report a host panel; every other id, including
        /// non-panels and ids not found in the document, is kept. Being a set, the result also
        /// collapses duplicates.
        /// </summary>
        public static HashSet<ElementId> ExcludeHostedPanels(this IEnumerable<ElementId> ids, Document document)
        {
            var result = new HashSet<ElementId>();
            foreach (var id in ids)
            {
                if (document.GetElement(id) is Autodesk.Revit.DB.Panel panel)
                {
                    var hostId = panel.FindHostPanel();
                    if (hostId != null && hostId != ElementId.InvalidElementId)
                        continue;
                }
                result.Add(id);
            }
            return result;
        }

        /// <summary>
        /// Removes ids that are members of any MultiSegmentGrid present in the input. Null input
        /// gives null, and Except also drops duplicate ids from the result.
        /// </summary>
        public static IEnumerable<ElementId> ExcludeGridMembers(this IEnumerable<ElementId> ids, Document document)
        {
            if (ids == null || document == null)
                return null;
            // Returning early keeps an empty id list from reaching the FilteredElementCollector
            // constructor.
            if (ids.Count() == 0)
                return ids;

            var gridIds = new HashSet<ElementId>();
            // The collector is limited to the given ids, so only multi-segment grids that are
            // themselves in the input contribute their member grid ids.
            foreach (var grid in new FilteredElementCollector(document, ids.ToList()).OfClass(typeof(MultiSegmentGrid)).Cast<MultiSegmentGrid>())
                gridIds.UnionWith(grid.GetGridIds());
            return ids.Except(gridIds);
        }

        /// <summary>
        /// Drops walls that belong to a stacked wall, meaning they have a valid StackedWallOwnerId,
        /// and keeps the stacked wall itself and all other ids.
        /// </summary>
        public static HashSet<ElementId> ExcludeStackedWalls(this IEnumerable<ElementId> ids, Document document)
        {
            var result = new HashSet<ElementId>();
            foreach (var id in ids)
            {
                if (document.GetElement(id) is Wall wall
                    && wall.StackedWallOwnerId != null
                    && wall.StackedWallOwnerId != ElementId.InvalidElementId)
                    continue;
                result.Add(id);
            }
            return result;
        }

        /// <summary>
        /// Writes the group's length and schedule-specific values onto the instance through mapped
        /// parameter names. It returns true when at least one write succeeded; each value that
        /// could not be written is logged separately and does not stop the rest.
        /// </summary>
        public static bool ApplyFamilyInstanceParameters(this FamilyInstance target, ModelGroup source, Calibration calibration)
        {
            if (target == null || source == null)
                return false;

            bool applied = false;
            calibration = OptionsDefaults.Resolve(calibration);

            var names = MappingResolver.GetParameterNames(calibration.ModelSettings, typeof(ModelGroup), StringTable.LengthKeyword(), false);
            if (names == null || !target.SetParameterValueByNames(names, source.Length))
                target.LogParameterNotSet(StringTable.LengthNotSet());
            else
                applied = true;

            // A LowSchedule supplies two values, written Rate2 then Rate1; an OffsetSettings
            // supplies FirstValue; any other schedule kind adds nothing beyond the length.
            if (source.Schedule is LowSchedule lowSchedule)
            {
                names = MappingResolver.GetParameterNames(calibration.ModelSettings, typeof(ModelGroup), StringTable.Rate2PropertyName(), false);
                if (names == null || !target.SetParameterValueByNames(names, lowSchedule.Rate2))
                    target.LogParameterNotSet(StringTable.Rate2NotSet());
                else
                    applied = true;

                names = MappingResolver.GetParameterNames(calibration.ModelSettings, typeof(ModelGroup), StringTable.Rate1PropertyName(), false);
                if (names == null || !target.SetParameterValueByNames(names, lowSchedule.Rate1))
                    target.LogParameterNotSet(StringTable.Rate1NotSet());
                else
                    applied = true;
            }
            else if (source.Schedule is OffsetSettings offsetSettings)
            {
                names = MappingResolver.GetParameterNames(calibration.ModelSettings, typeof(ModelGroup), StringTable.FirstValuePropertyName(), false);
                if (names == null || !target.SetParameterValueByNames(names, offsetSettings.FirstValue))
                    target.LogParameterNotSet(StringTable.FirstValueNotSet());
                else
                    applied = true;
            }

            return applied;
        }

        private static void LogParameterNotSet(this Element target, string name)
        {
            Logger.LogWarning($"{StringTable.ParameterNotSetPrefix()}{name}{StringTable.ParameterNotSetMiddle()}{target.Id}");
        }

        /// <summary>
        /// Order: unique name, template, crop shape, far clip offset, then the two crop toggles.
        /// The far offset write is not checked, while the two toggles log a warning when Set
        /// reports failure.
        /// </summary>
        public static void ConfigureSectionView(this ViewSection target, string name, Line baseLine, double elevation, double startingMagntitude, double finishingMagntitude, ElementId viewTemplateId = null, bool cropBoxAnnotationVisibility = false, bool cropBoxVisible = false)
        {
            target.RenameViewUniquely(name);
            target.SetViewTemplate(viewTemplateId);

            CurveLoop curveLoop = CreateCropRegion(baseLine, startingMagntitude, finishingMagntitude);
            target.GetCropRegionShapeManager().SetCropShape(curveLoop);

            var parameterElevation = target.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            parameterElevation.Set(elevation);

            var parameterAnnotation = target.get_Parameter(BuiltInParameter.VIEWER_ANNOTATION_CROP_ACTIVE);
            // These integer parameters take 1 for on and 0 for off.
            var doneAnnotation = parameterAnnotation.Set(cropBoxAnnotationVisibility ? 1 : 0);

            if (!doneAnnotation)
                Logger.LogWarning(StringTable.AnnotationCropNotSet());

            var parameterVisibility = target.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION_VISIBLE);
            var doneVisibility = parameterVisibility.Set(cropBoxVisible ? 1 : 0);

            if (!doneVisibility)
                Logger.LogWarning(StringTable.CropRegionVisibilityNotSet());
        }

        /// <summary>
        /// Builds a rectangle standing on the base line and rising startingMagntitude along Z, then
        /// offsets the whole loop in its own plane by finishingMagntitude. Example: base line
        /// (0,0,0)–(10,0,0) with starting 5 gives a rectangle in the XZ plane from Z 0 to 5; the
        /// offset then moves all four edges by the finishing amount, toward the side set by the
        /// loop's normal.
        /// </summary>
        private static CurveLoop CreateCropRegion(Line baseLine, double startingMagntitude, double finishingMagntitude)
        {
            var origin = baseLine.GetEndPoint(0);
            var endPoint = baseLine.GetEndPoint(1);
            var vSlapOrigin = origin.Add(new XYZ(0, 0, startingMagntitude));
            var vSlapEndPoint = endPoint.Add(new XYZ(0, 0, startingMagntitude));
            // The four edges run origin, up, across, down and back, so they join end to end as
            // CurveLoop.Create needs.
            var lines = new List<Curve>()
            {
                Line.CreateBound(origin, vSlapOrigin),
                Line.CreateBound(vSlapOrigin, vSlapEndPoint),
                Line.CreateBound(vSlapEndPoint, endPoint),
                Line.CreateBound(endPoint, origin)
            };
            var curveLoop = CurveLoop.Create(lines);

            // The normal is taken from the loop itself so the offset stays in the rectangle's
            // plane whichever way the base line points.
            var origianlCurveNormal = curveLoop.GetPlane().Normal;
            return CurveLoop.CreateViaOffset(curveLoop, finishingMagntitude, origianlCurveNormal);
        }

        /// <summary>
        /// AddOrReplace keeps a single assembly-data entry per record when called again; the ticket
        /// entry is added only when one exists.
        /// </summary>
        public static void AddElementAssemblyData(this IProperties target, Element source)
        {
            if (target == null || source == null)
                return;

            target.Metadata.AddOrReplace(ElementExtensions2.GetAssemblyData(source));
            var ticket = ElementExtensions2.GetTicket(source);
            if (ticket != null)
                target.Metadata.AddOrReplace(ticket);
        }

        /// <summary>
        /// Creates, updates or removes the single insulation on a pipe or duct element. Thickness
        /// is passed through ToInternal and must be at least 1e-06 when a type is given; a null
        /// type means remove. Returns the created or updated insulation, or null when nothing was
        /// created or found.
        /// </summary>
        public static InsulationLiningBase ApplyInsulation(this Element target, ElementType insulationType, double thickness)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.InsulationHostNull());
                return null;
            }
            else if (insulationType != null && thickness < 1e-06)
            {
                Logger.LogError(StringTable.InsulationThicknessInvalid());
                return null;
            }

            var doc = target.Document;
            InsulationLiningBase insulation = null;
            var insulationIds = InsulationLiningBase.GetInsulationIds(doc, target.Id);
            thickness = ElementBuilders.ToInternal(thickness, SpecTypeId.Length);
            var category = (BuiltInCategory)ElementExtensions2.ToLongId(target.Category.Id);

            // No insulation yet: pipes and pipe-like categories get PipeInsulation, ducts and
            // duct-like categories get DuctInsulation, and other categories only log an error.
            // With no type and no insulation nothing happens.
            if (insulationIds.Count == 0 && insulationType != null)
            {
                if (target is Pipe
                    || category == BuiltInCategory.OST_PipeFitting
                    || category == BuiltInCategory.OST_PipeAccessory
                    || category == BuiltInCategory.OST_FlexPipeCurves)
                {
                    insulation = PipeInsulation.Create(doc, target.Id, insulationType.Id, thickness);
                }
                else if (target is Duct
                    || category == BuiltInCategory.OST_DuctFitting
                    || category == BuiltInCategory.OST_DuctAccessory
                    || category == BuiltInCategory.OST_FlexDuctCurves)
                {
                    insulation = DuctInsulation.Create(doc, target.Id, insulationType.Id, thickness);
                }
                else
                {
                    Logger.LogError(StringTable.InsulationUnsupportedCategory());
                }
            }
            else if (insulationIds.Count == 1)
            {
                // Exactly one insulation: its type is changed only when it differs, then the
                // thickness is set; with no type requested the existing insulation is deleted.
                var insulationId = insulationIds.ToList()[0];
                insulation = doc.GetElement(insulationId) as InsulationLiningBase;
                if (insulationType != null)
                {
                    if (insulation.GetTypeId() != insulationType.Id)
                        insulation.ChangeTypeId(insulationType.Id);
                    insulation.Thickness = thickness;
                }
                else
                {
                    doc.Delete(insulationId);
                }
            }
            else if (insulationIds.Count > 1)
            {
                // A host with more than one insulation is left untouched and reported.
                Logger.LogError(StringTable.InsulationMultiple());
            }

            return insulation;
        }

        /// <summary>
        /// Applies the body of an export set to the element's location by the body's type. A body
        /// that is itself an IExportSet recurses, unwrapping nested sets until a curve, point or
        /// other record is reached; LevelSource and other records only log.
        /// </summary>
        public static bool ApplyLocationData(this Element target, IExportSet source, Calibration calibration)
        {
            if (source.Body == null)
                return false;

            object body = source.Body;
            switch (body)
            {
                case IExportSet exportSet: return target.ApplyLocationData(exportSet, calibration);
                case Curve2 curve: return target.ApplyCurveLocation(curve, calibration);
                case Point2 point: return target.ApplyPointLocation(point, calibration);
                case LevelSource levelSource: return target.LogUnsupportedLocation(levelSource, calibration);
                case IProperties record: return target.LogUnsupportedData(record, calibration);
                default: return false;
            }
        }

        /// <summary>
        /// Moves and orients an instance to the group's placement frame; returns false when the
        /// instance or the placement is missing.
        /// </summary>
        public static bool ApplyFamilyInstanceLocation(this FamilyInstance target, ModelGroup source, Calibration calibration)
        {
            if (target == null || source?.Placement == null)
                return false;

            var placement = source.Placement;
            return target.PlaceFamilyInstance(placement.Origin, new Window2(placement.BasisX, placement.BasisY, placement.BasisZ), calibration);
        }

        /// <summary>
        /// FamilyInstance version: a point body places and orients the instance using the set's
        /// Footer as directions; a curve body on a hosted instance is projected onto the host face;
        /// anything else goes through the general ApplyLocation dispatch. Returns true only when
        /// the location changed.
        /// </summary>
        public static bool ApplyLocationData(this FamilyInstance target, IExportSet source, Calibration calibration)
        {
            if (source.Body == null)
                return false;

            bool changed = false;
            object body = source.Body;
            if (body is Point2 point)
            {
                changed = target.PlaceFamilyInstance(point, source.Footer, calibration);
            }
            else if (body is Curve2 && target.Host != null)
            {
                var locationCurve = target.Location as LocationCurve;
                // Only straight LineSegment bodies are handled for hosted curves; other curve
                // kinds, or an instance without a location curve, return false.
                var segment = body as LineSegment;
                if (locationCurve == null || segment == null)
                    return false;

                var start = ElementBuilders.ToRevit(segment.Start);
                var end = ElementBuilders.ToRevit(segment.End);
                Transform hostTransform = null;
                // For an unmodified family instance host, face geometry obtained from a reference
                // is in the family's own coordinates, so the end points are moved into that space
                // before projecting and moved back afterwards.
                if (target.Host is FamilyInstance hostInstance && !hostInstance.HasModifiedGeometry())
                {
                    hostTransform = hostInstance.GetTotalTransform();
                    start = hostTransform.Inverse.OfPoint(start);
                    end = hostTransform.Inverse.OfPoint(end);
                }

                var face = target.Host.GetGeometryObjectFromReference(target.HostFace) as Face;
                var startResult = face?.Project(start);
                var endResult = face?.Project(end);
                if (startResult == null || endResult == null)
                {
                    Logger.LogError($"{StringTable.CurveProjectionFailed()}{source.Guid}{StringTable.ElementIdSeparator()}{ElementExtensions2.ToLongId(target.Id)}");
                    return false;
                }

                // A projection farther than the tolerance is only warned about; the projected
                // points are still used.
                if (startResult.Distance > calibration.Tolerance || endResult.Distance > calibration.Tolerance)
                    Logger.LogWarning($"{StringTable.CurveProjectionDistance()}{source.Guid}{StringTable.ElementIdSeparator()}{ElementExtensions2.ToLongId(target.Id)}");

                start = startResult.XYZPoint;
                end = endResult.XYZPoint;
                if (hostTransform != null)
                {
                    start = hostTransform.OfPoint(start);
                    end = hostTransform.OfPoint(end);
                }

                var line = Line.CreateBound(start, end);
                // The location curve is replaced only when the new line differs within
                // calibration, so an unchanged element reports false.
                if (!ElementExtensions2.IsAlmostEqualTo(line, locationCurve.Curve, calibration, false))
                {
                    locationCurve.Curve = line;
                    changed = true;
                }
            }
            else
            {
                changed = target.ApplyLocation(body, calibration);
            }

            return changed;
        }

        /// <summary>
        /// Places a column from the record's curve; non-column categories return false at once. A
        /// column whose curve leans beyond the threshold while its slanted-column parameter reads 0
        /// is set to 2 and regenerated before placement.
        /// </summary>
        public static bool ApplyConnectorLocation(this FamilyInstance target, ColumnCategories source, Calibration calibration)
        {
            if (!ElementExtensions2.GetSupportedCategories(typeof(ColumnCategories)).Contains((BuiltInCategory)ElementExtensions2.ToLongId(target.Category.Id)))
                return false;

            var curve = ElementExtensions2.GetToleranceResult(source, calibration);
            if (curve == null)
            {
                Logger.LogError(string.Format(StringTable.ColumnCurveMissing(), target.Id, source.Identifier));
                return false;
            }

            // 1 − dot(direction, Z) measures the lean: 0 for a straight upward curve, growing as
            // it tilts, and 2 for a curve pointing straight down. Example: with threshold 0.01, a
            // direction tilted 10° gives 1 − cos 10° ≈ 0.015 and triggers the switch.
            if (1d - GeometryExtensions.Dot(GeometryExtensions.Direction(curve, 1e-06), Vector3.UnitZ) > calibration.Threshold
                && ElementExtensions2.GetIntParameter(target, BuiltInParameter.SLANTED_COLUMN_TYPE_PARAM) == 0)
            {
                Logger.LogWarning(string.Format(StringTable.ColumnSlantEnabled(), target.Id, source.Identifier));
                target.SetIntegerParameter(BuiltInParameter.SLANTED_COLUMN_TYPE_PARAM, 2);
                target.Document.Regenerate();
            }

            bool changed = false;
            if (target.IsSlantedColumn)
            {
                // Slanted: the curve is set, then the end offsets the element now has are read; if
                // either exceeds tolerance, the source curve is offset by their negatives and
                // applied again so the element lands where the record says.
                changed |= target.ApplyCurveLocation(curve, calibration);
                var offsets = ElementExtensions2.GetSlantedOffsets(target, calibration);
                double startOffset = -offsets.First;
                double endOffset = -offsets.Second;
                if (Math.Abs(startOffset) > calibration.Tolerance || Math.Abs(endOffset) > calibration.Tolerance)
                {
                    target.ApplyCurveLocation((Curve2)ShapeTransforms.Offset(curve, startOffset, endOffset, false, 1e-06), calibration);
                    changed = true;
                }
            }
            else
            {
                // Vertical: the location point keeps its current Z and only takes X and Y from the
                // curve start; the height comes from the level offsets below.
                double z = ElementBuilders.FromInternal(((LocationPoint)target.Location).Point.Z, SpecTypeId.Length);
                changed |= target.ApplyPointLocation(new Point2 { X = curve.Start.X, Y = curve.Start.Y, Z = z }, calibration);

                var baseLevelParameter = target.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                var topLevelParameter = target.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                var baseOffsetParameter = target.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                var topOffsetParameter = target.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                var baseLevel = target.Document.GetElement(baseLevelParameter.AsElementId()) as Level;
                var topLevel = target.Document.GetElement(topLevelParameter.AsElementId()) as Level;
                // Current base and top heights are level elevation plus offset, converted with
                // FromInternal for comparison with the curve Z values.
                double baseElevation = ElementBuilders.FromInternal(baseLevel.ProjectElevation + baseOffsetParameter.AsDouble(), SpecTypeId.Length);
                double topElevation = ElementBuilders.FromInternal(topLevel.ProjectElevation + topOffsetParameter.AsDouble(), SpecTypeId.Length);

                if (Math.Abs(baseElevation - curve.Start.Z) > calibration.Tolerance)
                {
                    // New offset is the curve Z passed through ToInternal minus the level's
                    // elevation. Example: curve start at 12 and base level at 10, both internal,
                    // give a base offset of 2.
                    target.SetDoubleParameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, ElementBuilders.ToInternal(curve.Start.Z, SpecTypeId.Length) - baseLevel.ProjectElevation, false);
                    changed = true;
                }
                if (Math.Abs(topElevation - curve.End.Z) > calibration.Tolerance)
                {
                    target.SetDoubleParameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, ElementBuilders.ToInternal(curve.End.Z, SpecTypeId.Length) - topLevel.ProjectElevation, false);
                    changed = true;
                }
            }

            // Rotation is applied last, after the location, and ORed in so a change in either
            // makes the result true.
            changed |= target.ApplyRotation(source, calibration);
            return changed;
        }

        /// <summary>
        /// Places a framing-type instance along its record curve and matches its rotation. Rotation
        /// defaults to 0 with a warning when the target is not a MaterialSpec, and the
        /// justification parameter is forced from 1 to 0 before placement.
        /// </summary>
        public static bool ApplyRotatedSymbolLocation(this FamilyInstance target, ILinkSource source, Calibration calibration)
        {
            if (!ElementExtensions2.GetSupportedCategories(typeof(ILinkSource)).Contains((BuiltInCategory)ElementExtensions2.ToLongId(target.Category.Id)))
                return false;

            double rotation = 0d;
            if (source.Target is MaterialSpec spec)
                rotation = spec.Rotation;
            else
                Logger.LogWarning(string.Format(StringTable.TargetSpecMissing(), source.Guid));

            if (ElementExtensions2.GetIntParameter(target, BeamJustificationParameter) == 1)
            {
                Logger.LogWarning(string.Format(StringTable.BeamJustificationReset(), target.Id));
                target.SetIntegerParameter(BeamJustificationParameter, 0);
                target.Document.Regenerate();
            }

            // Regenerating after the curve is set lets GetLocationRotation read the updated
            // orientation.
            bool changed = target.ApplyCurveLocation(source.Source, calibration);
            target.Document.Regenerate();

            double delta = ElementExtensions2.GetLocationRotation(target, calibration) - rotation;
            if (Math.Abs(delta) > calibration.Threshold)
            {
                // The difference between current and wanted rotation is added to the
                // bend-direction angle and wrapped into [-π, π]. Example: current rotation 0.3,
                // wanted 0.1 and angle 0.5 give delta 0.2 and a new angle of 0.7.
                double angle = NormalizeAngle(ElementExtensions2.GetDoubleBuiltInParameter(target, BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, true) + delta);
                changed |= target.SetDoubleParameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, angle, true);
                target.Document.Regenerate();
            }

            // The final curve is computed from both record and element after the rotation change
            // and applied once more.
            var curve = ElementExtensions2.GetFamilyInstanceCurve(source, target, calibration);
            changed |= target.ApplyCurveLocation(curve, calibration);
            return changed;
        }

        /// <summary>
        /// Places a vertical beam-spec record as a point-based instance: X/Y go to the curve end,
        /// the offset from the level to the curve top, and the length parameter to the curve
        /// height. Curves that are not line segments or not vertical within the threshold return
        /// false.
        /// </summary>
        public static bool ApplyPointPlacement(this FamilyInstance target, BeamSpec source, Calibration calibration)
        {
            var curve = source.Curve as LineSegment;
            if (curve == null)
                return false;

            // Abs makes upward and downward curves both count as vertical.
            if (1d - Math.Abs(GeometryExtensions.Dot(GeometryExtensions.Direction(curve, 1e-06), Vector3.UnitZ)) > calibration.Threshold)
            {
                Logger.LogWarning($"{StringTable.BeamNotVertical()}{ElementExtensions2.ToLongId(target.Id)}");
                return false;
            }

            bool placed = true;
            var end = curve.End;
            var locationPoint = target.Location as LocationPoint;
            var current = locationPoint?.Point == null ? null : ElementBuilders.ToPoint2(locationPoint.Point);
            if (current == null)
                return false;
            var offset = end - current;
            // Z is zeroed so only horizontal drift triggers a move; the instance keeps its current
            // height.
            offset.Z = 0d;
            if (GeometryExtensions.Length(offset) > calibration.Tolerance)
            {
                var point = ElementBuilders.ToRevit(new Point2 { X = end.X, Y = end.Y, Z = current.Z });
                try
                {
                    (target.Location as LocationPoint).Point = point;
                }
                catch (Exception)
                {
                    Logger.LogWarning($"{StringTable.BeamMoveFailed()}{ElementExtensions2.ToLongId(target.Id)}");
                    placed = false;
                }
            }

            var level = target.Document.GetElement(target.LevelId) as Level;
            if (level == null)
            {
                Logger.LogWarning($"{StringTable.BeamLevelMissing()}{ElementExtensions2.ToLongId(target.Id)}");
                return false;
            }

            // Example: curve Z values 3 and 9 with level elevation 2 give top 9, bottom 3, length
            // 6 and offset from level 7.
            double top = curve.Start.Z > curve.End.Z ? curve.Start.Z : curve.End.Z;
            double bottom = curve.Start.Z < curve.End.Z ? curve.Start.Z : curve.End.Z;
            double length = top - bottom;
            double levelElevation = ElementBuilders.FromInternal(level.ProjectElevation, SpecTypeId.Length);
            double offsetFromLevel = top - levelElevation;

            bool applied = true;
            var offsetParameter = target.get_Parameter(PointOffsetParameter);
            if (offsetParameter != null && !offsetParameter.IsReadOnly)
                applied &= offsetParameter.Set(ElementBuilders.ToInternal(offsetFromLevel, SpecTypeId.Length));
            else
                applied = false;

            // The length parameter is looked up by name first; failing that, the first writable
            // double parameter whose name contains the length keyword is used, and the choice is
            // logged.
            var lengthParameter = target.LookupParameter(StringTable.LengthParameterName());
            if (lengthParameter == null)
            {
                lengthParameter = target.Parameters.Cast<Parameter>().FirstOrDefault(l => l.StorageType == StorageType.Double && !l.IsReadOnly && l.Definition.Name.Contains(StringTable.LengthKeyword()));
                if (lengthParameter == null)
                    Logger.LogWarning(StringTable.LengthParameterMissing());
                else
                    Logger.LogWarning(string.Concat(StringTable.LengthParameterFallbackPrefix(), lengthParameter.Definition.Name, StringTable.LengthParameterFallbackSuffix()));
            }

            if (lengthParameter != null && !lengthParameter.IsReadOnly)
                applied &= lengthParameter.Set(ElementBuilders.ToInternal(length, SpecTypeId.Length));
            else
                applied = false;

            // If either the offset or the length could not be set the method returns false, even
            // when the move succeeded.
            if (!applied)
            {
                Logger.LogWarning($"{StringTable.BeamParametersNotSet()}{target.Id}");
                return false;
            }

            // placed starts true, so the result is false only when the move failed and rotation
            // made no change.
            placed |= target.ApplyRotation(source, calibration);
            return placed;
        }

        /// <summary>
        /// Moves a space to the record point with Z taken from the level found for it; when no
        /// level is found the method returns false.
        /// </summary>
        public static bool ApplySpaceLocation(this Space target, SpatialType source, Calibration calibration)
        {
            var level = ElementExtensions2.FindLevelByParameterDescending(target.Document, (LevelSource)source.Point, calibration, true);
            if (level == null)
                return false;

            var point = ArcFactory.CreatePoint(source.Point.X, source.Point.Y, level.Elevation);
            return target.ApplyPointLocation(point, calibration);
        }

        /// <summary>
        /// convert is true, so the record elevation is passed through ToInternal before it is
        /// written.
        /// </summary>
        public static bool ApplyLevelElevation(this Level target, LevelType source, Calibration calibration)
        {
            return target.SetDoubleParameter(BuiltInParameter.LEVEL_ELEV, source.Elevation, true);
        }

        /// <summary>
        /// Grids are never moved here: a mismatched axis is reported as an error, and the method
        /// returns false in every case.
        /// </summary>
        public static bool ValidateGridPlacement(this Grid target, GridType source, Calibration calibration)
        {
            if (!ElementExtensions2.IsAlmostEqualTo(ElementBuilders.ToCurve(source.Axis), target.Curve, calibration, false))
                Logger.LogError(string.Format(StringTable.GridAxisMismatch(), target.Id, source.Identifier));
            return false;
        }

        /// <summary>
        /// Writes only when the location curve is writable and differs within calibration; returns
        /// true exactly when a write happened.
        /// </summary>
        public static bool ApplyCurveLocation(this Element target, Curve2 source, Calibration calibration)
        {
            if (target.Location is LocationCurve lc && !lc.IsReadOnly)
            {
                var curve = ElementBuilders.ToCurve(source);
                if (!ElementExtensions2.IsAlmostEqualTo(lc.Curve, curve, calibration, false))
                {
                    lc.Curve = curve;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Point counterpart: compares with IsAlmostEqualTo at the calibration tolerance and writes
        /// only on a difference.
        /// </summary>
        public static bool ApplyPointLocation(this Element target, Point2 source, Calibration calibration)
        {
            if (target.Location is LocationPoint lp && !lp.IsReadOnly)
            {
                var point = ElementBuilders.ToRevit(source);
                if (!lp.Point.IsAlmostEqualTo(point, calibration.Tolerance))
                {
                    lp.Point = point;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This path does not move host objects; the call warns and returns false.
        /// </summary>
        public static bool LogHostObjectUnsupported(this HostObject target, ILinkDetail source, Calibration calibration)
        {
            Logger.LogWarning(string.Format(StringTable.HostObjectLocationUnsupported(), target.Id, source.Guid));
            return false;
        }

        /// <summary>
        /// Errors are suppressed for families, element types, materials, views and their subclasses
        /// listed in ExcludedTypes; the result is false either way.
        /// </summary>
        private static bool LogUnsupportedLocation(this Element target, LevelSource source, Calibration calibration)
        {
            var elementType = target.GetType();
            if (ExcludedTypes.All(l => !l.IsAssignableFrom(elementType)))
                Logger.LogError(string.Format(StringTable.LocationTypeUnsupported(), source.GetType(), target.Id));
            return false;
        }

        private static bool LogUnsupportedData(this Element target, IProperties source, Calibration calibration)
        {
            var elementType = target.GetType();
            if (ExcludedTypes.All(l => !l.IsAssignableFrom(elementType)))
                Logger.LogError(string.Format(StringTable.LocationDataUnsupported(), target.GetType(), source.GetType(), target.Id, source.Guid));
            return false;
        }

        /// <summary>
        /// The work is done by the location dispatcher with the record as source; null arguments
        /// give false.
        /// </summary>
        public static bool ApplyRecordTags(this Element target, IProperties source, Calibration calibration)
        {
            if (target == null || source == null)
                return false;

            return target.ApplyLocation(source, calibration);
        }

        /// <summary>
        /// First tries the type pairs that have a dedicated method, then falls through to the same
        /// generic switch used by ApplyLocationData; a FamilyInstance whose source matches none of
        /// its cases also reaches that switch. Case order matters where a source implements several
        /// of these types.
        /// </summary>
        private static bool ApplyLocation(this Element target, object source, Calibration calibration)
        {
            if (target is FamilyInstance instance)
            {
                switch (source)
                {
                    case ModelGroup group: return instance.ApplyFamilyInstanceLocation(group, calibration);
                    case ColumnCategories columns: return instance.ApplyConnectorLocation(columns, calibration);
                    case BeamSpec beam: return instance.ApplyPointPlacement(beam, calibration);
                    case ILinkSource link: return instance.ApplyRotatedSymbolLocation(link, calibration);
                    case IExportSet exportSet: return instance.ApplyLocationData(exportSet, calibration);
                }
            }
            else if (target is Space space && source is SpatialType spatialType)
                return space.ApplySpaceLocation(spatialType, calibration);
            else if (target is Level level && source is LevelType levelType)
                return level.ApplyLevelElevation(levelType, calibration);
            else if (target is Grid grid && source is GridType gridType)
                return grid.ValidateGridPlacement(gridType, calibration);
            else if (target is HostObject hostObject && source is ILinkDetail linkDetail)
                return hostObject.LogHostObjectUnsupported(linkDetail, calibration);

            switch (source)
            {
                case IExportSet exportSet: return target.ApplyLocationData(exportSet, calibration);
                case Curve2 curve: return target.ApplyCurveLocation(curve, calibration);
                case Point2 point: return target.ApplyPointLocation(point, calibration);
                case LevelSource levelSource: return target.LogUnsupportedLocation(levelSource, calibration);
                case IProperties record: return target.LogUnsupportedData(record, calibration);
                default: return false;
            }
        }

        /// <summary>
        /// Moves a family instance to a point and turns it toward the given X direction. The move
        /// happens only when the point is farther than tolerance, and for hosted instances the
        /// point is first checked or projected against the host. Returns true when the element
        /// moved or rotated.
        /// </summary>
        private static bool PlaceFamilyInstance(this FamilyInstance target, Point2 point, Window2 directions, Calibration calibration)
        {
            var lp = target.Location as LocationPoint;
            if (lp == null)
                return false;

            bool changed = false;
            var origin = ElementBuilders.ToRevit(point);

            if (lp.Point.DistanceTo(origin) > calibration.Tolerance)
            {
                // No host, or a level host, needs no projection, and the point is used as given.
                if (target.Host != null && !(target.Host is Level))
                {
                    if (target.HostFace == null)
                    {
                        // A host without a face only has the point checked against its solids,
                        // with a warning when it falls in none of them; the point is still used
                        // unchanged.
                        var solids = ElementExtensions2.GetSolids(target.Host, new Options(), null);
                        if (solids != null && solids.All(l => !ElementExtensions2.ContainsPoint(l, origin, calibration.Tolerance)))
                            Logger.LogWarning($"{StringTable.PointInsideHostSolid()}{ElementExtensions2.ToLongId(target.Id)}");
                    }
                    else if (target.Host is ReferencePlane rp)
                    {
                        var plane = rp.GetPlane();
                        // A point fails against a reference plane when it is farther than
                        // tolerance from the plane origin and the direction to it has a normal
                        // component above the threshold; a point near the origin or lying along
                        // the plane passes.
                        if (plane.Origin.DistanceTo(origin) > calibration.Tolerance
                            && Math.Abs((plane.Origin - origin).Normalize().DotProduct(plane.Normal)) > calibration.Threshold)
                        {
                            Logger.LogError($"{StringTable.ReferencePlaneProjectionFailed()}{ElementExtensions2.ToLongId(target.Id)}");
                            return false;
                        }
                    }
                    else
                    {
                        Transform linkTransform = null;
                        Element host = target.Host;
                        Reference hostFace = target.HostFace;
                        // For a link host the real host is the linked element, the reference is
                        // turned into one inside the link, and the point is moved into link
                        // coordinates.
                        if (target.Host is RevitLinkInstance rli)
                        {
                            host = rli.GetLinkDocument().GetElement(target.HostFace.LinkedElementId);
                            hostFace = target.HostFace.CreateReferenceInLink();
                            linkTransform = rli.GetTotalTransform();
                            origin = linkTransform.Inverse.OfPoint(origin);
                        }

                        var face = host.GetGeometryObjectFromReference(hostFace) as Face;

                        var projectOrigin = origin;
                        Transform projectTransform = null;
                        // Unmodified family instance hosts expose face geometry in family
                        // coordinates, so the point takes one more inverse transform before
                        // projecting.
                        if (host is FamilyInstance fi && !fi.HasModifiedGeometry())
                        {
                            projectTransform = fi.GetTotalTransform();
                            projectOrigin = projectTransform.Inverse.OfPoint(origin);
                        }
                        var iResult = face?.Project(projectOrigin);

                        if (iResult == null)
                        {
                            Logger.LogError($"{StringTable.FaceProjectionFailed()}{ElementExtensions2.ToLongId(target.Id)}");
                            return false;
                        }

                        // The projected point is mapped back through the family transform first
                        // and the link transform second, undoing the two steps in reverse order.
                        origin = iResult.XYZPoint;
                        if (projectTransform != null)
                            origin = projectTransform.OfPoint(origin);
                        if (linkTransform != null)
                            origin = linkTransform.OfPoint(origin);

                        if (iResult.Distance > calibration.Tolerance)
                            Logger.LogWarning($"{StringTable.FaceProjectionDistance()}{ElementExtensions2.ToLongId(target.Id)}");
                    }
                }

                lp.Point = origin;
                changed = true;
            }

            // Rotation happens only when a BasisX is given and differs from the current X axis
            // beyond the threshold.
            if (directions?.BasisX != null)
            {
                var transform = target.GetTotalTransform();
                var normalizedRotation = ElementBuilders.ToRevit(directions.BasisX).Normalize();
                if (1d - Math.Abs(transform.BasisX.DotProduct(normalizedRotation)) > calibration.Threshold)
                {
                    XYZ currentAxis; XYZ orientDirection;
                    // One-level-based hosted families measure rotation about their Y axis; all
                    // others use Z. A requested axis that disagrees with the current one only
                    // gives a warning.
                    if (target.Document.GetElement(target.GetTypeId()) is FamilySymbol familySymbol
                        && familySymbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBasedHosted)
                    {
                        currentAxis = transform.BasisY;
                        orientDirection = ElementBuilders.ToRevit(directions.BasisY).Normalize();
                    }
                    else
                    {
                        currentAxis = transform.BasisZ;
                        orientDirection = ElementBuilders.ToRevit(directions.BasisZ).Normalize();
                    }

                    if (1d - Math.Abs(currentAxis.DotProduct(orientDirection)) > calibration.Threshold)
                        Logger.LogWarning($"{StringTable.OrientationInvalid()}{ElementExtensions2.ToLongId(target.Id)}");

                    // The angle is measured about the chosen axis, but the rotation line runs
                    // along the current BasisZ through the origin, which may be the new point.
                    var angle = transform.BasisX.AngleOnPlaneTo(normalizedRotation, currentAxis);
                    if (Math.Abs(angle) > calibration.Threshold)
                    {
                        ElementTransformUtils.RotateElement(target.Document, target.Id, Line.CreateBound(origin, origin + transform.BasisZ), angle);
                        changed = true;
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Matches the instance's section rotation to the target's MaterialSpec rotation, using 0
        /// when absent. When the bend-direction angle reads as NaN the element is rotated about its
        /// record curve by the wrapped negative delta; otherwise the delta is added to that angle.
        /// </summary>
        private static bool ApplyRotation(this FamilyInstance target, ILinkSource source, Calibration calibration)
        {
            bool changed = false;
            double rotation = 0d;
            if (source.Target is MaterialSpec spec)
                rotation = spec.Rotation;
            else
                Logger.LogWarning(string.Format(StringTable.TargetSpecMissing(), source.Guid));

            double delta = ElementExtensions2.GetSectionRotation(target, calibration) - rotation;
            if (Math.Abs(delta) > calibration.Threshold)
            {
                double current = ElementExtensions2.GetDoubleBuiltInParameter(target, BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, true);
                if (double.IsNaN(current))
                {
                    ElementTransformUtils.RotateElement(target.Document, target.Id, ElementBuilders.ToRevit(ElementExtensions2.GetToleranceResult(source, calibration)), -NormalizeAngle(delta));
                    changed = true;
                }
                else
                {
                    double angle = NormalizeAngle(current + delta);
                    changed |= target.SetDoubleParameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, angle, true);
                }
            }
            return changed;
        }

        /// <summary>
        /// The typed setters share one rule: the parameter must exist, be writable and have the
        /// matching storage type, otherwise false with no write. With convert, the double goes
        /// through ToInternal using the parameter's data type.
        /// </summary>
        public static bool SetDoubleParameter(this Element target, string parameterName, double value, bool convert = true)
        {
            var parameter = target.LookupParameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Double)
            {
                if (convert)
                    value = ElementBuilders.ToInternal(value, parameter.Definition.GetDataType());
                return parameter.Set(value);
            }
            return false;
        }

        public static bool SetDoubleParameter(this Element target, BuiltInParameter parameterName, double value, bool convert = true)
        {
            var parameter = target.get_Parameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Double)
            {
                if (convert)
                    value = ElementBuilders.ToInternal(value, parameter.Definition.GetDataType());
                return parameter.Set(value);
            }
            return false;
        }

        /// <summary>
        /// The integer, string and ElementId setters do no conversion; the value is written as
        /// given.
        /// </summary>
        public static bool SetIntegerParameter(this Element target, string parameterName, int value)
        {
            var parameter = target.LookupParameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Integer)
                return parameter.Set(value);
            return false;
        }

        public static bool SetIntegerParameter(this Element target, BuiltInParameter parameterName, int value)
        {
            var parameter = target.get_Parameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Integer)
                return parameter.Set(value);
            return false;
        }

        public static bool SetStringParameter(this Element target, string parameterName, string value)
        {
            var parameter = target.LookupParameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.String)
                return parameter.Set(value);
            return false;
        }

        public static bool SetStringParameter(this Element target, BuiltInParameter parameterName, string value)
        {
            var parameter = target.get_Parameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.String)
                return parameter.Set(value);
            return false;
        }

        public static bool SetElementIdParameter(this Element target, string parameterName, ElementId value)
        {
            var parameter = target.LookupParameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.ElementId)
                return parameter.Set(value);
            return false;
        }

        public static bool SetElementIdParameter(this Element target, BuiltInParameter parameterName, ElementId value)
        {
            var parameter = target.get_Parameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.ElementId)
                return parameter.Set(value);
            return false;
        }

        /// <summary>
        /// Converts an arbitrary object to the parameter's storage type and writes it, returning
        /// Set's result, or false when no conversion applies. The workset parameter is a special
        /// case whose value is a workset name looked up in the document.
        /// </summary>
        public static bool SetParameterValue(this Parameter parameterName, object value, Document document = null)
        {
            if (parameterName == null || parameterName.IsReadOnly)
                return false;
            else if (ElementExtensions2.ToLongId(parameterName.Id) == (long)BuiltInParameter.ELEM_PARTITION_PARAM)
            {
                var name = value as string;
                var workset = ElementExtensions2.FindWorkset(document, name);
                if (workset != null)
                {
                    // The workset parameter stores the workset's integer id.
                    return parameterName.Set(workset.Id.IntegerValue);
                }
                else
                {
                    Logger.LogWarning(StringTable.WorksetNotFound());
                    return false;
                }
            }
            else
            {
                switch (parameterName.StorageType)
                {
                    case StorageType.Double:
                        // NaN marks no usable value: unsupported types, unparsable strings and
                        // failed unit conversion all leave it set and fall through to false.
                        double val = double.NaN;
                        if (value is double)
                            val = (double)value;
                        else if (value is int
                            || value is byte
                            || value is float
                            || value is long)
                            val = Convert.ToDouble(value);
                        else if (value is bool)
                        {
                            if ((bool)value)
                                val = 1;
                            else
                                val = 0;
                        }
                        else if (value is string)
                        {
                            // double.TryParse without a culture uses the current culture, so
                            // decimal separators follow the machine's settings.
                            if (!double.TryParse((string)value, out val))
                                val = double.NaN;
                        }

                        if (!double.IsNaN(val))
                        {
                            try
                            {
                                val = ElementBuilders.ToInternal(val, parameterName.Definition.GetDataType());
                            }
                            catch
                            {
                                val = double.NaN;
                            }

                            if (!double.IsNaN(val))
                            {
                                // Bend-direction angles are wrapped into [-π, π] after unit
                                // conversion.
                                if (ElementExtensions2.ToLongId(parameterName.Id) == (long)BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE)
                                    val = NormalizeAngle(val);
                                return parameterName.Set(val);
                            }
                        }
                        break;
                    case StorageType.ElementId:
                        // Strings and other objects become ids only when their text parses as an
                        // int; long values go through the long factory.
                        ElementId idValue = null;
                        if (value is int)
                            idValue = DefinitionFactory.CreateElementId((int)value);
                        else if (value is long)
                            idValue = DefinitionFactory.CreateElementId((long)value);
                        else if (value is string)
                        {
                            var s = (string)value;
                            if (int.TryParse(s, out int i))
                                idValue = DefinitionFactory.CreateElementId(i);
                        }
                        else if (value is IProperties)
                            idValue = ElementExtensions2.GetElementId(value as IProperties);
                        else if (value != null)
                        {
                            var s = value.ToString();
                            if (int.TryParse(s, out int i))
                                idValue = DefinitionFactory.CreateElementId(i);
                        }
                        if (idValue != null)
                        {
                            // InvalidElementId is accepted, so a reference can be cleared; other
                            // ids are accepted unchecked when no document is given, and otherwise
                            // only when the document contains that element.
                            bool check = false;
                            if (idValue == ElementId.InvalidElementId)
                                check = true;
                            if (!check)
                            {
                                if (document == null)
                                    check = true;
                                else
                                {
                                    var elementReference = document.GetElement(idValue);
                                    check = elementReference != null;
                                }
                            }
                            if (check)
                                return parameterName.Set(idValue);
                        }
                        break;
                    case StorageType.Integer:
                        // Other numeric types are narrowed with Convert.ToInt32, which rounds
                        // fractional values to the nearest integer with ties to even and throws on
                        // overflow.
                        if (value is int intValue)
                            return parameterName.Set(intValue);
                        else if (value is sbyte
                            || value is byte
                            || value is short
                            || value is ushort
                            || value is uint
                            || value is long
                            || value is ulong
                            || value is float
                            || value is double
                            || value is decimal)
                            return parameterName.Set(Convert.ToInt32(value));
                        else if (value is bool boolValue)
                        {
                            // Booleans are accepted only for Yes/No parameters.
                            if (ElementExtensions2.IsYesNoParameter(parameterName))
                                return parameterName.Set((boolValue) ? 1 : 0);
                        }
                        else if (value is string)
                        {
                            var intService = (string)value;
                            if (int.TryParse(intService, out int i))
                                return parameterName.Set(i);
                            else if (ElementExtensions2.IsYesNoParameter(parameterName))
                            {
                                if (bool.TryParse(intService, out bool b))
                                    return parameterName.Set((b) ? 1 : 0);
                            }

                            // Last resort for string input on a parameter that has a value and no
                            // data type: search for the integer whose display string equals the
                            // text.
                            if (parameterName.HasValue && ElementExtensions2.GetDataTypeOrNull(parameterName.Definition) == null)
                            {
                                var stringOldValue = parameterName.AsValueString();

                                if (stringOldValue == intService)
                                {
                                    break;
                                }

                                var intOldValue = parameterName.AsInteger();
                                var intTryValue = 0;
                                var intPreviousValue = (string)null;

                                // Tries 0, 1, 2 and so on, skipping the current value, reading the
                                // display string after each Set and returning true on a match. The
                                // loop stops when a Set leaves the display unchanged from the
                                // previous try or throws, and the original value is then restored.
                                // Example: from current value 0, a wanted text shown at 2 means 1
                                // then 2 are tried, and the method returns true leaving 2.
                                while (intPreviousValue != stringOldValue)
                                {
                                    if (intTryValue == intOldValue)
                                    {
                                        intTryValue++;
                                        continue;
                                    }

                                    try
                                    {
                                        intPreviousValue = stringOldValue;
                                        parameterName.Set(intTryValue);
                                        stringOldValue = parameterName.AsValueString();

                                        if (stringOldValue == intService) return true;

                                        intTryValue++;
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }

                                return parameterName.Set(intOldValue);
                            }
                        }
                        else if (value is System.Drawing.Color valueColor)
                        {
                            // Packs the colour as R | G<<8 | B<<16. Example: pure red (255,0,0)
                            // gives 255, and pure blue (0,0,255) gives 16711680.
                            return parameterName.Set((valueColor.R | valueColor.G << 8 | valueColor.B << 16));
                        }
                        break;
                    case StorageType.String:
                        // String storage takes anything: null is written as null text, and other
                        // objects as their ToString.
                        if (value == null)
                            return parameterName.Set(value as string);
                        else if (value is string stringValue)
                            return parameterName.Set(stringValue);
                        else
                            return parameterName.Set(value.ToString());
                }
            }

            return false;
        }

        /// <summary>
        /// Every parameter with that name is written, not just the first; the result is true if any
        /// one write succeeded.
        /// </summary>
        public static bool SetParameterValueByName(this Element target, string parameterName, object value)
        {
            bool returnValue = false;
            foreach (Parameter p in target.Parameters)
            {
                if (p.Definition.Name == parameterName) returnValue |= p.SetParameterValue(value, target.Document);
            }
            return returnValue;
        }

        /// <summary>
        /// Same as the single-name form, matching against a list of names; each matching parameter
        /// is written once even when it matches several names.
        /// </summary>
        public static bool SetParameterValueByNames(this Element target, IEnumerable<string> parameterNames, object value)
        {
            bool returnValue = false;
            foreach (Parameter p in target.Parameters)
            {
                if (parameterNames.Any(l => p.Definition.Name == l))
                    returnValue |= p.SetParameterValue(value, target.Document);
            }
            return returnValue;
        }

        /// <summary>
        /// Fills a record's mapped properties from an element: the instance's parameters are
        /// searched first, and the type's only for properties still unresolved. Nothing happens
        /// without a config that has entities.
        /// </summary>
        public static void ApplyPropertyMappings(this IDescribable target, Element source, ModelConfig config = null)
        {
            if (target == null || config == null || config.Entities == null || config.Entities.Count == 0 || source == null)
                return;

            var targetType = target.GetType();
            var properties = MappingResolver.GetMappedProperties(targetType);
            if (properties == null || properties.Count() == 0)
                return;

            var type = source.Document.GetElement(source.GetTypeId());
            foreach (var property in properties)
            {
                var names = MappingResolver.GetParameterNames(config, targetType, property.Name, false);
                if (names != null && target.ApplyPropertyFromFirstParameter(property, source, names))
                    continue;

                if (type == null)
                    continue;

                names = MappingResolver.GetParameterNames(config, targetType, property.Name, true);
                if (names != null)
                    target.ApplyPropertyFromFirstParameter(property, type, names);
            }
        }

        /// <summary>
        /// Names are tried in order and the first existing parameter wins; true means a parameter
        /// was found and handed to the writer, not that the property changed.
        /// </summary>
        public static bool ApplyPropertyFromFirstParameter(this IDescribable target, PropertyInfo property, Element source, IEnumerable<string> parameterNames)
        {
            if (target == null || source == null || parameterNames == null)
                return false;

            foreach (var parameterName in parameterNames)
            {
                var parameter = source.LookupParameter(parameterName);
                if (parameter != null)
                {
                    target.WriteMappedPropertyValue(property, parameter);
                    return true;
                }
            }
            return false;
        }

        public static void WriteMappedPropertyValue(this IDescribable target, PropertyInfo property, Parameter parameter)
        {
            if (target == null || property == null || parameter == null)
                return;

            var propertyType = property.PropertyType;
            // Enum values are matched by words: the parameter text is lowercased and split on
            // spaces, and an enum name matches when its count of capitals equals the word count
            // and its lowercased name contains every word. Example: Very High gives very and high,
            // which match VeryHigh with its two capitals. The first match in Enum.GetValues order
            // is taken; no match leaves the property unchanged.
            if (propertyType.IsEnum)
            {
                string text = parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
                var words = text.ToLower().Split(' ');
                foreach (var enumValue in Enum.GetValues(propertyType))
                {
                    var enumName = enumValue.ToString();
                    var lowerName = enumName.ToLower();
                    if (enumName.Count(char.IsUpper) == words.Length && words.All(l => lowerName.Contains(l)))
                    {
                        property.SetValue(target, enumValue);
                        break;
                    }
                }
            }
            else if (propertyType == typeof(string))
            {
                if (parameter.StorageType == StorageType.String)
                    property.SetValue(target, parameter.AsString());
                else
                    property.SetValue(target, parameter.AsValueString());
            }
            else if (propertyType == typeof(double))
            {
                // Doubles are converted with FromInternal using the parameter's data type.
                double value = ElementBuilders.FromInternal(parameter.AsDouble(), parameter.Definition.GetDataType());
                property.SetValue(target, value);
            }
            else if (propertyType == typeof(int) || propertyType == typeof(short) || propertyType == typeof(long))
            {
                if (parameter.StorageType == StorageType.ElementId)
                    property.SetValue(target, parameter.AsElementId());
                else
                    property.SetValue(target, parameter.AsInteger());
            }
            else if (propertyType == typeof(bool))
            {
                // Only the exact integer 1 maps to true.
                property.SetValue(target, parameter.AsInteger() == 1);
            }
        }

        /// <summary>
        /// Joins the record's tags with the separator into a writable text parameter; an empty or
        /// null tag set writes null and clears it. The parameter is written only when the text
        /// differs.
        /// </summary>
        public static void WriteTagsToParameter(this Element target, IProperties source, string parameterName)
        {
            if (source == null || target == null || string.IsNullOrEmpty(parameterName))
                return;

            var parameter = target.LookupParameter(parameterName);
            if (parameter == null || parameter.IsReadOnly || parameter.StorageType != StorageType.String)
                return;

            string value = null;
            if (source.Tags != null && source.Tags.Count != 0)
                value = string.Join(StringTable.TagSeparator(), source.Tags);

            if (value != parameter.AsString())
                parameter.Set(value);
        }

        /// <summary>
        /// Adds each separated piece of the parameter text to the record's tag set while keeping
        /// existing tags; StringSplitOptions.None keeps empty pieces, and the set drops duplicates.
        /// </summary>
        public static void ReadTagsFromParameter(this IProperties target, Element source, string parameterName)
        {
            if (target == null || source == null || string.IsNullOrEmpty(parameterName))
                return;

            var parameter = source.LookupParameter(parameterName);
            if (parameter == null || parameter.StorageType != StorageType.String)
                return;

            var value = parameter.AsString();
            if (string.IsNullOrEmpty(value))
                return;

            if (target.Tags == null)
                target.Tags = new HashSet<string>();

            foreach (var tag in value.Split(new string[] { StringTable.TagSeparator() }, StringSplitOptions.None))
                target.Tags.Add(tag);
        }

        /// <summary>
        /// Order shared by the Apply*TypeParameter methods: a type name in the record's options is
        /// tried first, then a lookup from the record itself; an unresolved family symbol is
        /// logged.
        /// </summary>
        public static bool ApplyFamilySymbolParameter(this FamilyInstance target, ILinkSource source, Calibration calibration)
        {
            if (target.TryApplyTypeByName(source, calibration))
                return true;

            var symbol = ElementExtensions2.FindFamilySymbol(source, target.Document, calibration);
            if (symbol == null)
            {
                FamilyElementHelpers.LogItemTypeName(source);
                return false;
            }
            return target.SetElementIdParameter(BuiltInParameter.ELEM_TYPE_PARAM, symbol.Id);
        }

        public static bool ApplyHostTypeParameter(this HostObject target, ILinkDetail source, Calibration calibration)
        {
            if (target.TryApplyTypeByName(source, calibration))
                return true;

            // The type is written only when it differs from the current type.
            var hostObjAttributes = ElementExtensions2.ResolveElementType(source, target.Document, calibration) as HostObjAttributes;
            if (hostObjAttributes != null && ElementExtensions2.ToLongId(hostObjAttributes.Id) != ElementExtensions2.ToLongId(target.GetTypeId()))
                return target.SetElementIdParameter(BuiltInParameter.ELEM_TYPE_PARAM, hostObjAttributes.Id);
            return false;
        }

        public static bool ApplyElementTypeParameter(this Element target, IExportSet source, Calibration calibration)
        {
            if (target.TryApplyTypeByName(source, calibration))
                return true;

            var type = ElementExtensions2.FindElementType(source, target.Document, calibration);
            if (type != null)
            {
                // Exceptions from the type change are swallowed and reported as false.
                try
                {
                    return target.SetElementIdParameter(BuiltInParameter.ELEM_TYPE_PARAM, type.Id);
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Families and element types have no type to set, so they return false before any lookup.
        /// </summary>
        public static bool ApplyRecordTypeParameter(this Element target, IProperties source, Calibration calibration)
        {
            var elementType = target.GetType();
            if (elementType == typeof(Family) || typeof(ElementType).IsAssignableFrom(elementType))
                return false;
            if (target.TryApplyTypeByName(source, calibration))
                return true;

            var doc = target.Document;
            var type = ElementExtensions2.ResolveElementType(source, doc, calibration);
            if (type == null)
            {
                Logger.LogWarning(string.Format(StringTable.ElementTypeNotFound(), target.Id, source.Guid));
                return false;
            }
            return target.SetElementIdParameter(BuiltInParameter.ELEM_TYPE_PARAM, type.Id);
        }

        /// <summary>
        /// Picks the type setter by element and record kinds; the more specific pairs are tested
        /// before the IExportSet and generic fallbacks.
        /// </summary>
        public static bool ApplyRecordType(this Element target, IProperties source, Calibration calibration)
        {
            if (target is FamilyInstance instance && source is ILinkSource link)
                return instance.ApplyFamilySymbolParameter(link, calibration);
            if (target is HostObject hostObject && source is ILinkDetail detail)
                return hostObject.ApplyHostTypeParameter(detail, calibration);
            if (source is IExportSet exportSet)
                return target.ApplyElementTypeParameter(exportSet, calibration);
            return target.ApplyRecordTypeParameter(source, calibration);
        }

        private static bool TryApplyTypeByName(this Element target, IProperties source, Calibration calibration)
        {
            // Only elements in built-in categories, which have negative category ids, are
            // considered. The type name comes from the first option with the fixed label and is
            // searched within that one category. The method returns true once a type is found,
            // whatever the parameter write returns.
            if (target?.Category != null && ElementExtensions2.ToLongId(target.Category.Id) < 0L)
            {
                var optionSet = source.Metadata?.FirstOrDefault(l => l is OptionSet) as OptionSet;
                var option = optionSet?.Options?.FirstOrDefault(l => l.Label == StringTable.Text282());
                if (option?.Value is string typeName)
                {
                    var category = (BuiltInCategory)ElementExtensions2.ToLongId(target.Category.Id);
                    var type = ElementExtensions2.FindElementType(target.Document, null, typeName, new[] { category }, calibration);
                    if (type != null)
                    {
                        target.SetElementIdParameter(BuiltInParameter.ELEM_TYPE_PARAM, type.Id);
                        return true;
                    }

                    Logger.LogWarning($"{StringTable.TypeByNameNotFound()}{option.Value}{StringTable.TypeByNameCategory()}{target.Category.Name}{StringTable.TypeByNameElement()}{ElementExtensions2.ToLongId(target.Id)}");
                }
            }
            return false;
        }

        /// <summary>
        /// Both view setters check that the built-in parameter exists and is writable before using
        /// the property setter, and log a separate message for each refusal; an undefined detail
        /// level is rejected up front.
        /// </summary>
        public static bool SetViewDetailLevel(this View target, ViewDetailLevel detailLevel)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.DetailLevelViewNull());
                return false;
            }
            else if (detailLevel == ViewDetailLevel.Undefined)
            {
                Logger.LogWarning(StringTable.DetailLevelUndefined());
                return false;
            }

            var parameter = target.get_Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL);
            if (parameter == null)
            {
                Logger.LogWarning(StringTable.DetailLevelParameterMissing());
                return false;
            }
            else if (parameter.IsReadOnly)
            {
                Logger.LogWarning(StringTable.DetailLevelReadOnly());
                return false;
            }
            else
            {
                target.DetailLevel = detailLevel;
                return true;
            }
        }

        /// <summary>
        /// Appends an increasing counter between two fixed strings until the name is free. Example:
        /// if the name and its counter-1 form both exist, the counter-2 form is used. A warning
        /// reports any rename.
        /// </summary>
        public static void RenameViewUniquely(this View target, string name)
        {
            var doc = target.Document;
            int count = 0;
            var resultName = name;
            while (ElementExtensions2.ViewNameExists(resultName, doc))
            {
                count++;
                resultName = $"{name}{StringTable.ViewNameCounterOpen()}{count}{StringTable.Text241()}";
            }
            target.Name = resultName;

            if (resultName != name)
                Logger.LogWarning($"{StringTable.ViewRenamedPrefix()}{name}{StringTable.ViewRenamedMiddle()}{resultName}{StringTable.ViewRenamedSuffix()}");
        }

        /// <summary>
        /// The scale must be positive; zero and negative values are refused with a warning.
        /// </summary>
        public static bool SetViewScale(this View target, int viewScale)
        {
            if (target == null)
            {
                Logger.LogError(StringTable.ViewScaleViewNull());
                return false;
            }
            else if (viewScale <= 0)
            {
                Logger.LogWarning(StringTable.ViewScaleInvalid());
                return false;
            }
            else
            {
                var parameter = target.get_Parameter(BuiltInParameter.VIEW_SCALE);
                if (parameter == null)
                {
                    Logger.LogWarning(StringTable.ViewScaleParameterMissing());
                    return false;
                }
                else if (parameter.IsReadOnly)
                {
                    Logger.LogWarning(StringTable.ViewScaleReadOnly());
                    return false;
                }
                else
                {
                    target.Scale = viewScale;
                    return true;
                }
            }
        }

        /// <summary>
        /// A null id or -1 (InvalidElementId) means no template and leaves the view untouched; an
        /// id that is not a view template, or an assignment that throws, only logs a warning.
        /// </summary>
        public static void SetViewTemplate(this View target, ElementId viewtemplateId)
        {
            var doc = target.Document;
            if (viewtemplateId != null && ElementExtensions2.ToLongId(viewtemplateId) != -1L)
            {
                var viewTemplate = doc.GetElement(viewtemplateId) as View;
                if (viewTemplate?.IsTemplate != true)
                {
                    Logger.LogWarning($"{StringTable.ViewTemplatePrefix()}{viewtemplateId}{StringTable.ViewTemplateInvalid()}");
                }
                else
                {
                    try
                    {
                        target.ViewTemplateId = viewtemplateId;
                    }
                    catch (Exception)
                    {
                        Logger.LogWarning($"{StringTable.ViewTemplatePrefix()}{viewtemplateId}{StringTable.ViewTemplateFailed()}");
                    }
                }
            }
        }

        /// <summary>
        /// Snaps bases that are almost unit axes onto those axes, then re-orthonormalises if the
        /// result is still not conformal. The repaired transform is used only if it is conformal
        /// and each basis still equals the original within epsilon; otherwise a warning is logged
        /// and the original is returned.
        /// </summary>
        public static Transform EnsureConformalTransform(this Transform target, double epsilonError = 1e-06)
        {
            Transform transform = target;
            if (!transform.IsConformal) transform = transform.MakeValidConformal(epsilonError);
            if (!transform.IsConformal) transform = transform.MakeValidOrthogonal();
            if (!transform.IsConformal || !transform.BasisX.IsAlmostEqualTo(target.BasisX, epsilonError) || !transform.BasisY.IsAlmostEqualTo(target.BasisY, epsilonError) || !transform.BasisZ.IsAlmostEqualTo(target.BasisZ, epsilonError))
            {
                Logger.LogWarning(StringTable.TransformNotConformal());
                return target;
            }
            return transform;
        }

        private static Transform MakeValidConformal(this Transform target, double epsilonError)
        {
            var result = new Transform(target);
            result.BasisX = result.BasisX.MakeValidConformal(epsilonError);
            result.BasisY = result.BasisY.MakeValidConformal(epsilonError);
            result.BasisZ = result.BasisZ.MakeValidConformal(epsilonError);
            return result;
        }

        /// <summary>
        /// A basis within epsilon of a world axis becomes that axis exactly; any other vector is
        /// returned as is.
        /// </summary>
        private static XYZ MakeValidConformal(this XYZ target, double epsilonError)
        {
            if (target.IsAlmostEqualTo(XYZ.BasisX, epsilonError))
                return XYZ.BasisX;
            else if (target.IsAlmostEqualTo(XYZ.BasisY, epsilonError))
                return XYZ.BasisY;
            else if (target.IsAlmostEqualTo(XYZ.BasisZ, epsilonError))
                return XYZ.BasisZ;
            else
                return target;
        }

        /// <summary>
        /// Gram–Schmidt: normalise X, remove X's component from Y and normalise, then Z = X × Y.
        /// Example: X (2,0,0) and Y (1,1,0) give (1,0,0), (0,1,0) and (0,0,1). The origin is kept
        /// and the old BasisZ is not used.
        /// </summary>
        private static Transform MakeValidOrthogonal(this Transform target)
        {
            var X = target.BasisX;
            var Y = target.BasisY;

            X = X.Normalize();
            Y = Y - Y.DotProduct(X) * X;
            Y = Y.Normalize();
            var Z = X.CrossProduct(Y);
            Z = Z.Normalize();

            var result = Transform.Identity;
            result.Origin = target.Origin;
            result.BasisX = X;
            result.BasisY = Y;
            result.BasisZ = Z;
            return result;
        }

        /// <summary>
        /// Entry point for writing a record onto an element. Null arguments and pinned elements are
        /// refused. A type-specific writer is chosen from the element and record kinds, records of
        /// the three unsupported kinds only log, and everything else goes through ApplyRecordData.
        /// </summary>
        public static bool ApplyRecordToElement(this Element target, IProperties source, Calibration calibration, bool applyLocation)
        {
            if (target == null)
            {
                Logger.LogWarning(StringTable.ApplyElementNull());
                return false;
            }
            else if (source == null)
            {
                Logger.LogWarning(StringTable.ApplyDataNull());
                return false;
            }
            else if (target.Pinned)
            {
                Logger.LogError(string.Format(StringTable.ApplyElementPinned(), target.Id));
                return false;
            }

            switch (target)
            {
                case FamilyInstance instance:
                    if (source is ModelGroup group) return instance.ApplyFamilyInstanceRecord(group, calibration, applyLocation);
                    if (source is PlaceRecord placeRecord) return instance.ApplyViewFamilyInstanceRecord(placeRecord, calibration, applyLocation);
                    if (source is ScheduleRecord scheduleRecord) return instance.ApplyFamilyInstanceRecord(scheduleRecord, calibration, applyLocation);
                    // A family instance with any other record kind falls through to the second
                    // switch.
                    break;
                case Material material when source is Position2 position:
                    return material.ApplyMaterialRecord(position, calibration, applyLocation);
                case Pipe pipe when source is Placement2 placement:
                    return pipe.ApplyPipeRecord(placement, calibration, applyLocation);
                case PipeSegment segment when source is Weight weight:
                    return segment.ApplyPipeSegmentRecord(weight, calibration, applyLocation);
                case AssemblyInstance assembly when source is InterceptorRegistry registry:
                    return assembly.ApplyAssemblyRecord(registry, calibration, applyLocation);
            }

            switch (source)
            {
                case App.Paths.Record record: return target.LogUnsupportedRecord(record, calibration, applyLocation);
                case RoofType roofType: return target.LogUnsupportedRecord(roofType, calibration, applyLocation);
                case DefaultType defaultType: return target.LogUnsupportedRecord(defaultType, calibration, applyLocation);
                default: return target.ApplyRecordData(source, calibration, applyLocation);
            }
        }

        /// <summary>
        /// Generic record write: for instances the type is changed first, with a regeneration when
        /// it changed, then parameters are copied, the name set, and the location applied when
        /// requested. The result is true whenever this point is reached.
        /// </summary>
        public static bool ApplyRecordData(this Element target, IProperties source, Calibration calibration, bool applyLocation)
        {
            // ElementIsElementTypeFilter(true) inverts the filter, so it passes elements that are
            // not types.
            bool isInstance = new ElementIsElementTypeFilter(true).PassesFilter(target);
            if (isInstance)
            {
                if (target.ApplyRecordType(source, calibration))
                    target.Document.Regenerate();
            }

            target.CopyElementParameters(source, calibration);

            if (!string.IsNullOrWhiteSpace(source.Name) && target.Name != source.Name)
            {
                // Exceptions from the rename are ignored.
                try
                {
                    target.Name = source.Name;
                }
                catch { }
            }

            if (applyLocation && isInstance)
                target.ApplyRecordTags(source, calibration);

            return true;
        }

        /// <summary>
        /// Group records get the generic write and then the group-specific parameter values; a host
        /// mismatch is logged but does not change the result.
        /// </summary>
        public static bool ApplyFamilyInstanceRecord(this FamilyInstance target, ModelGroup source, Calibration calibration, bool applyLocation)
        {
            if (target == null || source == null)
                return false;

            var proceed = target.ApplyRecordData(source, calibration, applyLocation);
            proceed |= target.ApplyFamilyInstanceParameters(source, calibration);
            target.ValidateHost(source);
            return proceed;
        }

        public static bool ApplyFamilyInstanceRecord(this FamilyInstance target, ScheduleRecord source, Calibration calibration, bool applyLocation)
        {
            // View-specific instances are refused here; ApplyViewFamilyInstanceRecord handles
            // them.
            if (target.ViewSpecific)
            {
                Logger.LogError($"{StringTable.ViewSpecificInstance()}{target.Id}{StringTable.RecordSeparator()}{source.Identifier}");
                return false;
            }

            target.ValidateCategory(source);
            target.ValidateHost(source);
            return target.ApplyRecordData(source, calibration, applyLocation);
        }

        public static bool ApplyViewFamilyInstanceRecord(this FamilyInstance target, PlaceRecord source, Calibration calibration, bool applyLocation)
        {
            // Only view-specific instances with an owner view are accepted; a differing owner view
            // name is just a warning.
            if (!target.ViewSpecific || target.OwnerViewId == null)
            {
                Logger.LogError($"{StringTable.NotViewSpecificInstance()}{target.Id}{StringTable.RecordSeparator()}{source.Identifier}");
                return false;
            }

            target.ValidateCategory(source);
            if (!string.IsNullOrWhiteSpace(source.Label) && (target.Document.GetElement(target.OwnerViewId) as View)?.Name != source.Label)
                Logger.LogWarning($"{StringTable.OwnerViewMismatch()}{target.Id}{StringTable.RecordSeparator()}{source.Identifier}");

            return target.ApplyRecordData(source, calibration, applyLocation);
        }

        /// <summary>
        /// Material records: each contribution is offered to the material, then parameters and name
        /// are written. The result is true in every case.
        /// </summary>
        public static bool ApplyMaterialRecord(this Material target, Position2 source, Calibration calibration, bool applyLocation)
        {
            foreach (var contribution in source.Contributions)
            {
                target.ApplyMaterialLink(contribution);
            }

            target.CopyElementParameters(source, calibration);

            if (!string.IsNullOrWhiteSpace(source.Label) && target.Name != source.Label)
            {
                try
                {
                    target.Name = source.Label;
                }
                catch { }
            }

            return true;
        }

        public static bool ApplyPipeRecord(this Pipe target, Placement2 source, Calibration calibration, bool applyLocation)
        {
            // The first Weight among the style start point's contributions supplies the segment;
            // an existing segment found from the report's summary and title is reused, otherwise
            // one is created.
            var weight = source.Style?.StartPoint?.Contributions?.FirstOrDefault(l => l is Weight) as Weight;
            if (weight != null)
            {
                var report = ObjectCloner.FindProperty<Report>(weight, null);
                if (report != null)
                {
                    var pipeSegment = ElementExtensions2.FindPipeSegment(target.Document, report.Summary, report.Title);
                    if (pipeSegment == null)
                        pipeSegment = ElementBuilders.CreatePipeSegment(weight, target.Document, calibration, null);

                    if (pipeSegment != null)
                    {
                        if (target.SetElementIdParameter(BuiltInParameter.RBS_PIPE_SEGMENT_PARAM, pipeSegment.Id))
                            Logger.LogInfo(string.Concat(StringTable.PipeSegmentPrefix(), pipeSegment.Name, StringTable.PipeSegmentAssigned()));
                        else
                            Logger.LogWarning(string.Concat(StringTable.PipeSegmentPrefix(), pipeSegment.Name, StringTable.PipeSegmentNotAssigned()));
                    }
                }
            }

            return target.ApplyRecordData(source, calibration, applyLocation);
        }

        /// <summary>
        /// Syncs a pipe segment with a Weight record: parameters, name, roughness, description and
        /// size list. A missing report or size list is only logged, and the result is true in every
        /// case.
        /// </summary>
        public static bool ApplyPipeSegmentRecord(this PipeSegment target, Weight source, Calibration calibration, bool applyLocation)
        {
            target.CopyElementParameters(source, calibration);

            if (!string.IsNullOrWhiteSpace(source.Label) && target.Name != source.Label)
                target.Name = source.Label;

            var report = ObjectCloner.FindProperty<Report>(source, null);
            if (report != null)
            {
                var sizeTypeId = SpecTypeId.Length;
                var epsilonError = 1e-09;
                if (Math.Abs(target.Roughness - ElementBuilders.ToInternal(source.Value, sizeTypeId)) > epsilonError)
                    target.Roughness = ElementBuilders.ToInternal(source.Value, sizeTypeId);
                target.Description = report.Notes;

                var mepSizes = report.Items;
                if (mepSizes != null)
                {
                    // ClassifySizes returns whether the sizes are usable and the sizes to use; X,
                    // Y and Z become nominal, inner and outer diameters in the MEPSize constructor
                    // order.
                    var tuple = MappingResolver.ClassifySizes(mepSizes);
                    if (tuple.First)
                    {
                        mepSizes = tuple.Second;
                        var newMEPSizes = new List<MEPSize>();
                        foreach (var mepSize in mepSizes)
                        {
                            newMEPSizes.Add(new MEPSize(
                                ElementBuilders.ToInternal(mepSize.X, sizeTypeId),
                                ElementBuilders.ToInternal(mepSize.Y, sizeTypeId),
                                ElementBuilders.ToInternal(mepSize.Z, sizeTypeId),
                                true, true));
                        }
                        var sizes = target.GetSizes();
                        // sizedict holds existing sizes not yet matched, and whatever remains
                        // after the loop is removed. Example: existing 1 and 2, new 2 with another
                        // inner diameter and 3: 3 is added, 2 replaced and 1 removed.
                        var sizedict = sizes.ToDictionary(s => s.NominalDiameter, s => s);
                        foreach (var newMEPSize in newMEPSizes)
                        {
                            var currentSize = sizes.FirstOrDefault(l => Math.Abs(l.NominalDiameter - newMEPSize.NominalDiameter) <= epsilonError);
                            if (currentSize == null)
                            {
                                target.AddSize(newMEPSize);
                            }
                            else
                            {
                                sizedict.Remove(currentSize.NominalDiameter);
                                if (Math.Abs(currentSize.InnerDiameter - newMEPSize.InnerDiameter) > epsilonError
                                    || Math.Abs(currentSize.OuterDiameter - newMEPSize.OuterDiameter) > epsilonError)
                                {
                                    target.RemoveSize(currentSize.NominalDiameter);
                                    target.AddSize(newMEPSize);
                                }
                            }
                        }
                        foreach (var size in sizedict.Values)
                        {
                            target.RemoveSize(size.NominalDiameter);
                        }
                    }
                    else
                        Logger.LogWarning(StringTable.PipeSizesWithoutInner());
                }
                else
                    Logger.LogInfo(StringTable.PipeSizesMissing());
            }
            else
                Logger.LogInfo(StringTable.PipeReportMissing());

            return true;
        }

        public static bool ApplyAssemblyRecord(this AssemblyInstance target, InterceptorRegistry source, Calibration calibration, bool applyLocation)
        {
            // Members from flattened groups are resolved to element ids; unresolved ones are
            // dropped with a warning, and none resolved at all aborts with an error.
            var members = ElementExtensions2.FlattenGroups(source);
            var memberId = members.Select(l => ElementExtensions2.GetElementId(l)).Where(l => l != null).ToList();

            if (memberId.Count == 0)
            {
                Logger.LogError($"{StringTable.AssemblyNoMembers()}{source.Identifier}");
                return false;
            }
            else if (memberId.Count != members.Count)
            {
                Logger.LogWarning($"{StringTable.AssemblyIncomplete()}{source.Identifier}");
            }

            target.SetMemberIds(memberId);
            target.CopyElementParameters(source, calibration);

            if (string.IsNullOrWhiteSpace(source.Label))
            {
                Logger.LogWarning($"{StringTable.AssemblyNameMissing()}{target.Id}");
            }
            else if (source.Label != target.AssemblyTypeName)
            {
                // The type name is set only when no assembly instance in the document already has
                // that name.
                if (new FilteredElementCollector(target.Document).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>().Any(l => l.Name == source.Label))
                {
                    Logger.LogWarning($"{StringTable.AssemblyNameInUse()}{source.Label}{StringTable.AssemblyNameInUseElement()}{target.Id}");
                }
                else
                    target.AssemblyTypeName = source.Label;
            }

            return true;
        }

        /// <summary>
        /// One of three rejections for record kinds with no element writer; each logs a type
        /// mismatch and returns false.
        /// </summary>
        public static bool LogUnsupportedRecord(this Element target, App.Paths.Record source, Calibration calibration, bool applyLocation)
        {
            FamilyElementHelpers.LogTypeMismatch(source, typeof(ILinkSource));
            return false;
        }

        public static bool LogUnsupportedRecord(this Element target, RoofType source, Calibration calibration, bool applyLocation)
        {
            FamilyElementHelpers.LogTypeMismatch(source, typeof(ILinkDetail));
            return false;
        }

        public static bool LogUnsupportedRecord(this Element target, DefaultType source, Calibration calibration, bool applyLocation)
        {
            FamilyElementHelpers.LogTypeMismatch(source, typeof(ILinkDetail));
            return false;
        }

        /// <summary>
        /// Warns when the instance's host differs from the record's host reference. Host id -1
        /// means no host expected, and a reference plane host also passes; linked hosts compare the
        /// linked element id and the link type name.
        /// </summary>
        private static void ValidateHost(this FamilyInstance target, IProperties source)
        {
            bool success = true;
            var hostReference = MappingResolver.GetHostReference(source);
            long hostId = hostReference.First;

            if (hostId == -1L)
            {
                success = target.Host == null || target.Host is ReferencePlane;
            }
            else if (target.Host == null)
            {
                success = false;
            }
            else if (target.Host is RevitLinkInstance)
            {
                long? linkedId = target.HostFace == null ? (long?)null : ElementExtensions2.ToLongId(target.HostFace.LinkedElementId);
                success = hostId == linkedId
                    && hostReference.Second == (target.Document.GetElement(target.Host.GetTypeId()) as RevitLinkType)?.Name;
            }
            else
            {
                success = hostId == ElementExtensions2.ToLongId(target.Host.Id);
            }

            if (!success)
                Logger.LogWarning($"{StringTable.HostMismatch()}{target.Id}{StringTable.RecordSeparator()}{source.Guid}");
        }

        /// <summary>
        /// Compares the category name with the record header's name; blank headers are not checked.
        /// </summary>
        private static void ValidateCategory(this FamilyInstance target, IExportSet source)
        {
            if (!string.IsNullOrWhiteSpace(source.Header?.Name) && target.Category?.Name != source.Header.Name)
                Logger.LogWarning($"{StringTable.CategoryMismatch()}{target.Id}{StringTable.RecordSeparator()}{source.Guid}");
        }

        /// <summary>
        /// Read by the two location logging methods to keep these element kinds quiet; as a static
        /// field initialiser it is set before the field is first read, wherever it sits in the
        /// class.
        /// </summary>
        private static readonly Type[] ExcludedTypes = new Type[] { typeof(Family), typeof(ElementType), typeof(Material), typeof(View) };
    }
}
