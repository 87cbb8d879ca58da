/*
 * Finds or builds Revit elements from the program's element descriptions, and reads a placed
 * FamilyInstance back into a ResolvedInstance. Most methods follow one order: return null on null
 * input, look the description's key up in the supplied dictionary and return any hit, pass options
 * through ContextDefaults, build the element, copy parameters through ElementWriter, then hand the
 * element and dictionary to ElementWriter.CacheEntity. Creation goes through doc.Create and
 * doc.Regenerate, so callers need an open Revit transaction on the document. Most failures are
 * logged through Logger and end in a null result instead of an exception.
 */
using System;
using System.Collections.Generic;
using App.Resources;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Geometry.Extensions;
using x0656fa0a0eba7c1b;
using x11b0707443ec56a7;
using ShapeModels;
using DocumentFormats;
using Tolerances;
using ModelBases;
using x95dc28dc87b29638;
using xc372204166f462d0;
using xc784731f958ef073;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using Level = Autodesk.Revit.DB.Level;
using Line = Autodesk.Revit.DB.Line;
using Material = Autodesk.Revit.DB.Material;
using View = Autodesk.Revit.DB.View;

namespace RevitElementFactory
{
public static partial class ElementCreationExtensions
{
        //extension method
        public static ResolvedInstance ResolveFamilyInstance(this FamilyInstance familyInstance, HostObject hostObj = null, Tolerances.GeometryTolerance options = null, Dictionary<string, List<ElementFilterItem>> elementDic = null)
        {
            // Reads a placed instance, optionally relative to a host object. hostObj is passed
            // both to the key builder and to the frame computation, so the host takes part in both
            // steps.
            if (familyInstance == null) return null;
            options = ContextDefaults.x6248a2de822a3f6c(options);

            // The key is looked up in elementDic. A non-null hit is returned at once, so a
            // repeated call skips the type resolution and parameter copying below.
            string sKey = DocumentGeometryExtensions.x1a93d61522917943(familyInstance.Id, hostObj);
            ResolvedInstance result = DocumentGeometryExtensions.xaba8b6b6806b5544<ResolvedInstance>(elementDic, sKey);
            if (result != null) return result;

            FrameDefinition isolinkOCSOrigin = DocumentGeometryExtensions.x8687d00cf5ff3bda(familyInstance, hostObj, options);
            // With no frame, the two cases differ. Without a host, only a warning is logged and a
            // ResolvedInstance with a null daP is still built. With a host, the method logs and
            // returns null, as the note below explains.
            if (isolinkOCSOrigin == null)
            {
                if (hostObj == null)
                    Logger.RecordWarning(string.Format(StringTable.LazyString1333(), familyInstance.Id.IntegerValue));
                else
                {
                    Logger.RecordWarning(string.Format(StringTable.LazyString1334(), familyInstance.Id.IntegerValue));
                    return null; //并不是所有内建族类型都支持获取实例变换矩阵，主体风管系统中的内建族类型(9000274)就不支持获取实例变换矩阵，但可以获取类型变换矩阵
                }
            }

            result = new ResolvedInstance
            {
                daP = isolinkOCSOrigin, xdcd1d5223f73b3a9 = DocumentGeometryExtensions.ToUniqueString(familyInstance)
            };

            // dap stays null when the type id does not lead to a FamilySymbol. GetElement returns
            // null for an invalid id, and the pattern match fails on any other element kind.
            result.dap =  familyInstance.Document.GetElement(familyInstance.GetTypeId()) is FamilySymbol familySymbol ? x8bd7063ba137e692(familySymbol, options, elementDic) : null;

            // The three ElementWriter calls run after the frame and type are set. options.Del is
            // read here, after options was replaced by the ContextDefaults result at the top.
            ElementWriter.CopyElementIdentity(result, familyInstance);
            ElementWriter.ExchangeParameters(result, familyInstance, options.Del);
            ElementWriter.CopyIdentityAndParameters(result, familyInstance, options.Del);

            // The result is handed over under the same sKey used for the lookup at the top of the
            // method.
            ElementWriter.CacheEntity(elementDic, sKey, result);
            return result;
        }

        public static ResolvedInstance ResolveFamilyInstance(this FamilyInstance familyInstance, FrameDefinition isolinkOCSOrigin = null, Tolerances.GeometryTolerance options = null, Dictionary<string, List<ElementFilterItem>> elementDic = null)
        {
            // This overload takes a frame the caller has already computed, so there is no host, no
            // key and no frame step, and a null frame gives null. elementDic only reaches the type
            // resolution, and the result is never handed to CacheEntity, so every call builds a
            // new ResolvedInstance.
            if (familyInstance == null || isolinkOCSOrigin == null) return null;
            options = ContextDefaults.x6248a2de822a3f6c(options);

            ResolvedInstance result = new ResolvedInstance
            {
                daP = isolinkOCSOrigin,
                xdcd1d5223f73b3a9 = DocumentGeometryExtensions.ToUniqueString(familyInstance)
            };

            result.dap = familyInstance.Document.GetElement(familyInstance.GetTypeId()) is FamilySymbol familySymbol ? x8bd7063ba137e692(familySymbol, options, elementDic) : null;

            ElementWriter.CopyElementIdentity(result, familyInstance);
            ElementWriter.ExchangeParameters(result, familyInstance, options.Del);
            ElementWriter.CopyIdentityAndParameters(result, familyInstance, options.Del);

            return result;
        }

        public static FamilySymbol ResolveFamilySymbol(this FamilyTypeSource familySymbolOCSOrigin, Document doc, IEnumerable<BuiltInCategory> builtInCatArray = null, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            if (familySymbolOCSOrigin == null || doc == null) return null;

            // The dictionary is checked by cPq before options are defaulted, so a hit costs no
            // option handling.
            FamilySymbol result = DocumentGeometryExtensions.xaba8b6b6806b5544<FamilySymbol>(elementIdDic, doc, familySymbolOCSOrigin.cPq);
            if (result != null) return result;

            options = ContextDefaults.x6248a2de822a3f6c(options);
            // The as cast makes any element that is not a FamilySymbol count as not found, which
            // gives null with no log.
            result = DocumentGeometryExtensions.xf190dcf039c46a14(familySymbolOCSOrigin, doc, builtInCatArray, options) as FamilySymbol;
            if (result == null) return null;

            // Parameters are copied from the description onto the type before it is handed to
            // CacheEntity, so whatever is stored already carries them.
            ElementWriter.ExchangeParameters(result, familySymbolOCSOrigin, options);
            ElementWriter.CacheEntity(elementIdDic, familySymbolOCSOrigin, result);
            return result;
        }

        public static HostObjAttributes ResolveHostType(this HostTypeSource hostObjAttrOCSOrigin, Document doc, IEnumerable<BuiltInCategory> builtInCatArray = null, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            if (hostObjAttrOCSOrigin == null || doc == null) return null;

            // Same flow as ResolveFamilySymbol, with HostObjAttributes in place of FamilySymbol.
            // Here the value from xf190dcf039c46a14 is used without a cast.
            HostObjAttributes result = DocumentGeometryExtensions.xaba8b6b6806b5544<HostObjAttributes>(elementIdDic, doc, hostObjAttrOCSOrigin.cPq);
            if (result != null) return result;

            options = ContextDefaults.x6248a2de822a3f6c(options);
            result = DocumentGeometryExtensions.xf190dcf039c46a14(hostObjAttrOCSOrigin, doc, builtInCatArray, options);
            if (result == null) return null;

            ElementWriter.ExchangeParameters(result, hostObjAttrOCSOrigin, options);
            ElementWriter.CacheEntity(elementIdDic, hostObjAttrOCSOrigin, result);
            return result;
        }

        /// <summary>
        /// The dynamic call yields a dynamic value, and var keeps it dynamic until return converts
        /// it to FamilyInstance. Every CreateFamilyInstance overload shown here returns
        /// FamilyInstance, so that conversion holds for all of them.
        /// </summary>
        public static FamilyInstance CreateFamilyInstanceDynamic(this FamilyElementSpec isolateOCSOrigin, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
    {
        // The dynamic cast picks the CreateFamilyInstance overload by the runtime type of the
        // description. A BondSpec reaches the overload that only logs and returns null.
        var result = CreateFamilyInstance((dynamic)isolateOCSOrigin, doc, options, elementIdDic);
        return result;
    }
        
        /// <summary>
        /// Places a curve-based instance as StructuralType.Column along a straight line. When
        /// ocsInfo, the level or the line is missing, the method returns null without logging
        /// anything itself. Only a missing type is reported, through ReportTypeFullName.
        /// </summary>
        public static FamilyInstance CreateFamilyInstance(this InstanceSpec isolateOCS, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            if (isolateOCS == null || doc == null) return null;

            FamilyInstance isolation = DocumentGeometryExtensions.xaba8b6b6806b5544<FamilyInstance>(elementIdDic, doc, isolateOCS.x262cd5e0bd596373);
            if (isolation != null) return isolation;

            options = ContextDefaults.x6248a2de822a3f6c(options);

            var ocsInfo = DocumentGeometryExtensions.x308be2f69d35b060(isolateOCS);
            if (ocsInfo == null) return null;

            Level level = DocumentGeometryExtensions.x2ff5fc710260de2c(doc, ocsInfo, options, true);
            if (level == null) return null;

            // Only a straight Line is accepted. An arc or any other curve fails the as cast and
            // ends the method with null.
            Line line = x1f2180b04eee38b4(ocsInfo) as Line;
            if (line == null) return null;

            FamilySymbol familySymbol = DocumentGeometryExtensions.xf190dcf039c46a14(isolateOCS, doc, options);
            if (familySymbol == null)
            {
                ElementExtensions.ReportTypeFullName(isolateOCS);
                return null;
            }

            // Only the four curve-driven placement types are created. Any other family gets
            // ReportTypeIdMismatch and null.
            switch (familySymbol.Family.FamilyPlacementType)
            {
                case FamilyPlacementType.TwoLevelsBased:
                case FamilyPlacementType.CurveBased:
                case FamilyPlacementType.CurveBasedDetail:
                case FamilyPlacementType.CurveDrivenStructural:
                    // Regenerate runs straight after creation, so the instance is current before
                    // the material and parameter writes below.
                    isolation = doc.Create.NewFamilyInstance(line, familySymbol, level, StructuralType.Column);
                    doc.Regenerate();

                    // ReportMissingElement receives the instance before the null check, so a
                    // failed creation is reported there and then ends in null on the next line.
                    ElementExtensions.ReportMissingElement(isolation, isolateOCS);

                    if (isolation == null) return null;

                    // A structural material is applied only when daF is a MaterialReference with a
                    // non-null Drf. If the id found is not a Material, nothing happens and nothing
                    // is logged. If a material is found but its parameter is missing, empty or
                    // read-only, a warning naming the instance id is logged instead.
                    if (isolateOCS.daF is MaterialReference curveBasedInfo)
                        if (curveBasedInfo.Drf != null)
                        {
                            var structuralMat =
                                doc.GetElement(new ElementId(ElementIdCodec.x62cf46674928f1cb(curveBasedInfo.Drf))) as Material;
                            if (structuralMat != null)
                            {
                                var targetPara =
                                    isolation.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);

                                if (targetPara != null && targetPara.HasValue && !targetPara.IsReadOnly)
                                    isolation.StructuralMaterialId = structuralMat.Id;
                                else
                                    Logger.RecordWarning(string.Format(StringTable.LazyString1335(), isolation.Id));
                            }
                        }

                    // The ?. skips a parameter the instance lacks. The bool returned by Set is
                    // ignored, so a refused write passes unnoticed.
                    isolation.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION)?.Set(-1000d);
                    isolation.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION)?.Set(1000d);

                    if (GeometryExtensions.IsStructuralUsage(ocsInfo)) //特殊处理主体立面族的起点截面方向
                        ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.STRUCTURAL_BEAM_END0_ORIENTATION, 0);

                    // Parameter exchange runs after placement, material and end settings, as the
                    // last writes before the instance is handed to CacheEntity.
                    ElementWriter.ExchangeParameters(isolation, isolateOCS, options);
                    ElementWriter.x9740e1d85ecc5176(isolation, isolateOCS, options);

                    ElementWriter.CacheEntity(elementIdDic, isolateOCS, isolation);
                    return isolation;
                default:
                    ElementExtensions.ReportTypeIdMismatch(isolateOCS, familySymbol);
                    return null;
            }
        }

        /// <summary>
        /// This overload never creates anything. It logs an error naming x262cd5e0bd596373 and
        /// returns null, and doc, options and elementIdDic go unused.
        /// </summary>
        public static FamilyInstance CreateFamilyInstance(this BondSpec isolateOCSOrgin, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            Logger.RecordError(string.Format(StringTable.LazyString1336(), isolateOCSOrgin.x262cd5e0bd596373));
            return null;
        }
        
        /// <summary>
        /// Places framing along the curve Drh. A missing Drh, a failed x702a421e2d4eb5af check at
        /// 1e-06, or a null curve each logs an error with cPq and returns null. A missing level
        /// returns null silently.
        /// </summary>
        public static FamilyInstance CreateFamilyInstance(this FamilyElementSpec isolateOCS, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            if (isolateOCS == null || doc == null) return null;

            FamilyInstance isolation = DocumentGeometryExtensions.xaba8b6b6806b5544<FamilyInstance>(elementIdDic, doc, isolateOCS.cPq);
            if (isolation != null) return isolation;

            options = ContextDefaults.x6248a2de822a3f6c(options);

            if (isolateOCS.Drh == null)
            {
                Logger.RecordError(string.Format(StringTable.LazyString1337(), isolateOCS.cPq));
                return null;
            }

            if (!GeometryExtensions.x702a421e2d4eb5af(isolateOCS.Drh, 1e-06))
            {
                Logger.RecordError(string.Format(StringTable.LazyString1338(), isolateOCS.cPq));
                return null;
            }

            Curve curve = x1f2180b04eee38b4(isolateOCS.Drh); //隔热层族类型放置需要偏移，会有与主体不相交情况
            if (curve == null)
            {
                Logger.RecordError(string.Format(StringTable.LazyString1339(), isolateOCS.cPq));
                return null;
            }
            
            //创建新的族实例
            Level level = DocumentGeometryExtensions.x2ff5fc710260de2c(doc, isolateOCS.Drh, options, true);
            if (level == null) return null;

            FamilySymbol familySymbol = DocumentGeometryExtensions.xf190dcf039c46a14(isolateOCS, doc, options);
            if (familySymbol == null)
            {
                ElementExtensions.ReportTypeFullName(isolateOCS);
                return null;
            }

            switch (familySymbol.Family.FamilyPlacementType)
            {
                case FamilyPlacementType.TwoLevelsBased:
                case FamilyPlacementType.CurveBased:
                case FamilyPlacementType.CurveBasedDetail:
                case FamilyPlacementType.CurveDrivenStructural:

                    // The structural type follows the runtime type of the description: ColumnSpec
                    // gives Beam, BeamSpec and BraceSpec give Brace, and any other description
                    // gives UnknownFraming.
                    if (isolateOCS is ColumnSpec)
                    {
                        //没有正确设置方向及坡度，FamilyInstance可能会变成非水平，会导致内建族依附的folder以及与其他族实例的链接发生问题
                        isolation =
                            doc.Create.NewFamilyInstance(curve, familySymbol, level,
                                StructuralType.Beam);
                    }
                    else if (isolateOCS is BeamSpec || isolateOCS is BraceSpec)
                    {
                        // Beams and braces need a straight Line for the verticality test below.
                        // Any other curve logs an error and returns null before anything is
                        // created.
                        var curveLine = curve as Line;
                        if (curveLine == null)
                        {
                            Logger.RecordError(string.Format(StringTable.LazyString1340(), isolateOCS.cPq));
                            return null;
                        }

                        isolation =
                            doc.Create.NewFamilyInstance(curve, familySymbol, level, StructuralType.Brace);
                        // Every BraceSpec gets this warning with cPq and the new instance id,
                        // whatever the direction test below finds.
                        if (isolateOCS is BraceSpec)
                            Logger.RecordWarning(string.Format(StringTable.LazyString1341(), isolateOCS.cPq,
                                isolation.Id));

                        // The absolute dot product of the unit direction with Z is 0 for a flat
                        // member and 1 for a vertical one. With Dem at 0.01, a line rising 0.5
                        // over a horizontal run of 10 has direction Z of about 0.0499, so it is
                        // left alone. A flat line gives 0, so its usage is set to Brace and a
                        // warning is logged.
                        if (Math.Abs(curveLine.Direction.DotProduct(XYZ.BasisZ)) <
                            options.Dem)
                        {
                            isolation.StructuralUsage = StructuralInstanceUsage.Brace;

                            Logger.RecordWarning(string.Format(StringTable.LazyString1342(), isolateOCS.cPq,
                                isolation.Id));
                        }
                    }
                    else
                        isolation = doc.Create.NewFamilyInstance(curve, familySymbol, level,
                            StructuralType.UnknownFraming);

                    // The reference level is written before Regenerate, so regeneration uses the
                    // intended level.
                    ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, level.Id);

                    doc.Regenerate();

                    // As in the InstanceSpec overload, ReportMissingElement sees a null instance
                    // before the null check returns.
                    ElementExtensions.ReportMissingElement(isolation, isolateOCS);

                    if (isolation == null) return null;

                    // Same material rules as the InstanceSpec overload, but the reference comes
                    // from DrI instead of daF.
                    if (isolateOCS.DrI is MaterialReference curveBasedInfo)
                        if (curveBasedInfo.Drf != null)
                        {
                            var structuralMat =
                                doc.GetElement(new ElementId(ElementIdCodec.x62cf46674928f1cb(curveBasedInfo.Drf))) as Material;
                            if (structuralMat != null)
                            {
                                var targetPara =
                                    isolation.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);

                                if (targetPara != null && targetPara.HasValue && !targetPara.IsReadOnly)
                                    isolation.StructuralMaterialId = structuralMat.Id;
                                else
                                    Logger.RecordWarning(string.Format(StringTable.LazyString1335(), isolation.Id));
                            }
                        }

                    // Unlike the material parameter, HasValue is not checked here: any existing,
                    // writable section-axis parameter is set.
                    var structSectionAxisPara = isolation.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_SECTION_AXIS);
                    if (structSectionAxisPara != null && !structSectionAxisPara.IsReadOnly)
                        structSectionAxisPara.Set(2); //BeamSectionAxis Y,不需要求逆

                    // Both end Z offsets are written as 0 before the description's parameters are
                    // exchanged.
                    ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.START_Z_OFFSET_VALUE, 0d, false);
                    ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.END_Z_OFFSET_VALUE, 0d, false);

                    ElementWriter.ExchangeParameters(isolation, isolateOCS, options);
                    ElementWriter.x9740e1d85ecc5176(isolation, isolateOCS, options);

                    //解除起点和终点与其他杆件的连接状态
                    if (isolation.
                        StructuralMaterialType !=
                        StructuralMaterialType.Concrete &&
                        isolation.
                            StructuralMaterialType !=
                        StructuralMaterialType.PrecastConcrete)
                    {
                        // StructuralMaterialType is read after ExchangeParameters, so the type at
                        // that point decides. Concrete and precast concrete members keep their end
                        // joins, while others have joins disallowed at ends 0 and 1.
                        StructuralFramingUtils.DisallowJoinAtEnd(isolation, 0);
                        StructuralFramingUtils.DisallowJoinAtEnd(isolation, 1);
                    }

                    ElementWriter.CacheEntity(elementIdDic, isolateOCS, isolation);
                    return isolation;
                default:
                    ElementExtensions.ReportTypeIdMismatch(isolateOCS, familySymbol);
                    return null;
            }
        }

        public static Floor CreateFloor(this FloorSpec isolateOCS, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            // The property pattern rejects a null description and one whose daH is null in a
            // single test.
            if (isolateOCS is not { daH: { } } || doc == null) return null;

            Floor isolation = DocumentGeometryExtensions.xaba8b6b6806b5544<Floor>(elementIdDic, doc, isolateOCS.x262cd5e0bd596373);
            if (isolation != null) return isolation;

            // The boundary must be a CurveChain. Anything else logs an error and returns null
            // before options are defaulted.
            if (isolateOCS.dag is not CurveChain isolateOCSBound)
            {
                Logger.RecordError(StringTable.LazyString1343());
                return null;
            }

            options = ContextDefaults.x6248a2de822a3f6c(options);

            FloorType floorType = DocumentGeometryExtensions.xf190dcf039c46a14(isolateOCS, doc, options);
            if (floorType == null)
            {
                ElementExtensions.ReportTypeFullName(isolateOCS);
                return null;
            }
            
            // The thickness from the boundary both picks the level and lifts the outline by that
            // amount along DirectionVector.UnitZ.
            var thickness = GeometryExtensions.xd1e80a401000cd6f(isolateOCS.dag).Max.Z;

            Level level = DocumentGeometryExtensions.x2ff5fc710260de2c(doc, x5171d4575feceec8(thickness, SpecTypeId.Length), options, true);

            var offsetOcs = new BoundingBox { Origin = new Caption {Z = thickness}, Normal = DirectionVector.UnitZ };
            // offsetOcs is a plane through (0, 0, thickness) with a Z normal. Only the Outer loop
            // goes through it, and openings are handled separately below.
            var outlineLine = CurveOps.xbe52f3689c1fd3b5(isolateOCSBound.Outer, offsetOcs);

            var outNormalDir = SolidOps.x7fe28f43bd307199(isolateOCSBound, 1e-06);//可能有不平的情况，计算时尽量使用该方向

            // The boundary counts as flat when the absolute value from xf4c4576932c45fe4 for UnitZ
            // and the boundary normal lies within options.Dem of 1. Flat boundaries become a
            // structural floor, or a foundation slab facing BasisZ when the type's category is
            // structural foundation. All others take the sloped NewSlab branch.
            if (1 - Math.Abs(GeometryExtensions.xf4c4576932c45fe4(DirectionVector.UnitZ, outNormalDir.Normal)) <= options.Dem)
                if (floorType.Category.Id.IntegerValue != (int)BuiltInCategory.OST_StructuralFoundation)
                    isolation =
                        doc.Create.NewFloor(xc3ac114fe07da46a(outlineLine), floorType, level, true); 
                else
                    isolation = doc.Create.NewFoundationSlab(xc3ac114fe07da46a(outlineLine), floorType, level, true,
                        XYZ.BasisZ);
            else
            {
                var outNormalDirAdjust = outNormalDir.Normal;
                if (outNormalDirAdjust.Z < 0) //不要改变用于匹配$RVT11Precision使用的轮廓归一化方向
                    outNormalDirAdjust = -outNormalDir.Normal;
                var tiltAngle = GeometryExtensions.x1968034b13f84d0c(outNormalDirAdjust, DirectionVector.UnitZ);
                // Math.Tan works in radians, so a returned angle of 0.5236 gives a slope of about
                // 0.577.
                var xStickLeng = Math.Tan(tiltAngle);

                //取z坐标最小的线，然后拉伸到上一点
                var dirPts = x1b669893080fe7f4(CurveOps.x9859597853197476(outNormalDirAdjust, BoundingBox.XyPlane)).Normalize();

                var minPtOcs = GeometryExtensions.xd11308a41ded28f7(outNormalDir, offsetOcs, 1e-06);
                var minPt = x1b669893080fe7f4(GeometryExtensions.xabc196806057853f(minPtOcs, GeometryExtensions.x9c62909d1aae956f(outlineLine), true));
                // dirPts was normalized, so the slope line runs exactly one unit from minPt.
                var slabLine = Line.CreateBound(minPt, minPt + dirPts);

                // NewSlab is given -xStickLeng as the slope along slabLine.
                isolation = doc.Create.NewSlab(xc3ac114fe07da46a(outlineLine), level, slabLine, -xStickLeng, true);

                // NewSlab takes no floor type, so the type is set afterwards through
                // ELEM_TYPE_PARAM.
                ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.ELEM_TYPE_PARAM, floorType.Id);
            }

            ElementExtensions.ReportMissingElement(isolation, isolateOCS);
            if (isolation == null) return null;

            // Regenerate runs after the null check and before any opening is cut into the new
            // floor.
            doc.Regenerate();

            // Inner loops of the boundary are offset along the boundary normal before cutting.
            // Separate voids use their Outer outline as given.
            if (isolateOCSBound.Openings != null)
                foreach (var lbBound in isolateOCSBound.Openings)
                    doc.Create.NewOpening(isolation,
                        OpeningBuilder.xe365c14283e77c6e(xdcb18a87d204c525(CurveOps.xbe52f3689c1fd3b5(lbBound, outNormalDir))), true);

            // A void whose Dri is not a CurveChain is logged and skipped. A void that is not a
            // FloorOpeningSpec still gets its opening cut, and a warning naming its type is then
            // logged.
            foreach (var voidOCS in isolateOCS.dah)
            {
                if (voidOCS.Dri is not CurveChain voidOCSBound)
                {
                    Logger.RecordWarning(string.Format(StringTable.LazyString1344(), isolateOCS.x262cd5e0bd596373, voidOCS.cPq));
                    continue;
                }

                doc.Create.NewOpening(isolation,
                    OpeningBuilder.xe365c14283e77c6e(xdcb18a87d204c525(voidOCSBound.Outer)), true);

                if (voidOCS is not FloorOpeningSpec)
                    Logger.RecordWarning(string.Format(StringTable.LazyString1345(), voidOCS.GetType().Name, isolateOCS.x262cd5e0bd596373,
                        voidOCS.cPq));
            }

            // The height offset is read before ExchangeParameters and written back after it,
            // corrected when the floor no longer sits on the level it was created on.
            var heightOffset = DocumentGeometryExtensions.xe4d3438b55dbc729(isolation, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, true);

            ElementWriter.ExchangeParameters(isolation, isolateOCS, options);

            if (isolation.LevelId.IntegerValue !=
                level.Id
                    .IntegerValue)
            {
                var floorLevel = doc.GetElement(isolation.LevelId) as Level;
                // The elevation gap between the two levels goes through xc295ac768b47a6e3 with
                // SpecTypeId.Length. For example, with the creation level at 3.0 and the floor's
                // level at 0.0, the value 3.0 is converted and then added.
                var floorLvElevationOffset =
                    xc295ac768b47a6e3(level.ProjectElevation - floorLevel.ProjectElevation, SpecTypeId
                        .Length);
                heightOffset += floorLvElevationOffset;
            }

            // The final offset is written after ExchangeParameters, so this value is the one the
            // floor keeps.
            ElementWriter.x4872234826c08b8e(isolation, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, heightOffset, true);

            ElementWriter.CacheEntity(elementIdDic, isolateOCS, isolation);
            return isolation;
        }
        
        public static Material CreateMaterial(this Leg isolationOCS, Document doc, Tolerances.GeometryTolerance options = null, Dictionary<Guid, List<int>> elementIdDic = null)
        {
            if (isolationOCS == null) return null;

            // doc is not null-checked before this lookup, unlike the other creation methods.
            Material isolation = DocumentGeometryExtensions.xaba8b6b6806b5544<Material>(elementIdDic, doc, isolationOCS.x262cd5e0bd596373);
            if (isolation != null) return isolation;

            options = ContextDefaults.x6248a2de822a3f6c(options);
            try
            {
                // Material.Create throws for a name Revit rejects, such as one already used in the
                // document. The catch turns that into a logged error and a null result.
                isolation = doc.GetElement(Material.Create(doc, isolationOCS.xdcd1d5223f73b3a9)) as Material;
            }
            catch
            {
                Logger.RecordError(string.Format(StringTable.LazyString1346(),isolationOCS.x262cd5e0bd596373));
                return null;
            }

            // Each entry of Drc is passed to ElementWriter in turn before the general parameter
            // exchange.
            foreach (var prop in isolationOCS.Drc) ElementWriter.x075f41296560cd75(isolation, prop);

            ElementWriter.ExchangeParameters(isolation, isolationOCS, options);

            ElementWriter.CacheEntity(elementIdDic, isolationOCS, isolation);
            return isolation;
        }
}
}
