/*
 * Turns model objects into Revit elements by choosing a converter for each source type.
 * ToElementOrReport is the entry point. It rejects a null source, then passes the source as
 * dynamic so that its runtime type selects one of the ResolveElement overloads. Each public
 * overload either forwards to a Create or Resolve method or reports a type mismatch and returns
 * null. A private IEntity overload catches any type without its own overload and also returns
 * null, and ToElementOrReport logs every null result. The static arrays hold name lists read from
 * Resources.StringTable plus two parameter groups, built once when the class's static fields
 * initialize.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using ClosedXML.Excel;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using Curve = Autodesk.Revit.DB.Curve;
using DataFormats = System.Windows.Forms.DataFormats;
using File = System.IO.File;
using Path = System.IO.Path;
using Cells = App.Models3;
using ModelComponents = Model.Components;
namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Forwards to CreateCableTray with the arguments as given, so config and elementIds arrive
        /// there as null when the caller leaves them out.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Core.Models.SimplePipe source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateCableTray(source, document, config, elementIds);

        /// <summary>
        /// Same pass-through pattern as above, routed to CreateRebar.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Forces.IShaped source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateRebar(source, document, config, elementIds);

        /// <summary>
        /// Returns whatever ResolveElementType yields for these settings, typed as Element.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Geo.AngleUnits.OffsetSettings source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => ResolveElementType(source, document, config, elementIds);

        public static Autodesk.Revit.DB.Element ResolveElement(this Model.Groups.DocumentInfo source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => ResolveParameter(source, document, config, elementIds);

        /// <summary>
        /// Same pass-through pattern as above, routed to CreateAssemblyInstance.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Model.Ports.GroupList source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateAssemblyInstance(source, document, config, elementIds);

        /// <summary>
        /// A DataRecord is reported as not matching Model.IPivotBinding and yields null. When
        /// reached through ToElementOrReport, that null also triggers LogItemError, so the item is
        /// reported by two separate calls.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Cells.DataRecord source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<Guid, List<long>> elementIds = null)
        {
            FamilyLoaderExtensions.ReportTypeMismatch(source, typeof(Model.IPivotBinding));
            return null;
        }

        /// <summary>
        /// Same mismatch pattern as the DataRecord overload, but checked against Model.IBindingSet.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this App.Models4.Order source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<Guid, List<long>> elementIds = null)
        {
            FamilyLoaderExtensions.ReportTypeMismatch(source, typeof(Model.IBindingSet));
            return null;
        }

        /// <summary>
        /// Fallback for the dynamic dispatch. Its parameter is the IEntity interface, so any
        /// overload whose type is more specific for the runtime source wins over it, and it runs
        /// only when none fits. It is private yet still reachable, because the dynamic call is
        /// bound from inside this class.
        /// </summary>
        private static Autodesk.Revit.DB.Element ResolveElement(this App.Contracts3.IEntity source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<Guid, List<long>> elementIds = null)
            => null;
        /// <summary>
        /// Callers with a statically typed IEntity use this method so that the most specific
        /// converter is chosen for the object's actual type rather than its declared type.
        /// </summary>
        public static Autodesk.Revit.DB.Element ToElementOrReport(this App.Contracts3.IEntity source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<Guid, List<long>> elementIds = null)
        {
            // A null source is logged with a fixed message and returns at once, before the dynamic
            // call, so LogItemError never sees null.
            if (source == null) { Diagnostics.Logger.Log(Resources.StringTable.CachedString1391()); return null; }

            // Casting to dynamic defers the overload choice to run time and uses the source's
            // actual type, while document, config and elementIds keep their static types. The call
            // is written as a plain static call because extension-method syntax is not bound on
            // dynamic receivers. If the runtime type fits two overloads equally well, the binder
            // throws a RuntimeBinderException instead of returning null.
            Autodesk.Revit.DB.Element element = ResolveElement(source as dynamic, document, config, elementIds);

            // The object cast makes this a plain reference test that bypasses any == operator
            // defined on Element types.
            if ((object)element == null)
                FamilyLoaderExtensions.LogItemError(source);

            return element;
        }

        /// <summary>
        /// Two built-in parameter groups held together as one fixed-order array.
        /// </summary>
        static readonly BuiltInParameterGroup[] ParameterGroups = {
            BuiltInParameterGroups.ParameterGroup5000225,
            BuiltInParameterGroups.ParameterGroup5000101
        };

        /// <summary>
        /// Each entry in these name arrays is fetched from Resources.StringTable once, when the
        /// class's static fields initialize. Several entries recur across lists; for example,
        /// CachedString1393 and CachedString1394 appear in both this list and HeightParameterNames.
        /// </summary>
        static readonly string[] NameListOne = {
            Resources.StringTable.CachedString1392(),
            Resources.StringTable.CachedString1137(),
            Resources.StringTable.CachedString1393(),
            Resources.StringTable.CachedString1394(),
            Resources.StringTable.CachedString1395()
        };

        /// <summary>
        /// CachedString1398 is shared with NameListFive and InnerFilletParameterNames, and
        /// CachedString1399 with InnerFilletParameterNames, so changing that string table entry
        /// changes each of these lists.
        /// </summary>
        static readonly string[] DiameterFallbackParameterNames = {
            Resources.StringTable.CachedString1396(),
            Resources.StringTable.CachedString1397(),
            Resources.StringTable.CachedString1398(),
            Resources.StringTable.CachedString1399()
        };

        /// <summary>
        /// Ten entries in a fixed order. CachedString1406 here also appears in the flange length,
        /// NameListSix and bottom flange width lists.
        /// </summary>
        static readonly string[] HeightParameterNames = {
            Resources.StringTable.CachedString1400(),
            Resources.StringTable.CachedString1401(),
            Resources.StringTable.CachedString1402(),
            Resources.StringTable.CachedString1263(),
            Resources.StringTable.CachedString1393(),
            Resources.StringTable.CachedString1403(),
            Resources.StringTable.CachedString1394(),
            Resources.StringTable.CachedString1404(),
            Resources.StringTable.CachedString1405(),
            Resources.StringTable.CachedString1406()
        };

        /// <summary>
        /// Mixes a GetCachedText601 entry with the CachedString entries used elsewhere; it also
        /// shares CachedString1406, CachedString1408, CachedString1409 and CachedString1394 with
        /// other lists.
        /// </summary>
        static readonly string[] FlangeLengthParameterNames = {
            Resources.StringTable.CachedString1407(),
            Resources.StringTable.GetCachedText601(),
            Resources.StringTable.CachedString1406(),
            Resources.StringTable.CachedString1408(),
            Resources.StringTable.CachedString1409(),
            Resources.StringTable.CachedString1410(),
            Resources.StringTable.CachedString1411(),
            Resources.StringTable.CachedString1394()
        };

        static readonly string[] NameListFive = {
            Resources.StringTable.CachedString1412(),
            Resources.StringTable.CachedString1398(),
            Resources.StringTable.CachedString1413()
        };

        static readonly string[] NameListSix = {
            Resources.StringTable.CachedString1414(),
            Resources.StringTable.CachedString1415(),
            Resources.StringTable.CachedString1416(),
            Resources.StringTable.CachedString1417(),
            Resources.StringTable.CachedString1418(),
            Resources.StringTable.CachedString1406(),
            Resources.StringTable.CachedString1408(),
            Resources.StringTable.CachedString1419(),
            Resources.StringTable.CachedString1409()
        };

        /// <summary>
        /// Same length as NameListSix, and its last four positions match it entry for entry:
        /// CachedString1406, CachedString1408, then its own entry, then CachedString1409.
        /// </summary>
        static readonly string[] BottomFlangeWidthParamNames = {
            Resources.StringTable.CachedString1420(),
            Resources.StringTable.CachedString1421(),
            Resources.StringTable.CachedString1422(),
            Resources.StringTable.CachedString1423(),
            Resources.StringTable.CachedString1424(),
            Resources.StringTable.CachedString1406(),
            Resources.StringTable.CachedString1408(),
            Resources.StringTable.CachedString1425(),
            Resources.StringTable.CachedString1409()
        };

        /// <summary>
        /// CachedString1428 is shared by six lists here: this one, NameListNine, both flange
        /// thickness lists, InnerFilletParameterNames2 and NameListEighteen. CachedString1429 is in
        /// all of these except InnerFilletParameterNames2.
        /// </summary>
        static readonly string[] ColdFormedWallThicknessParameterNames = {
            Resources.StringTable.CachedString1129(),
            Resources.StringTable.CachedString1426(),
            Resources.StringTable.CachedString1427(),
            Resources.StringTable.CachedString1428(),
            Resources.StringTable.CachedString1429()
        };

        static readonly string[] NameListNine = {
            Resources.StringTable.CachedString1130(),
            Resources.StringTable.CachedString1430(),
            Resources.StringTable.CachedString1431(),
            Resources.StringTable.CachedString1432(),
            Resources.StringTable.CachedString1429(),
            Resources.StringTable.CachedString1428()
        };

        static readonly string[] BottomFlangeThicknessParamNames = {
            Resources.StringTable.CachedString1131(),
            Resources.StringTable.CachedString1433(),
            Resources.StringTable.CachedString1434(),
            Resources.StringTable.CachedString1432(),
            Resources.StringTable.CachedString1429(),
            Resources.StringTable.CachedString1428()
        };

        static readonly string[] FlangeThicknessParameterNames = {
            Resources.StringTable.CachedString1435(),
            Resources.StringTable.CachedString1436(),
            Resources.StringTable.CachedString1432(),
            Resources.StringTable.CachedString1429(),
            Resources.StringTable.CachedString1428()
        };

        /// <summary>
        /// A single-entry array, kept as an array so it can sit beside the longer name lists.
        /// </summary>
        static readonly string[] ArcDimensionParamNames = {
            Resources.StringTable.CachedString1437()
        };

        /// <summary>
        /// Also a single entry, from a different string table slot than the arc list above.
        /// </summary>
        static readonly string[] FallbackDimensionParamNames = {
            Resources.StringTable.CachedString1438()
        };

        static readonly string[] InnerFilletParameterNames = {
            Resources.StringTable.CachedString1439(),
            Resources.StringTable.CachedString1440(),
            Resources.StringTable.CachedString1398(),
            Resources.StringTable.CachedString1413(),
            Resources.StringTable.CachedString1441(),
            Resources.StringTable.CachedString1442(),
            Resources.StringTable.CachedString1443(),
            Resources.StringTable.CachedString1399()
        };

        /// <summary>
        /// CachedString1446 and CachedString1447 here also appear in NameListSeventeen.
        /// </summary>
        static readonly string[] FlangeFilletParameterNames = {
            Resources.StringTable.CachedString1444(),
            Resources.StringTable.CachedString1445(),
            Resources.StringTable.CachedString1446(),
            Resources.StringTable.CachedString1447()
        };

        static readonly string[] InnerFilletParameterNames2 = {
            Resources.StringTable.CachedString1448(),
            Resources.StringTable.CachedString1449(),
            Resources.StringTable.CachedString1413(),
            Resources.StringTable.CachedString1443(),
            Resources.StringTable.CachedString1450(),
            Resources.StringTable.CachedString1428()
        };

        static readonly string[] NameListSeventeen = {
            Resources.StringTable.CachedString1451(),
            Resources.StringTable.CachedString1452(),
            Resources.StringTable.CachedString1446(),
            Resources.StringTable.CachedString1447(),
            Resources.StringTable.CachedString1453(),
            Resources.StringTable.CachedString1441(),
            Resources.StringTable.CachedString1442()
        };

        static readonly string[] NameListEighteen = {
            Resources.StringTable.CachedString1454(),
            Resources.StringTable.CachedString1455(),
            Resources.StringTable.CachedString1428(),
            Resources.StringTable.CachedString1429()
        };
        /// <summary>
        /// Catalog2 is reported against Model.IBindingSet, the same expected type used for Order,
        /// and yields null.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Cells.Catalog2 source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<Guid, List<long>> elementIds = null)
        {
            FamilyLoaderExtensions.ReportTypeMismatch(source, typeof(Model.IBindingSet));
            return null;
        }

        /// <summary>
        /// Both remaining overloads go to CreateFamilyInstance. The CreateFamilyInstance overload
        /// that runs is fixed at compile time by the declared source type, because these forwarding
        /// calls are not dynamic.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this ModelComponents.ComponentNode source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateFamilyInstance(source, document, config, elementIds);
        public static Autodesk.Revit.DB.Element ResolveElement(this Reporting.Options.ReportOptions source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateFamilyInstance(source, document, config, elementIds);
    }
}
