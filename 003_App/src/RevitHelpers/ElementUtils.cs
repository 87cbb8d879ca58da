/*
 * Extension helpers for Revit elements and geometry: closest points between curves or faces,
 * element geometry as colored chart point series, unit factors and spec names, parameter value
 * text, connector profile shapes, finding the space that holds an element, classifying spatial
 * elements, and resolving a structural material. Several methods keep static caches that fill on
 * first use (convertibleTypes, unitFactors, specTypeIds). FindContainingSpace rebuilds
 * linkTransforms before any space test, and IsInSpace and FindSpaceAlong read that map, so they
 * depend on it being set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure.StructuralSections;
using Color = System.Drawing.Color;
using Geometry.Model;
using App.Core;
using App.Config.Options;
using App.Portfolio;
using Charts.Models;
using Charting;
using ReportBlocks;
using x95dc28dc87b29638;
namespace RevitHelpers{public static partial class RevitExtensions{public static Triple<XYZ,XYZ,double>GetClosestPoints(this Curve first,Curve second){Segment firstSegment=GeometryConverter.x5aba902fc51c1bb4(first)as Segment;Segment secondSegment=GeometryConverter.x5aba902fc51c1bb4(second)as Segment;if(firstSegment != null&&secondSegment != null&&Geometry.GeometryExtensions3.x1195e58c58ae02cb(firstSegment,secondSegment,1e-06)==1){Pair<Point2,Point2> closest=Geometry.GeometryExtensions2.Closest(firstSegment,secondSegment,1e-06);XYZ pointOnFirst=GeometryConverter.x1b669893080fe7f4(closest.First);XYZ pointOnSecond=GeometryConverter.x1b669893080fe7f4(closest.Second);return new Triple<XYZ,XYZ,double> {First=pointOnFirst,Second=pointOnSecond,Third=pointOnFirst.DistanceTo(pointOnSecond)};}
// This is the fallback when either curve does not convert to a Segment or the segment test does
// not return 1. Revit's ComputeClosestPoints is used here, and any exception it throws gives null.
IList<ClosestPointsPairBetweenTwoCurves> pairs=new List<ClosestPointsPairBetweenTwoCurves>();try{first.ComputeClosestPoints(second,true,true,false,out pairs);}catch{return null;}
// If the call succeeds but yields no pairs, the result is null as well.
ClosestPointsPairBetweenTwoCurves pair=pairs.FirstOrDefault();if(pair == null)return null;return new Triple<XYZ,XYZ,double> {First=pair.XYZPointOnFirstCurve,Second=pair.XYZPointOnSecondCurve,Third=pair.Distance};}
/// <summary>
/// Alternating projection: project onto second, then first, then second again, each time from the
/// last point found. The point is stored for whichever face was the target. The loop stops once the
/// projected distance changes by no more than tolerance, or after 100 passes. A failed projection
/// returns a triple with only Third set, to NaN.
/// </summary>
public static Triple<XYZ,XYZ,double>GetClosestPoints(this Autodesk.Revit.DB.Face first,Autodesk.Revit.DB.Face second,XYZ start,double tolerance=0.001){double change;XYZ current=start;Autodesk.Revit.DB.Face target=second;double distance=0;XYZ pointOnFirst=current;XYZ pointOnSecond=current;int maxIterations=100;int iteration=0;do{var projection=ProjectOntoFace(target,current,tolerance);if(projection.Item2==null)return new Triple<XYZ,XYZ,double> {Third=double.NaN};current=projection.Item2;if(target==first){target=second;pointOnFirst=current;}
else{target=first;pointOnSecond=current;}
// The first pass compares against 0, so change starts as the distance from start to the second
// face. For example, distances 2.0, 1.5 and 1.4996 give a last change of 0.0004, which ends the
// loop at the default tolerance.
change=Math.Abs(projection.Item1-distance);distance=projection.Item1;iteration++;if(!(iteration<maxIterations)){break;}}
// If the pass cap is hit while still changing, a warning is logged but the last points and
// distance are still returned.
while(change>tolerance);if(change>tolerance)x0656fa0a0eba7c1b.Logger.LogWarning(Contouring.Text.StringTable.QX());return new Triple<XYZ,XYZ,double> {First=pointOnFirst,Second=pointOnSecond,Third=distance};}
/// <summary>
/// Face.Project comes first, and its exceptions are swallowed. If it gives no result, the point is
/// projected onto the face's edges instead.
/// </summary>
private static(double,XYZ)ProjectOntoFace(this Autodesk.Revit.DB.Face face,XYZ point,double tolerance){IntersectionResult projection=null;try{projection=face.Project(point);}
catch(Exception){}
// best starts at (MaxValue, null). If no edge yields a projection, Item2 stays null, which the
// caller treats as failure.
if(projection != null)return(projection.Distance,projection.XYZPoint);(double,XYZ)best=(double.MaxValue,null);IEnumerable<Curve>edges=face.GetEdgesAsCurveLoops().SelectMany(loop=>loop);foreach(Curve edge in edges){projection=null;try{projection=edge.Project(point);}
catch(Exception){}
// The search stops at the first edge within tolerance, which is not necessarily the nearest edge.
if(projection == null)continue;if(projection.Distance<best.Item1)best=(projection.Distance,projection.XYZPoint);if(best.Item1<=tolerance){break;}}
return best;}
/// <summary>
/// A null id gives null. The element's Id is appended through a format string from the string
/// table.
/// </summary>
public static string ToIdString(this ElementId id,Element element=null){if(id == null)return null;string text=id.ToString();if(element != null)text+=string.Format(Contouring.Text.StringTable.Qx(),element.Id);return text;}
/// <summary>
/// This is the same as the element overload, but it appends the note text.
/// </summary>
public static string ToIdString(this ElementId id,string note=null){if(id == null)return null;string text=id.ToString();if(note != null)text+=string.Format(Contouring.Text.StringTable.QY(),note);return text;}
/// <summary>
/// Each face is triangulated at a level derived from options.DetailLevel, so options must be
/// non-null. Every point of a face's series gets that face's color. A null element returns null.
/// </summary>
public static List<PointSeries> GetGeometryNodes(this Element element,Options options,ServiceOptions serviceOptions=null){if(element == null)return null;List<PointSeries> result=new List<PointSeries>();foreach(Autodesk.Revit.DB.Face face in x57ba00ce7687b33e(element,options,serviceOptions)){PointSeries faceSeries=ConversionExtensions.ToChartModel(GeometryConverter.xdb765980a90ba1fb(face.Triangulate(xa1ed9ac4f8734d44(options.DetailLevel))));Color faceColor=x6b73191a0a4b6742(face,element.Document);foreach(PointItem point in faceSeries.Points)point.PointColor=faceColor;result.Add(faceSeries);}
// Curves are converted and colored the same way as faces, one series per curve.
foreach(Curve curve in x4c2c115ca08db2af(element,options,serviceOptions,false)){PointSeries curveSeries=ConversionExtensions.ToChartModel(GeometryConverter.xdb765980a90ba1fb(curve));Color curveColor=x6b73191a0a4b6742(curve,element.Document);foreach(PointItem point in curveSeries.Points)point.PointColor=curveColor;result.Add(curveSeries);}
// Mesh series are added without any color assignment.
result.AddRange(x91cbec47724aa9fc(element,options,serviceOptions).Where(geometry=>geometry is Mesh).Cast<Mesh>().Select(mesh=>ConversionExtensions.ToChartModel(GeometryConverter.x38bc1953cad2aee6(mesh))));return result;}
/// <summary>
/// Results are cached per type in convertibleTypes, so later changes to the source map are not seen for types
/// already asked about.
/// </summary>
public static IEnumerable<Type>GetConvertibleTypes(this Type type){if(convertibleTypes.ContainsKey(type))return convertibleTypes[type];Type enumerableType=typeof(IEnumerable<>).MakeGenericType(type);var types=new HashSet<Type>(xfcf4eadfe99c18b2().Where(v=>v.Key.Item1 == enumerableType).Select(v=>v.Key.Item2));convertibleTypes.Add(type,types);return types;}
/// <summary>
/// Entries of Es are tried in enumeration order, and the first whose substrings occur anywhere in
/// name wins, so overlapping substrings depend on that order. name must be non-null.
/// </summary>
public static StructuralSectionShape ParseSectionShape(this string name){foreach(KeyValuePair<StructuralSectionShape,string[]> entry in Es){if(entry.Value.Any(v=>name.Contains(v)))return entry.Key;}
// If nothing matches, the enum's default value is returned.
return default(StructuralSectionShape);}
/// <summary>
/// The array is sized from NumberOfCurves and filled in loop enumeration order.
/// </summary>
public static Curve[]ToCurveArray(this CurveLoop loop){Curve[]curves=new Curve[loop.NumberOfCurves()];int index=0;foreach(Curve curve in loop){curves[index]=curve;index++;}
return curves;}
/// <summary>
/// A null curve is logged as an error and reported as Invalid.
/// </summary>
public static ConnectorProfileType GetProfileShape(this MEPCurve curve,ServiceOptions serviceOptions=null){if(curve == null){x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Qy());return ConnectorProfileType.Invalid;}
// The shape comes from the curve's type element, found through its type id.
return(curve.Document.GetElement(curve.GetTypeId())as MEPCurveType).Shape;}
public static ConnectorProfileType GetProfileShape(this FamilySymbol symbol,ServiceOptions serviceOptions=null){if(symbol == null){x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.QZ());return ConnectorProfileType.Invalid;}
// The family is opened as a separate document and searched for the first piping-domain connector.
// That document is then closed without saving. If no piping connector is found, a warning with the
// symbol id is logged and Invalid is returned.
Document document=symbol.Document;Document familyDocument=document.EditFamily(symbol.Family);ConnectorProfileType? shape=new FilteredElementCollector(familyDocument).OfClass(typeof(ConnectorElement)).Cast<ConnectorElement>().FirstOrDefault(v=>v.Domain == Domain.DomainPiping)?.Shape;familyDocument.Close(false);if(!shape.HasValue){x0656fa0a0eba7c1b.Logger.LogWarning(string.Format(Contouring.Text.StringTable.Qz(),symbol.Id));return ConnectorProfileType.Invalid;}return shape.Value;}
/// <summary>
/// The factor is the display value of one internal unit, cached by the TypeId string. Null or
/// non-measurable specs give 1. If the resolved unit is millimeters, one internal foot gives 304.8.
/// </summary>
public static double GetInternalToDisplayFactor(this ForgeTypeId typeId){if(typeId == null||!UnitUtils.IsMeasurableSpec(typeId))return 1;string key=typeId.TypeId;if(!unitFactors.ContainsKey(key))unitFactors.Add(key,UnitUtils.ConvertFromInternalUnits(1,x4f3fa797b18a12c9(typeId)));return unitFactors[key];}
/// <summary>
/// This shares the unitFactors cache with GetInternalToDisplayFactor and returns its reciprocal,
/// for example 1/304.8.
/// </summary>
public static double GetDisplayToInternalFactor(this ForgeTypeId typeId){if(typeId == null||!UnitUtils.IsMeasurableSpec(typeId))return 1;string key=typeId.TypeId;if(!unitFactors.ContainsKey(key))unitFactors.Add(key,UnitUtils.ConvertFromInternalUnits(1,x4f3fa797b18a12c9(typeId)));return 1/unitFactors[key];}
/// <summary>
/// Null geometry gives null. Otherwise only the Solid items are kept.
/// </summary>
public static List<Solid>GetSolids(this Element element,Options options,ServiceOptions serviceOptions=null){List<GeometryObject>geometry=x91cbec47724aa9fc(element,options,serviceOptions);if(geometry == null)return null;return geometry.Where(v=>v is Solid).Cast<Solid>().ToList();}
/// <summary>
/// Linked-document locations are moved into host coordinates so they can be compared with spaces.
/// linkTransforms is rebuilt with one total transform per linked document among the spaces, supplied or collected.
/// IsInSpace reads that map, so it must be filled before the loop below.
/// </summary>
public static Space FindContainingSpace(this Element element,IEnumerable<Space>spaces,bool useCalculationPoint=false,bool searchNearby=false){if(element == null)return null;Space space=element as Space;if(space != null)return space;FamilyInstance instance=element as FamilyInstance;if(instance != null&&!instance.HasSpatialElementCalculationPoint&&instance.Space != null)return instance.Space;XYZ location=xf4ae4ad71087c00f(element,false);if(location == null)return null;Transform transform=element.Document.IsLinked?x56b640c98a61c649(element.Document).GetTotalTransform():Transform.Identity;if(!transform.IsIdentity)location=transform.OfPoint(location);if(spaces == null)spaces=new FilteredElementCollector(element.Document).OfClass(typeof(SpatialElement)).OfType<Space>().ToList();linkTransforms=spaces.GroupBy(v=>v.Document).Where(v=>v.Key.IsLinked).ToDictionary(v=>v.Key,v=>((Instance)x56b640c98a61c649(v.Key)).GetTotalTransform());foreach(Space candidate in spaces){if(IsInSpace(location,candidate))return candidate;}
// This second pass uses the calculation point, only for instances that have one and only when
// requested. The instance's own Space is preferred, and the same host transform is applied.
if(instance != null&&instance.HasSpatialElementCalculationPoint&&useCalculationPoint){if(instance.Space != null)return instance.Space;XYZ calculationPoint=xf4ae4ad71087c00f(element,useCalculationPoint);if(calculationPoint == null)return null;if(!transform.IsIdentity)calculationPoint=transform.OfPoint(calculationPoint);foreach(Space candidate in spaces){if(IsInSpace(calculationPoint,candidate))return candidate;}}
// Connectors are ordered with connected ones first, because OrderByDescending on a bool puts true
// first. A probe then steps outward along each connector's BasisZ for up to 3 units.
if(!searchNearby)return null;List<Connector>connectors=xc3d2e79ebdd046c6(element);List<Connector>ordered=connectors?.OrderByDescending(v=>v.IsConnected).ToList();List<Connector>candidates=ordered;if(candidates != null&&candidates.Any()){foreach(Connector connector in candidates){XYZ origin=connector.Origin;XYZ direction=connector.CoordinateSystem.BasisZ;if(!transform.IsIdentity){origin=transform.OfPoint(origin);direction=transform.OfVector(direction);}
Space found=FindSpaceAlong(origin,direction,spaces,3);if(found != null)return found;}}
// Last, the search probes up to 1 unit above the location, then up to 10 units below it.
Space above=FindSpaceAlong(location,XYZ.BasisZ,spaces,1);if(above != null)return above;Space below=FindSpaceAlong(location,-XYZ.BasisZ,spaces,10);if(below != null)return below;return null;}
/// <summary>
/// Host-coordinate points are mapped back into the space's own document before testing. This
/// depends on linkTransforms holding that document's transform.
/// </summary>
private static bool IsInSpace(this XYZ point,Space space){Transform transform=space.Document.IsLinked?linkTransforms[space.Document]:Transform.Identity;if(!transform.IsIdentity)point=transform.Inverse.OfPoint(point);return space.IsPointInSpace(point);}
/// <summary>
/// Null inputs or a non-positive range give null. Points are tested at offsets 1, 2, … up to
/// Ceiling(max); the start point itself is never tested. With max 2.5, the step count is 3, but
/// offset 3 exceeds the range, so only offsets 1 and 2 are checked.
/// </summary>
private static Space FindSpaceAlong(this XYZ start,XYZ direction,IEnumerable<Space>spaces,double maxDistance){if(start == null||direction == null||spaces == null||maxDistance<=0)return null;XYZ unit=direction.Normalize();double step=1;int steps=(int)Math.Ceiling(maxDistance/step);for(int index=1;index<=steps;index++){double offset=index*step;if(offset>maxDistance){break;}
// Spaces are tested in the order given, and the first one containing the point is returned.
XYZ point=start.Add(unit.Multiply(offset));foreach(Space space in spaces){if(IsInSpace(point,space))return space;}}
return null;}
/// <summary>
/// A null element, and zero-area elements, are split into separate states. Zero-area elements are
/// further split by whether they have no Location or have boundary segments.
/// </summary>
public static InclusionState GetSpatialStatus(this SpatialElement spatialElement){if(spatialElement == null)return InclusionState.Fu;if(spatialElement.Area == 0){if(spatialElement.Location == null){return InclusionState.Fs;}
else if(spatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions()).Count>0){return InclusionState.Ft;}
// This case is zero area with a Location but no boundary segments.
return InclusionState.FT;}
// The volume check applies only when the document computes volumes. For a Room, the Space cast
// gives null, and null == 0 is false, so only the element's actual type is checked.
if(AreaVolumeSettings.GetAreaVolumeSettings(spatialElement.Document).ComputeVolumes&&((spatialElement as Room)?.Volume == 0||(spatialElement as Space)?.Volume == 0))return InclusionState.FU;return InclusionState.FS;}
/// <summary>
/// specTypeIds loads lazily. A blank name returns null silently, while an unknown name logs a
/// warning containing it. Keys are SpecTypeId property names, compared case-sensitively.
/// </summary>
public static ForgeTypeId ToSpecTypeId(this string name){if(specTypeIds == null)LoadSpecTypeIds();if(!string.IsNullOrWhiteSpace(name)){if(specTypeIds.ContainsKey(name))return specTypeIds[name];x0656fa0a0eba7c1b.Logger.LogWarning(Contouring.Text.StringTable.qA()+name+Contouring.Text.StringTable.qa());}return null;}
/// <summary>
/// Only SpecTypeId's own public properties are read, not members of its nested classes. Values that
/// are not ForgeTypeId are skipped.
/// </summary>
private static void LoadSpecTypeIds(){x0656fa0a0eba7c1b.Logger.x06d8fca4895c23c8(true,true,true);specTypeIds=new Dictionary<string,ForgeTypeId>();foreach(PropertyInfo property in typeof(SpecTypeId).GetProperties()){ForgeTypeId typeId=property.GetValue(null)as ForgeTypeId;if(typeId != null)specTypeIds.Add(property.Name,typeId);}
x0656fa0a0eba7c1b.Logger.xe146add476a58b5e();}
/// <summary>
/// This is a reverse lookup by value with a linear scan. Unknown ids get a fixed string from the
/// string table.
/// </summary>
public static string GetSpecName(this ForgeTypeId typeId){if(specTypeIds == null)LoadSpecTypeIds();if(specTypeIds.ContainsValue(typeId))return specTypeIds.FirstOrDefault(v=>v.Value == typeId).Key;return Contouring.Text.StringTable.GetString0();}
/// <summary>
/// Only Double-storage parameters get a spec name. All others get the same fixed string.
/// </summary>
public static string GetSpecName(this Parameter parameter){return parameter.StorageType == StorageType.Double?GetSpecName(parameter.Definition.GetDataType()):Contouring.Text.StringTable.GetString0();}
/// <summary>
/// Integer parameters use the formatted value text when either helper check applies, and raw
/// integer text otherwise. Null, valueless or other storage types give null.
/// </summary>
public static string GetParameterValueString(this Parameter parameter){if(parameter?.HasValue == true){switch(parameter.StorageType){case StorageType.Double:return parameter.AsValueString();case StorageType.Integer:if(xe84c753f9f88a419(parameter)||xa7b0c3f0d60ae585(parameter.Definition)== null)return parameter.AsValueString();return parameter.AsInteger().ToString();case StorageType.String:return parameter.AsString();case StorageType.ElementId:return parameter.AsValueString();}}
return null;}
/// <summary>
/// The material id is tried in order: the instance's structural material, then the symbol's
/// STRUCTURAL_MATERIAL_PARAM, then the face materials at coarse detail. The next source is tried
/// only while the id's numeric value is negative. The face source is used only when exactly one
/// distinct material appears.
/// </summary>
public static Holding GetStructuralMaterialInfo(this FamilyInstance instance,ServiceOptions serviceOptions,Dictionary<string,List<IResettable>>cache=null){serviceOptions=MaterialNameResolver.x6248a2de822a3f6c(serviceOptions);ElementId materialId=instance.StructuralMaterialId;if(x8e37953d23daca5f(materialId)< 0L)materialId=xe92a7b6e782a3424(instance.Symbol,BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);if(x8e37953d23daca5f(materialId)< 0L){Options geometryOptions=new Options();geometryOptions.DetailLevel=ViewDetailLevel.Coarse;List<Autodesk.Revit.DB.Face>faces=x57ba00ce7687b33e(instance,geometryOptions,null);if(faces != null){IEnumerable<ElementId>faceMaterials=faces.Where(v=>x8e37953d23daca5f(v.MaterialElementId)>= 0L).Select(v=>v.MaterialElementId);List<ElementId>distinctMaterials=faceMaterials.Distinct().ToList();if(distinctMaterials.Count == 1)materialId=distinctMaterials[0];}}
// If there is still no material, the category material is used. If that is also null and a Holding
// was produced, its name is built from StructuralMaterialType and an extra entry is added.
Material material=instance.Document.GetElement(materialId)as Material;if(material == null)material=instance.Category.Material;string materialName=xa35c82aec0b17d68(instance,serviceOptions);Holding holding=GeometryConverter.x0bd57b87042f82fb(material,materialName,serviceOptions,cache);if(holding != null&&material == null){holding.Name=string.Format(Contouring.Text.StringTable.pT(),instance.StructuralMaterialType);holding.Entries.Add((Candidate)xaf71259f20ebdd97(instance.StructuralMaterialType,materialName));}
// The Holding is whatever the converter produced, including null.
return holding;}
}
}
