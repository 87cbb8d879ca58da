/*
 * Turns a Revit mullion type into a cached phase-source object, and reads structural section
 * dimensions from family symbols into profile objects. ConvertMullion checks the cache by element
 * Id first. On a miss it finds the type's placed mullions and walks to the collinear one farthest
 * along the run. It takes that mullion's nested MullionType from its geometry, builds the result
 * through CreateMullionSource, then copies the outer type's data onto it before caching it. Each
 * section converter prefers Revit's typed StructuralSection, converting its values from internal
 * units. Otherwise it logs and reads named parameters, treating NaN as a missing value: it zeroes
 * optional dimensions and returns null when a required one is missing.
 */
namespace RevitExtensions {
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure.StructuralSections;

public static partial class ElementBuilders {
    /// <summary>
    /// Builds the result for one mullion type; a null calibration is swapped for the defaults
    /// before any use, so later steps can read calibration.ModelSettings. Returns null when no
    /// placed mullion of the type exists or when its geometry yields no nested MullionType.
    /// </summary>
    public static App.Phases.IPhaseSource ConvertMullion(this Autodesk.Revit.DB.MullionType mullionType, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.String, List<Core.IProperties>> cache = null) {
        MullionContext context;
        context = new MullionContext();
        context.MullionType = mullionType;
        calibration = Settings.OptionsDefaults.GetOrDefault(calibration);
        App.Phases.IPhaseSource result;
        // The cache is keyed by the outer type's element Id. A hit returns before any document
        // query, so repeated calls for one type share a single result object.
        result = ElementExtensions2.GetDictionaryEntry<App.Phases.IPhaseSource>(cache,((Autodesk.Revit.DB.Element)(context.MullionType)).Id);
        if ((result!=null))
        {
            return result;
        }
        Autodesk.Revit.DB.Document document;
        document = ((Autodesk.Revit.DB.Element)(context.MullionType)).Document;
        List<Autodesk.Revit.DB.Mullion> mullions;
        // Collects every FamilyInstance passing IsMullionCandidate, casts it to Mullion and keeps
        // those accepted by MatchesTypeForList. Enumerable.Cast throws on an element that is not a
        // Mullion, so the candidate filter must admit only mullions. The delegate is created once
        // and stored on FilterCache, so later calls reuse it.
        mullions = System.Linq.Enumerable.ToList<Autodesk.Revit.DB.Mullion>(System.Linq.Enumerable.Where<Autodesk.Revit.DB.Mullion>(System.Linq.Enumerable.Cast<Autodesk.Revit.DB.Mullion>(System.Linq.Enumerable.Where<Autodesk.Revit.DB.Element>(new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)),FilterCache.AllMullionsFilter?? (FilterCache.AllMullionsFilter = new System.Func<Autodesk.Revit.DB.Element,System.Boolean>(FilterCache.Instance.IsMullionCandidate)))),new System.Func<Autodesk.Revit.DB.Mullion,System.Boolean>(context.MatchesTypeForList)));
        // A second collector pass uses its own pair of filters to pick the starting mullion. It
        // takes the first match, which can differ from the list above.
        context.Mullion = System.Linq.Enumerable.FirstOrDefault<Autodesk.Revit.DB.Mullion>(System.Linq.Enumerable.Cast<Autodesk.Revit.DB.Mullion>(System.Linq.Enumerable.Where<Autodesk.Revit.DB.Element>(new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)),FilterCache.FirstMullionFilter?? (FilterCache.FirstMullionFilter = new System.Func<Autodesk.Revit.DB.Element,System.Boolean>(FilterCache.Instance.IsFirstMullionCandidate)))),new System.Func<Autodesk.Revit.DB.Mullion,System.Boolean>(context.MatchesTypeForFirst));
        // Without a placed instance there is no geometry to read. The warning names the type's
        // long Id, and nothing is cached, so the next call searches the document again.
        if ((context.Mullion==null))
        {
            AssemblyHooks.Logger.Warn(App.Strings.StringTable.MullionNotFoundMessage() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(context.MullionType)).Id));
            return null;
        }
        Geometry.LineSegment line;
        line = GetMullionLine(context.Mullion);
        Geometry.Vector3 direction;
        // The direction is taken once from the starting line and stays fixed while the loop below
        // moves line forward.
        direction = CurveGeometry.GeometryExtensions.GetDirection(line,1E-06d);
        // Walks along the run: a collinear candidate replaces the current mullion when its start
        // lies ahead of the current start. Example with direction (1,0,0) and current start
        // (0,0,0): a candidate at (2,0,0) gives a dot of 2 > 0 and is taken. A later one at
        // (1,0,0) then gives -1 and is skipped. The loop ends on the collinear mullion whose start
        // lies farthest along the direction, and ties do not switch because the test is strictly
        // greater than zero.
        foreach (Autodesk.Revit.DB.Mullion candidate in mullions)
        {
            Geometry.LineSegment candidateLine;
            candidateLine = GetMullionLine(candidate);
            // Candidates without a line, or off the current line within the 1E-06 tolerance, take
            // no part.
            if (((candidateLine==null) 
                        || (CurveGeometry.GeometryExtensions.IsCollinear(candidateLine,line,1E-06d)==false)))
            {
                continue;
            }
            if ((CurveGeometry.GeometryExtensions.Dot((candidateLine.Start - line.Start),direction)>0))
            {
                context.Mullion = candidate;
                line = candidateLine;
            }
        }
        // Geometry is read at fine detail and without invisible objects, which decides which
        // geometry objects the filter below can see.
        Autodesk.Revit.DB.Options options;
        options = new Autodesk.Revit.DB.Options();
        options.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
        options.IncludeNonVisibleObjects = false;
        Autodesk.Revit.DB.GeometryInstance geometryInstance;
        // The `as` cast leaves null both when no object matches the filter and when the match is
        // not a GeometryInstance.
        geometryInstance = System.Linq.Enumerable.FirstOrDefault<Autodesk.Revit.DB.GeometryObject>(((Autodesk.Revit.DB.Element)(context.Mullion)).get_Geometry(options),FilterCache.GeometryObjectFilter?? (FilterCache.GeometryObjectFilter = new System.Func<Autodesk.Revit.DB.GeometryObject,System.Boolean>(FilterCache.Instance.MatchesGeometryObject))) as Autodesk.Revit.DB.GeometryInstance;
        Autodesk.Revit.DB.MullionType nestedType;
        // The element behind the instance counts only if it is itself a MullionType; anything else
        // leaves nestedType null.
        nestedType = ElementExtensions2.GetInstanceElement(geometryInstance) as Autodesk.Revit.DB.MullionType;
        // result is still null here because a cache hit already returned. Without a nested type it
        // stays null and the method exits below without caching.
        if ((nestedType!=null))
        {
            result = CreateMullionSource(nestedType,calibration);
        }
        if ((result==null))
        {
            return null;
        }
        // Assembly data, parameters and property mappings come from the outer type, not from the
        // nested type the result was built from.
        ElementExtensions.AddElementAssemblyData(result,context.MullionType);
        ElementExtensions.CopyElementParameters(((Core.IProperties)(result)),((Autodesk.Revit.DB.Element)(context.MullionType)),calibration.ModelSettings);
        ElementExtensions.ApplyPropertyMappings(result,context.MullionType,calibration.ModelSettings);
        // This assignment comes after the parameter copy and the mappings, so the outer type's
        // name wins over whatever those steps set.
        result.Name = ((Autodesk.Revit.DB.Element)(context.MullionType)).Name;
        // Stored under the outer type's Id, matching the lookup at the start, so the next call for
        // this type returns at the cache check.
        ElementExtensions.SetDictionaryEntry(cache,((Autodesk.Revit.DB.Element)(context.MullionType)).Id,((Core.IProperties)(result)));
        return result;
    }

    /// <summary>
    /// Reads a welded I-shape and passes its dimensions to CreateIWelded. It returns null when any
    /// of the six main dimensions is missing; the weld distance is optional and ends at 0 when it
    /// cannot be found.
    /// </summary>
    private static App.Phases.FilterSettings ToIWeldedSection(this Autodesk.Revit.DB.FamilySymbol symbol) {
        double height;
        double depth;
        double flangeWidth;
        double thickness;
        double flangeThickness;
        double bottomFlangeThickness;
        double weldDistance;
        StructuralSection structuralSectionObj;
        structuralSectionObj = symbol.GetStructuralSection();
        if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            // From the typed section, depth receives the top flange width and flangeWidth the
            // bottom flange width. These are the argument positions CreateIWelded gets below.
            depth = ConvertFromInternal(addinStructuralSection.TopFlangeWidth,SpecTypeId.SectionDimension);
            flangeWidth = ConvertFromInternal(addinStructuralSection.BottomFlangeWidth,SpecTypeId.SectionDimension);
            thickness = ConvertFromInternal(addinStructuralSection.WebThickness,SpecTypeId.SectionDimension);
            flangeThickness = ConvertFromInternal(addinStructuralSection.TopFlangeThickness,SpecTypeId.SectionDimension);
            bottomFlangeThickness = ConvertFromInternal(addinStructuralSection.BottomFlangeThickness,SpecTypeId.SectionDimension);
            // The typed section supplies no weld value, so zero is set here and the radius
            // fallback below never runs for this branch.
            weldDistance = 0;
        }
        else
        {
            // The fallback is logged at Info level with the symbol's name and long Id, then every
            // value is looked up by a list of candidate parameter names.
            AssemblyHooks.Logger.Info(App.Strings.StringTable.SectionFallbackMessageStart() + ((Autodesk.Revit.DB.Element)(symbol)).Name + App.Strings.StringTable.SectionFallbackMessageId() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(symbol)).Id) + App.Strings.StringTable.SectionFallbackMessageEnd());
            height = ElementExtensions2.GetDoubleParameterByType(symbol,HeightParamNames,DimensionUnitSpecs,true);
            depth = ElementExtensions2.GetDoubleParameterByType(symbol,TopFlangeWidthParamNames,DimensionUnitSpecs,true);
            flangeWidth = ElementExtensions2.GetDoubleParameterByType(symbol,BottomFlangeWidthParamNames,DimensionUnitSpecs,true);
            thickness = ElementExtensions2.GetDoubleParameterByType(symbol,WebThicknessParamNames,DimensionUnitSpecs,true);
            flangeThickness = ElementExtensions2.GetDoubleParameterByType(symbol,TopFlangeThicknessParamNames,DimensionUnitSpecs,true);
            bottomFlangeThickness = ElementExtensions2.GetDoubleParameterByType(symbol,BottomFlangeThicknessParamNames,DimensionUnitSpecs,true);
            weldDistance = ElementExtensions2.GetDoubleParameterByType(symbol,WebFilletParamNames,DimensionUnitSpecs,true);
        }
        // When no web fillet parameter is found, a radius parameter is tried and turned into a
        // weld distance as (radius - thickness / 2) / sqrt(2). Example: radius 10 and thickness 6
        // give (10 - 3) / 1.4142, about 4.95. If either value is missing, the weld distance
        // becomes 0.
        if (double.IsNaN(weldDistance))
        {
            weldDistance = ElementExtensions2.GetDoubleParameterByType(symbol,RadiusParamNames,DimensionUnitSpecs,true);
            if (((double.IsNaN(weldDistance)==false) 
                        && (double.IsNaN(thickness)==false)))
            {
                weldDistance = ((weldDistance - (thickness / 2)) / System.Math.Sqrt(2));
            }
            else
            {
                weldDistance = 0;
            }
        }
        // Only the six main dimensions are checked here; weldDistance has already been replaced
        // when it was NaN.
        if ((((((double.IsNaN(height)==false) 
                    && (double.IsNaN(depth)==false)) 
                    && (double.IsNaN(flangeWidth)==false)) 
                    && (double.IsNaN(thickness)==false)) 
                    && (double.IsNaN(flangeThickness)==false) 
                    && (double.IsNaN(bottomFlangeThickness)==false)))
        {
            return Profiles.PointFactory.CreateIWelded(height,depth,flangeWidth,thickness,flangeThickness,bottomFlangeThickness,weldDistance);
        }
        return null;
    }

    /// <summary>
    /// Reads a rectangular section. Three typed sections give height and width, which go into
    /// height and depth, and the third value is 0. Returns null when height or depth is missing.
    /// </summary>
    private static App.Phases.LowSchedule ToConcreteRectangleSection(this Autodesk.Revit.DB.FamilySymbol symbol) {
        double height;
        double depth;
        double width;
        StructuralSection structuralSectionObj;
        structuralSectionObj = symbol.GetStructuralSection();
        if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionConcreteRectangle))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionConcreteRectangle addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionConcreteRectangle;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            width = 0;
        }
        else if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangularBar))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangularBar addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangularBar;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            width = 0;
        }
        else if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleParameterized))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleParameterized addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleParameterized;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            width = 0;
        }
        else
        {
            // In the parameter fallback, the width-named parameters fill depth and the depth-named
            // parameters fill width, matching the argument order of CreateRectangle.
            AssemblyHooks.Logger.Info(App.Strings.StringTable.SectionFallbackMessageStart() + ((Autodesk.Revit.DB.Element)(symbol)).Name + App.Strings.StringTable.SectionFallbackMessageId() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(symbol)).Id) + App.Strings.StringTable.SectionFallbackMessageEnd());
            height = ElementExtensions2.GetDoubleParameterByType(symbol,HeightParamNames,DimensionUnitSpecs,true);
            depth = ElementExtensions2.GetDoubleParameterByType(symbol,WidthParamNames,DimensionUnitSpecs,true);
            width = ElementExtensions2.GetDoubleParameterByType(symbol,DepthParamNames,DimensionUnitSpecs,true);
        }
        // The third dimension is optional, so a missing one becomes 0 instead of blocking the
        // profile.
        if ((double.IsNaN(width)==true))
        {
            width = 0;
        }
        if (((double.IsNaN(height)==false) 
                    && (double.IsNaN(depth)==false)))
        {
            return Profiles.PointFactory.CreateRectangle(height,depth,width);
        }
        return null;
    }

    /// <summary>
    /// Reads an L-angle. Height, width, web thickness and flange thickness are required, and
    /// missing fillets become 0. Returns null when a required value is missing.
    /// </summary>
    private static App.Phases.BandSettings ToAngleSection(this Autodesk.Revit.DB.FamilySymbol symbol) {
        double height;
        double depth;
        double thickness;
        double flangeThickness;
        double innerFillet;
        double outerFillet;
        StructuralSection structuralSectionObj;
        structuralSectionObj = symbol.GetStructuralSection();
        if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLAngle))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLAngle addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLAngle;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            thickness = ConvertFromInternal(addinStructuralSection.WebThickness,SpecTypeId.SectionDimension);
            flangeThickness = ConvertFromInternal(addinStructuralSection.FlangeThickness,SpecTypeId.SectionDimension);
            innerFillet = ConvertFromInternal(addinStructuralSection.WebFillet,SpecTypeId.SectionDimension);
            outerFillet = ConvertFromInternal(addinStructuralSection.FlangeFillet,SpecTypeId.SectionDimension);
        }
        else if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLProfile))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLProfile addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionLProfile;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            thickness = ConvertFromInternal(addinStructuralSection.WallNominalThickness,SpecTypeId.SectionDimension);
            flangeThickness = ConvertFromInternal(addinStructuralSection.WallNominalThickness,SpecTypeId.SectionDimension);
            innerFillet = ConvertFromInternal(addinStructuralSection.InnerFillet,SpecTypeId.SectionDimension);
            outerFillet = 0;
        }
        else
        {
            // The fallback reads the inner fillet from the leg fillet names and the outer fillet
            // from the flange fillet names.
            AssemblyHooks.Logger.Info(App.Strings.StringTable.SectionFallbackMessageStart() + ((Autodesk.Revit.DB.Element)(symbol)).Name + App.Strings.StringTable.SectionFallbackMessageId() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(symbol)).Id) + App.Strings.StringTable.SectionFallbackMessageEnd());
            height = ElementExtensions2.GetDoubleParameterByType(symbol,HeightParamNames,DimensionUnitSpecs,true);
            depth = ElementExtensions2.GetDoubleParameterByType(symbol,WidthParamNames,DimensionUnitSpecs,true);
            thickness = ElementExtensions2.GetDoubleParameterByType(symbol,WebThicknessParamNames,DimensionUnitSpecs,true);
            flangeThickness = ElementExtensions2.GetDoubleParameterByType(symbol,FlangeThicknessParamNames,DimensionUnitSpecs,true);
            innerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,LegFilletParamNames,DimensionUnitSpecs,true);
            outerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,FlangeFilletParamNames,DimensionUnitSpecs,true);
        }
        // Fillets are optional: NaN from a missing parameter becomes 0, so only the four main
        // dimensions decide whether a profile is built.
        if ((double.IsNaN(innerFillet)==true))
        {
            innerFillet = 0;
        }
        if ((double.IsNaN(outerFillet)==true))
        {
            outerFillet = 0;
        }
        if (((((double.IsNaN(height)==false) 
                    && (double.IsNaN(depth)==false)) 
                    && (double.IsNaN(thickness)==false)) 
                    && (double.IsNaN(flangeThickness)==false)))
        {
            // The two trailing flags are always passed as false from here.
            return Profiles.PointFactory.CreateAngle(height,depth,thickness,flangeThickness,innerFillet,outerFillet,false,false);
        }
        return null;
    }

    /// <summary>
    /// Reads a rectangular hollow section. Height, width and wall thickness are required, and the
    /// outer and inner fillets fall back to 0. Returns null when a required value is missing.
    /// </summary>
    private static App.Phases.RangeSettings ToHssSection(this Autodesk.Revit.DB.FamilySymbol symbol) {
        double height;
        double depth;
        double thickness;
        double outerFillet;
        double innerFillet;
        StructuralSection structuralSectionObj;
        structuralSectionObj = symbol.GetStructuralSection();
        if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleHSS))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleHSS addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangleHSS;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            // The nominal wall thickness is the only thickness passed on, so CreateHss gets one
            // value for all walls.
            thickness = ConvertFromInternal(addinStructuralSection.WallNominalThickness,SpecTypeId.SectionDimension);
            outerFillet = ConvertFromInternal(addinStructuralSection.OuterFillet,SpecTypeId.SectionDimension);
            innerFillet = ConvertFromInternal(addinStructuralSection.InnerFillet,SpecTypeId.SectionDimension);
        }
        else
        {
            AssemblyHooks.Logger.Info(App.Strings.StringTable.SectionFallbackMessageStart() + ((Autodesk.Revit.DB.Element)(symbol)).Name + App.Strings.StringTable.SectionFallbackMessageId() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(symbol)).Id) + App.Strings.StringTable.SectionFallbackMessageEnd());
            height = ElementExtensions2.GetDoubleParameterByType(symbol,HeightParamNames,DimensionUnitSpecs,true);
            depth = ElementExtensions2.GetDoubleParameterByType(symbol,WidthParamNames,DimensionUnitSpecs,true);
            thickness = ElementExtensions2.GetDoubleParameterByType(symbol,WallThicknessParamNames,DimensionUnitSpecs,true);
            outerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,OuterFilletParamNames,DimensionUnitSpecs,true);
            innerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,InnerFilletParamNames,DimensionUnitSpecs,true);
        }
        // Both fillet radii are optional; NaN from a missing parameter turns into 0 before the
        // required-value check.
        if ((double.IsNaN(outerFillet)==true))
        {
            outerFillet = 0;
        }
        if ((double.IsNaN(innerFillet)==true))
        {
            innerFillet = 0;
        }
        if (((double.IsNaN(height)==false) 
                    && ((double.IsNaN(depth)==false) 
                    && (double.IsNaN(thickness)==false))))
        {
            return Profiles.PointFactory.CreateHss(height,depth,thickness,outerFillet,innerFillet);
        }
        return null;
    }

    /// <summary>
    /// Reads a C-channel with the same pattern as the angle reader. Height, width, web thickness
    /// and flange thickness are required, and fillets default to 0. Returns null otherwise.
    /// </summary>
    private static App.Phases.ThresholdSettings ToChannelSection(this Autodesk.Revit.DB.FamilySymbol symbol) {
        double height;
        double depth;
        double thickness;
        double flangeThickness;
        double innerFillet;
        double outerFillet;
        StructuralSection structuralSectionObj;
        structuralSectionObj = symbol.GetStructuralSection();
        if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCParallelFlange))
        {
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCParallelFlange addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCParallelFlange;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            thickness = ConvertFromInternal(addinStructuralSection.WebThickness,SpecTypeId.SectionDimension);
            flangeThickness = ConvertFromInternal(addinStructuralSection.FlangeThickness,SpecTypeId.SectionDimension);
            innerFillet = ConvertFromInternal(addinStructuralSection.WebFillet,SpecTypeId.SectionDimension);
            outerFillet = ConvertFromInternal(addinStructuralSection.FlangeFillet,SpecTypeId.SectionDimension);
        }
        else if ((structuralSectionObj is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCProfile))
        {
            // A C profile has one wall thickness, used for both web and flange, and no outer
            // fillet value, so that is 0.
            Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCProfile addinStructuralSection;
            addinStructuralSection = structuralSectionObj as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionCProfile;
            height = ConvertFromInternal(addinStructuralSection.Height,SpecTypeId.SectionDimension);
            depth = ConvertFromInternal(addinStructuralSection.Width,SpecTypeId.SectionDimension);
            thickness = ConvertFromInternal(addinStructuralSection.WallNominalThickness,SpecTypeId.SectionDimension);
            flangeThickness = ConvertFromInternal(addinStructuralSection.WallNominalThickness,SpecTypeId.SectionDimension);
            innerFillet = ConvertFromInternal(addinStructuralSection.InnerFillet,SpecTypeId.SectionDimension);
            outerFillet = 0;
        }
        else
        {
            AssemblyHooks.Logger.Info(App.Strings.StringTable.SectionFallbackMessageStart() + ((Autodesk.Revit.DB.Element)(symbol)).Name + App.Strings.StringTable.SectionFallbackMessageId() + ElementExtensions2.ToLongId(((Autodesk.Revit.DB.Element)(symbol)).Id) + App.Strings.StringTable.SectionFallbackMessageEnd());
            height = ElementExtensions2.GetDoubleParameterByType(symbol,HeightParamNames,DimensionUnitSpecs,true);
            depth = ElementExtensions2.GetDoubleParameterByType(symbol,WidthParamNames,DimensionUnitSpecs,true);
            thickness = ElementExtensions2.GetDoubleParameterByType(symbol,WebThicknessParamNames,DimensionUnitSpecs,true);
            flangeThickness = ElementExtensions2.GetDoubleParameterByType(symbol,FlangeThicknessParamNames,DimensionUnitSpecs,true);
            innerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,LegFilletParamNames,DimensionUnitSpecs,true);
            outerFillet = ElementExtensions2.GetDoubleParameterByType(symbol,FlangeFilletParamNames,DimensionUnitSpecs,true);
        }
        // Missing fillets become 0 so that they never block the profile; only the four checks
        // below can lead to null.
        if ((double.IsNaN(innerFillet)==true))
        {
            innerFillet = 0;
        }
        if ((double.IsNaN(outerFillet)==true))
        {
            outerFillet = 0;
        }
        if (((((double.IsNaN(height)==false) 
                    && (double.IsNaN(depth)==false)) 
                    && (double.IsNaN(thickness)==false)) 
                    && (double.IsNaN(flangeThickness)==false)))
        {
            // The trailing flag is always passed as false from here.
            return Profiles.PointFactory.CreateChannel(height,depth,thickness,flangeThickness,innerFillet,outerFillet,false);
        }
        return null;
    }
}
}
