/*
 * Resolves Revit element types, families and materials for model records, and turns family
 * instances into asset and section-geometry records. Type lookup starts at the public
 * FindElementType. It searches the document with a class filter, an optional category filter and a
 * family/type name matcher. When nothing matches and the calibration names a catalog folder, it
 * loads a symbol from the family library instead. ResolveHostAttributes and ResolveElementType try
 * a secondary record's identifier first, then the primary one, and log when the two identifiers
 * differ. CreateInstanceGeometry reads and writes a cache keyed by instance Id, and LINQ delegates
 * are created lazily through ??= into static cache fields and reused on later calls.
 */
namespace RevitExtensions {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    
    
    public static partial class ElementExtensions2 {
        
        /// <summary>
        /// Finds an ElementType by category, family name and type name and returns that ElementType.
        ///     <br />If the type is not in the document, tries to load it from the family library. <br />Overload for Autodesk.Revit.DB.Document.
        /// </summary>
        /// <param name="document">Current document</param>
        /// <param name="familyName">Family containing ElementType must have that name. <br />Set to null in case of type name is unique in document.</param>
        /// <param name="typeName">Mandatory. ElementType must have that type name.</param>
        /// <param name="categories">Categories to be used as a filter, or null. <br />BuiltInCategory.INVALID entries are skipped when loading from the library.</param>
        /// <param name="calibration">Settings or null.</param>
        /// <returns>Matching ElementType or null, if not found.</returns>
        public static global::Autodesk.Revit.DB.ElementType FindElementType(this global::Autodesk.Revit.DB.Document document, string familyName, string typeName, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory> categories = null, global::Configuration4.Calibration calibration = null) {
            // A null or empty type name returns null at once, before calibration defaults are
            // resolved or the document is searched; only the family name may be left null.
            if (string.IsNullOrEmpty(typeName)) {
                return null;
            }
            else {
                // Replaces a null calibration with defaults, so calibration itself needs no null
                // check below; only the Budget chain is checked with ?. before the library
                // fallback.
                calibration = global::Mapping.OptionsDefaults.GetOrDefault(calibration);
                // The document is searched first, through the generic overload with A =
                // ElementType, so any ElementType subclass can match. The library is consulted
                // only when this returns null.
                global::Autodesk.Revit.DB.ElementType elementType = global::RevitExtensions.ElementExtensions2.FindElementType<global::Autodesk.Revit.DB.ElementType>(document, familyName, typeName, categories);
                if (elementType != null) {
                    // Only a type found in the document is passed to ActivateSymbol here. Symbols
                    // loaded from the library further down are returned as they come back from
                    // LoadFamilySymbolFromLibrary.
                    global::RevitExtensions.FamilyElementHelpers.ActivateSymbol(elementType);
                    return elementType;
                }
                else {
                    // The library fallback runs only when Budget, its Catalog and that Catalog's
                    // Folder are all non-null; otherwise the method falls through to return null.
                    if (((calibration.Budget?.Catalog?.Folder) != null)) {
                        // If at least one category passes IsSearchableCategory, categories are
                        // tried one by one; otherwise a single load without a category name is
                        // made. The predicate delegate is built on first use and kept in a static
                        // field for later calls.
                        if (((categories != null) 
                                    && global::System.Linq.Enumerable.Any<global::Autodesk.Revit.DB.BuiltInCategory>(categories, global::RevitExtensions.ElementExtensions2.DelegateCache.SearchableCategoryPredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.IsSearchableCategory)))) {
                            // Walks every category in the caller's order, not only those that
                            // passed the predicate, and returns the first non-null symbol. With
                            // {INVALID, OST_Doors, OST_Windows}, INVALID is skipped, Doors is
                            // tried, and Windows is tried only if Doors gave null.
                            foreach (global::Autodesk.Revit.DB.BuiltInCategory category in categories) {
                                if ((category == global::Autodesk.Revit.DB.BuiltInCategory.INVALID)) {
                                    continue;
                                }
                                
                                // The category is turned into a name string by GetCategoryName
                                // before being handed to the library loader, together with the
                                // Budget and both requested names.
                                global::Autodesk.Revit.DB.FamilySymbol symbol = global::RevitExtensions.FamilyElementHelpers.LoadFamilySymbolFromLibrary(calibration.Budget, document, global::RevitExtensions.ElementExtensions2.GetCategoryName(category), familyName, typeName);
                                if ((default != symbol)) {
                                    return symbol;
                                }
                            }
                        }
                        else {
                            // Reached when categories is null, empty, or has no entry passing
                            // IsSearchableCategory. The single uncategorised load's result is
                            // returned directly, null included.
                            return global::RevitExtensions.FamilyElementHelpers.LoadFamilySymbolFromLibrary(calibration.Budget, document, null, familyName, typeName);
                        }
                    }
                    // Reached when no catalog folder is configured, or when every per-category
                    // library load returned null.
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Variant for a property record: it derives family and type names from
        /// properties.Identifier and then does a document-only search, with no library fallback and
        /// no symbol activation.
        /// </summary>
        private static A FindElementType<A>(this global::Core.IProperties properties, global::Autodesk.Revit.DB.Document document, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory> categories = null) where A : global::Autodesk.Revit.DB.ElementType {
            string familyName;
            string typeName;
            global::RevitExtensions.ElementExtensions2.SplitTypeName(properties, out familyName, out typeName);
            return global::RevitExtensions.ElementExtensions2.FindElementType<A>(document, familyName, typeName, categories);
        }
        
        /// <summary>
        /// Finds an ElementType by category, family name and type name and returns that ElementType.
        ///     <br />Overload for Autodesk.Revit.DB.Document.
        /// </summary>
        /// <typeparam name="A">ElementType descendant type, e.g. FamilySymbol or WallType.</typeparam>
        /// <param name="document">Document.</param>
        /// <param name="familyName">Family name. <br /> Set to null in case of type name is unique in document.</param>
        /// <param name="typeName">ElementType must have that type name.</param>
        /// <param name="categories">Categories to be used as a filter, or null.</param>
        /// <returns>Matching element, or null.</returns>
        private static A FindElementType<A>(this global::Autodesk.Revit.DB.Document document, string familyName, string typeName, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory> categories = null) where A : global::Autodesk.Revit.DB.ElementType {
            // The matcher object carries both names into the predicate used by FirstOrDefault
            // below, so they are set before the collector runs.
            global::RevitExtensions.ElementExtensions2.TypeNameMatcher<A> matcher = new global::RevitExtensions.ElementExtensions2.TypeNameMatcher<A>();
            matcher.FamilyName = familyName;
            matcher.TypeName = typeName;
            // Guards this overload as well, because a type name coming from SplitTypeName is empty
            // when the record's Identifier is empty.
            if (string.IsNullOrEmpty(matcher.TypeName)) {
                return null;
            }
            
            // OfClass(typeof(A)) limits the collector to elements of class A. For example, A =
            // WallType yields only wall types, and A = ElementType yields every element type.
            global::Autodesk.Revit.DB.FilteredElementCollector collector = new global::Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(A));
            // The category filter is added only when some category passes HasCategory; otherwise
            // every category is searched. Entries passing IsCategory become category filters
            // joined by LogicalOrFilter, so an element in any one listed category passes.
            // CategoryDelegateCache<A> is generic, so each A keeps its own cached delegates.
            if (((categories != null) 
                        && global::System.Linq.Enumerable.Any<global::Autodesk.Revit.DB.BuiltInCategory>(categories, global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.AnyPredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.Instance.HasCategory)))) {
                collector = collector.WherePasses(new global::Autodesk.Revit.DB.LogicalOrFilter(global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select(global::System.Linq.Enumerable.Where(categories, 
                                global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.WherePredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.Instance.IsCategory)), 
                            global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.FilterSelector ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, global::Autodesk.Revit.DB.ElementFilter>(global::RevitExtensions.ElementExtensions2.CategoryDelegateCache<A>.Instance.ToCategoryFilter)))));
            }
            
            // With a family name, both family and type name must match. With a null or blank
            // family name, only the type name is compared, and the first element of class A with
            // that name is returned.
            if (!string.IsNullOrWhiteSpace(matcher.FamilyName)) {
                // The Cast to A matches the OfClass(typeof(A)) filter above, and FirstOrDefault
                // stops at the first element passing MatchesFamilyAndType.
                return global::System.Linq.Enumerable.FirstOrDefault<A>(global::System.Linq.Enumerable.Cast<A>(collector), new global::System.Func<A, bool>(matcher.MatchesFamilyAndType));
            }
            else {
                // The type-name-only match runs over plain Elements and converts the hit with as
                // A. The result is null when nothing matches.
                return global::System.Linq.Enumerable.FirstOrDefault<global::Autodesk.Revit.DB.Element>(collector, new global::System.Func<global::Autodesk.Revit.DB.Element, bool>(matcher.MatchesTypeName)) as A;
            }
        }
        
        private static void SplitTypeName(this global::Core.IProperties properties, out string familyName, out string typeName) {
            // Family and type name are both derived from the same Identifier through
            // MappingResolver.
            familyName = global::Mapping.MappingResolver.GetFamilyName(properties.Identifier);
            typeName = global::Mapping.MappingResolver.GetTypeName(properties.Identifier);
            // When the resolver gives no type name, the whole Identifier becomes the type name
            // while the family name stays as resolved. A null or empty family name then leads to a
            // type-name-only search.
            if (string.IsNullOrEmpty(typeName)) {
                typeName = properties.Identifier;
            }
        }
        
        /// <summary>
        /// Finds a host attributes type of class A for a link record, preferring the link's
        /// Secondary identifier and falling back to the link's own.
        /// </summary>
        private static A ResolveHostAttributes<A>(this global::App.Links.ILinkDetail link, global::Autodesk.Revit.DB.Document document, global::Configuration4.Calibration calibration = null) where A : global::Autodesk.Revit.DB.HostObjAttributes {
            // linkType is null only when link is null, so this is the null guard for link. The
            // runtime type later picks the categories and appears in log messages.
            global::System.Type linkType = link?.GetType();
            if ((linkType == default(global::System.Type))) {
                return null;
            }
            
            // differs is true only when both identifiers are non-blank and unequal by ordinal
            // string comparison. With Secondary "W-200" and link "W-250" it is true; when either
            // identifier is blank it is false and nothing is logged.
            bool differs = (((!string.IsNullOrWhiteSpace(link.Secondary?.Identifier) 
                        && !string.IsNullOrWhiteSpace(link.Identifier)) 
                        && (link.Secondary.Identifier != link.Identifier)));
            // The Secondary record is tried first, with categories derived from the link's runtime
            // type. The result is converted with as A, so a found type of another class counts as
            // not found.
            A hostType = (global::RevitExtensions.ElementExtensions2.FindElementType(link.Secondary, document, global::RevitExtensions.ElementExtensions2.GetCategoriesForType(linkType), calibration) as A);
            if ((hostType == null)) {
                // The fallback searches by the link's own identifier with no category filter, in
                // the document only, with no library load.
                hostType = global::RevitExtensions.ElementExtensions2.FindElementType<A>((global::Core.IProperties)link, document, default(global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory>));
                // Logs only when the fallback found a type and the identifiers differ. If both
                // lookups fail, null is returned without a message.
                if (((hostType != null) 
                            && differs)) {
                    // The handler's two numbers are the literal length and hole count used to size
                    // its buffer. The message joins string-table pieces with the link's type name,
                    // a detail text and the link's Uid.
                    global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(152, 3);
                    message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogPrefix());
                    message.AppendFormatted(linkType.Name);
                    message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogMiddle());
                    message.AppendFormatted(global::App.Strings.StringTable.HostTypeLogDetail());
                    message.AppendLiteral(global::App.Strings.StringTable.FallbackTypeLogSuffix());
                    message.AppendFormatted(link.Uid);
                    global::AssemblyHooks.Logger.Write(message.ToStringAndClear());
                }
            }
            else if (differs) {
                // The Secondary lookup succeeded, but its identifier differs from the link's. This
                // is logged with a different suffix than the fallback case, and the Secondary
                // result is kept.
                global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(140, 3);
                message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogPrefix());
                message.AppendFormatted(linkType.Name);
                message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogMiddle());
                message.AppendFormatted(global::App.Strings.StringTable.HostTypeLogDetail());
                message.AppendLiteral(global::App.Strings.StringTable.MismatchTypeLogSuffix());
                message.AppendFormatted(link.Uid);
                global::AssemblyHooks.Logger.Write(message.ToStringAndClear());
            }
            // Null only when neither the Secondary nor the link identifier produced a type of
            // class A.
            return hostType;
        }
        
        /// <summary>
        /// Follows the same secondary-then-primary pattern for any ElementType, with the secondary
        /// record and categories supplied by the caller.
        /// </summary>
        private static global::Autodesk.Revit.DB.ElementType ResolveElementType(this global::Core.IProperties properties, global::Core.IProperties secondary, global::Autodesk.Revit.DB.Document document, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory> categories, global::Configuration4.Calibration calibration = null) {
            // A null properties record returns null. A null secondary is allowed and makes differs
            // false.
            global::System.Type propertiesType = properties?.GetType();
            if ((propertiesType == default(global::System.Type))) {
                return null;
            }
            
            // Reads secondary.Identifier only when secondary is non-null. The identifiers are
            // compared only when both are non-blank.
            bool differs = (((!string.IsNullOrWhiteSpace(secondary != null ? secondary.Identifier : null) 
                        && !string.IsNullOrWhiteSpace(properties.Identifier)) 
                        && (secondary.Identifier != properties.Identifier)));
            // The secondary record is passed on even when null, with the caller's categories and
            // calibration.
            global::Autodesk.Revit.DB.ElementType elementType = global::RevitExtensions.ElementExtensions2.FindElementType(secondary, document, categories, calibration);
            if ((elementType == default(global::Autodesk.Revit.DB.ElementType))) {
                // Unlike ResolveHostAttributes, the fallback keeps the caller's categories and
                // calibration instead of dropping the category filter.
                elementType = global::RevitExtensions.ElementExtensions2.FindElementType(properties, document, categories, calibration);
                if (((elementType != default) 
                            && differs)) {
                    // Two formatted holes: the record's runtime type name and its Uid.
                    global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(176, 2);
                    message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogPrefix());
                    message.AppendFormatted(propertiesType.Name);
                    message.AppendLiteral(global::App.Strings.StringTable.FallbackElementTypeLogSuffix());
                    message.AppendFormatted(properties.Uid);
                    global::AssemblyHooks.Logger.Write(message.ToStringAndClear());
                }
            }
            else if (differs) {
                // Logged when the secondary lookup succeeded but named a different identifier from
                // the primary record.
                global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(164, 2);
                message.AppendLiteral(global::App.Strings.StringTable.HostTypeLogPrefix());
                message.AppendFormatted(propertiesType.Name);
                message.AppendLiteral(global::App.Strings.StringTable.MismatchElementTypeLogSuffix());
                message.AppendFormatted(properties.Uid);
                global::AssemblyHooks.Logger.Write(message.ToStringAndClear());
            }
            // Null when neither identifier matched.
            return elementType;
        }
        
        /// <summary>
        /// Creates the structural asset record for the given material type.
        /// </summary>
        /// <param name="materialType">Material type.</param>
        /// <param name="details">Additional information, appended to the name.</param>
        /// <returns></returns>
        public static global::App.Models.IBeam ToStructuralAsset(this global::Autodesk.Revit.DB.Structure.StructuralMaterialType materialType, string details) {
            // Builds a display name from the material type and optional details, then picks a
            // record class by material type.
            string name;
            // Undefined gets a fixed string-table name. Every other value is formatted into
            // MaterialNameFormat using the enum value's text.
            if ((materialType == global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Undefined)) {
                name = global::App.Strings.StringTable.UndefinedMaterialName();
            }
            else {
                name = string.Format(global::App.Strings.StringTable.MaterialNameFormat(), materialType);
            }
            
            // Details are appended after the separator only when non-blank, so null or whitespace
            // details leave the base name unchanged.
            if (!string.IsNullOrWhiteSpace(details)) {
                name = (name + (global::App.Strings.StringTable.MaterialNameSeparator() + details));
            }
            
            // Aluminum goes to SampleRow.Title, Concrete and PrecastConcrete to
            // SampleRowExtended.Label, Wood to WaveSignal.Label and Steel to
            // PhysicalProperties.Label. Every other value, Undefined included, goes to
            // StatsRow.Code, so the name lands in a different property per class.
            switch (materialType) {
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Aluminum:
                    return new global::App.Models.SampleRow {
                        Title = name,
                    };
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete:
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete:
                    return new global::App.Models.SampleRowExtended {
                        Label = name,
                    };
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Wood:
                    return new global::App.Models.WaveSignal {
                        Label = name,
                    };
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel:
                    return new global::App.Models.PhysicalProperties {
                        Label = name,
                    };
                default:
                    return new global::App.Models.StatsRow {
                        Code = name,
                    };
            }
        }
        
        /// <summary>
        /// Returns the outer boundary loop of a planar face, falling back to the loop with the
        /// largest polygon area when no loop is recognised as outer.
        /// </summary>
        public static global::Autodesk.Revit.DB.CurveLoop GetOuterCurveLoop(this global::Autodesk.Revit.DB.PlanarFace face) {
            global::RevitExtensions.ElementExtensions2.OuterLoopMatcher matcher = new global::RevitExtensions.ElementExtensions2.OuterLoopMatcher();
            matcher.Face = face;
            // The loops are copied into a list because they are enumerated twice: once by the
            // predicate and once by the area fallback.
            System.Collections.Generic.List<global::Autodesk.Revit.DB.CurveLoop> loops = global::System.Linq.Enumerable.ToList(((global::Autodesk.Revit.DB.Face)(matcher.Face)).GetEdgesAsCurveLoops());
            // The first loop accepted by IsOuterLoop wins outright, and no area is computed in
            // that case.
            global::Autodesk.Revit.DB.CurveLoop outerLoop = global::System.Linq.Enumerable.FirstOrDefault<global::Autodesk.Revit.DB.CurveLoop>(loops, matcher.IsOuterLoop);
            if ((outerLoop == default(global::Autodesk.Revit.DB.CurveLoop))) {
                // Starting from double.MinValue lets the first loop whose computed area is a
                // number become the candidate, even when its area is zero.
                double largestArea = double.MinValue;
                foreach (global::Autodesk.Revit.DB.CurveLoop loop in loops) {
                    // Points are gathered fresh per loop, from each curve's tessellation in order,
                    // mapped from XYZ to Point2 by the cached ToPoint selector.
                    System.Collections.Generic.List<global::Geometry.Point2> points = new System.Collections.Generic.List<global::Geometry.Point2>();
                    foreach (var curve in loop) {
                        points.AddRange(global::System.Linq.Enumerable.Select(curve.Tessellate(), global::RevitExtensions.ElementExtensions2.DelegateCache.ToPointSelector ??= new global::System.Func<global::Autodesk.Revit.DB.XYZ, global::Geometry.Point2>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.ToPoint)));
                    }

                    // The area is computed on a Barrier polygon built from the loop's points,
                    // using a tolerance of 1E-06.
                    double area = global::CurveGeometry.GeometryExtensions.GetArea(new global::Geometry.Barrier {
                                Points = points,
                            }, 1E-06);
                    // A strict comparison keeps the earlier loop on equal areas, so loop order
                    // decides ties.
                    if ((area > largestArea)) {
                        largestArea = area;
                        outerLoop = loop;
                    }
                }
            }
            // Null only when the face returns no curve loops.
            return outerLoop;
        }
        
        /// <summary>
        /// Returns the material of the largest-area face across all of the instance's solids.
        /// </summary>
        public static global::Autodesk.Revit.DB.Material GetPrimaryMaterial(this global::Autodesk.Revit.DB.FamilyInstance instance) {
            // A null instance gives null solids. Solids are collected with a fresh default Options
            // and null as the last argument.
            System.Collections.Generic.List<global::Autodesk.Revit.DB.Solid> solids = (instance != null)  
                    ? global::RevitExtensions.ElementExtensions2.GetSolids(instance, new global::Autodesk.Revit.DB.Options(), null)  
                    : null;
            if ((solids == default(System.Collections.Generic.List<global::Autodesk.Revit.DB.Solid>))) {
                return null;
            }
            
            global::Autodesk.Revit.DB.Face largestFace = null;
            foreach (global::Autodesk.Revit.DB.Solid solid in solids) {
                foreach (global::Autodesk.Revit.DB.Face face in solid.Faces) {
                    // The first face seeds largestFace, and later faces replace it only when
                    // strictly larger, so the earliest face wins on a tie.
                    if (((largestFace == default) 
                                || (largestFace.Area < face.Area))) {
                        largestFace = face;
                    }
                }
            }

            // Null when there are no faces, or when the face's material id does not resolve to a
            // Material, because of the as conversion.
            return ((largestFace != default(global::Autodesk.Revit.DB.Face)) ? ((global::Autodesk.Revit.DB.Element)(instance.Document.GetElement(largestFace.MaterialElementId))) : null) as global::Autodesk.Revit.DB.Material;
        }
        
        public static global::App.Rules.RuleTarget GetPlacementKind(this global::Autodesk.Revit.DB.FamilyInstance instance) {
            // The category id is widened to long and cast to BuiltInCategory. instance.Category
            // must be non-null here.
            global::Autodesk.Revit.DB.BuiltInCategory category = (global::Autodesk.Revit.DB.BuiltInCategory)(global::RevitExtensions.ElementExtensions2.ToLongId(instance.Category.Id));
            // Windows map to Value6. Curtain wall panels map to Value6 only when IsWindowPanel
            // holds, and to Value2 otherwise. Doors map to Value3, and every other category maps
            // to Value0.
            if ((category == global::Autodesk.Revit.DB.BuiltInCategory.OST_Windows)) {
                return global::App.Rules.RuleTarget.Value6;
            }
            else if ((category == global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels)) {
                if (global::RevitExtensions.ElementExtensions2.IsWindowPanel(instance)) {
                    return global::App.Rules.RuleTarget.Value6;
                }
                
                return global::App.Rules.RuleTarget.Value2;
            }
            else if ((category == global::Autodesk.Revit.DB.BuiltInCategory.OST_Doors)) {
                return global::App.Rules.RuleTarget.Value3;
            }
            
            return global::App.Rules.RuleTarget.Value0;
        }
        
        /// <summary>
        /// Builds the asset entry list for an instance, choosing between the host wall's type, the
        /// instance's own wall type, or a single-material fallback.
        /// </summary>
        public static global::App.Entries.EntryList CreateInstanceAsset(this global::Autodesk.Revit.DB.FamilyInstance instance, global::Configuration4.Calibration calibration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::Core.IProperties>> cache) {
            // Only instances that are Panels look up a host panel; for any other instance
            // hostPanelId is null.
            global::Autodesk.Revit.DB.ElementId hostPanelId = (instance as global::Autodesk.Revit.DB.Panel)?.FindHostPanel();
            global::Autodesk.Revit.DB.Wall hostWall = default;
            if ((hostPanelId != null)) {
                hostWall = (instance.Document.GetElement(hostPanelId) as global::Autodesk.Revit.DB.Wall);
            }

            // The host path is taken only when the host panel id resolves to a Wall. That wall's
            // type is converted using the wall's sanitized parameter value and the shared cache.
            if (((hostPanelId != default(global::Autodesk.Revit.DB.ElementId)) 
                        && hostWall != default)) {
                global::Autodesk.Revit.DB.HostObjAttributes wallType = (hostWall.Document.GetElement(hostWall.GetTypeId()) as global::Autodesk.Revit.DB.HostObjAttributes);
                string wallValue = global::RevitExtensions.ElementExtensions2.GetSanitizedParameterValue(hostWall, calibration);
                return global::RevitExtensions.ElementBuilders.ConvertHostType(wallType, wallValue, calibration, cache);
            }
            else {
                // Reached for non-panels and for panels without a host wall. Instances in the
                // Walls category convert their own type; everything else falls back to the
                // material asset.
                long categoryId = global::RevitExtensions.ElementExtensions2.ToLongId(instance.Category.Id);
                if ((categoryId == (long)global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls)) {
                    global::Autodesk.Revit.DB.HostObjAttributes hostType = (instance.Document.GetElement(instance.GetTypeId()) as global::Autodesk.Revit.DB.HostObjAttributes);
                    string instanceValue = global::RevitExtensions.ElementExtensions2.GetSanitizedParameterValue(instance, calibration);
                    return global::RevitExtensions.ElementBuilders.ConvertHostType(hostType, instanceValue, calibration, cache);
                }
                
                // The fallback is given the caller's calibration, so material conversion there
                // uses the one passed in.
                return global::RevitExtensions.ElementExtensions2.CreateMaterialFallbackAsset(instance, calibration);
            }
        }
        
        /// <summary>
        /// Wraps the instance's primary material in a one-entry list. When no material is found, it
        /// logs the instance id and uses placeholder names.
        /// </summary>
        private static global::App.Entries.EntryList CreateMaterialFallbackAsset(this global::Autodesk.Revit.DB.FamilyInstance instance, global::Configuration4.Calibration calibration = null) {
            // default(FamilyInstance) is null, so a null instance returns null.
            if ((instance == default(global::Autodesk.Revit.DB.FamilyInstance))) {
                return null;
            }
            
            global::App.Bounds.Position2 materialInfo = null;
            string name = global::App.Strings.StringTable.Text9();
            global::Autodesk.Revit.DB.Material material = global::RevitExtensions.ElementExtensions2.GetPrimaryMaterial(instance);
            if ((material != default(global::Autodesk.Revit.DB.Material))) {
                // Material conversion gets a null cache, so this path neither reads nor stores
                // cached records. The list name follows the converted material's name.
                materialInfo = global::RevitExtensions.ElementBuilders.ConvertMaterial(material, calibration, default(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::Core.IProperties>>));
                name = materialInfo.Name;
            }
            else {
                // The log message carries the instance's Id widened to long, so the instance
                // without a material can be traced.
                global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(107, 1);
                message.AppendLiteral(global::App.Strings.StringTable.MissingMaterialLogPrefix());
                message.AppendFormatted(global::RevitExtensions.ElementExtensions2.ToLongId(instance.Id));
                global::AssemblyHooks.Logger.Write(message.ToStringAndClear());
                name = global::App.Strings.StringTable.UnknownMaterialName();
                materialInfo = new global::App.Bounds.Position2 {
                    Name = global::App.Strings.StringTable.UnknownMaterialLabel(),
                };
            }

            // The single entry gets Weight 0, and the list and its entry share the same name.
            System.Collections.Generic.List<global::App.Entries.Entry> entries = new System.Collections.Generic.List<global::App.Entries.Entry> {
                    new global::App.Entries.Entry {
                        Name = name,
                        Info = materialInfo,
                        Weight = 0,
                    },
                };
            return new global::App.Entries.EntryList {
                Name = name,
                Items = entries,
            };
        }

        /// <summary>
        /// Gets the faces.
        /// </summary>
        public static System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> GetFaces(this global::Autodesk.Revit.DB.Element element, global::Autodesk.Revit.DB.Options options, global::Configuration4.Calibration calibration = null) {
            // Collects every face in an element's geometry: faces listed directly first, then the
            // faces of each solid in order.
            System.Collections.Generic.List<global::Autodesk.Revit.DB.GeometryObject> geometry = global::RevitExtensions.ElementExtensions2.GetGeometryObjects(element, options, calibration);
            // Null geometry yields null, not an empty list, so callers must tell the two apart.
            if ((geometry == default(System.Collections.Generic.List<global::Autodesk.Revit.DB.GeometryObject>))) {
                return null;
            }
            
            // Loose faces are found with the cached IsFace predicate and copied into a new list,
            // to which solid faces are appended.
            System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> faces = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Cast<global::Autodesk.Revit.DB.Face>(global::System.Linq.Enumerable.Where(geometry, global::RevitExtensions.ElementExtensions2.DelegateCache.IsFacePredicate ??= new global::System.Func<global::Autodesk.Revit.DB.GeometryObject, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.IsFace))));
            foreach (global::Autodesk.Revit.DB.Solid solid in global::System.Linq.Enumerable.Where(geometry, global::RevitExtensions.ElementExtensions2.DelegateCache.IsSolidPredicate ??= new global::System.Func<global::Autodesk.Revit.DB.GeometryObject, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.IsSolid))) {
                // Solids whose Faces array is null are skipped. Solids with an empty array add
                // nothing.
                if ((solid.Faces != default(global::Autodesk.Revit.DB.FaceArray))) {
                    foreach (global::Autodesk.Revit.DB.Face face in solid.Faces) {
                        faces.Add(face);
                    }
                }
            }
            
            return faces;
        }

        /// <summary>
        /// Maps a view detail level to a scale factor: Coarse 0, Fine 1, and Medium or any other
        /// value 0.3.
        /// </summary>
        public static double GetDetailLevelScale(this global::Autodesk.Revit.DB.ViewDetailLevel detailLevel) {
            switch (detailLevel) {
                case global::Autodesk.Revit.DB.ViewDetailLevel.Coarse:
                    return 0;
                case global::Autodesk.Revit.DB.ViewDetailLevel.Fine:
                    return 1;
                default:
                    return 0.3;
            }
        }
        
        /// <summary>
        /// Finds a family named by the place record in the document, optionally filtered by
        /// category, and otherwise loads it from the library when listing settings are given.
        /// </summary>
        public static global::Autodesk.Revit.DB.Family FindFamily(this global::App.Exports.PlaceCollection place, global::Autodesk.Revit.DB.Document document, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory> categories, global::Configuration4.ListingSettings settings = null) {
            global::RevitExtensions.ElementExtensions2.FamilyNameMatcher matcher = new global::RevitExtensions.ElementExtensions2.FamilyNameMatcher();
            matcher.Place = place;
            // A null place or a blank place name returns null before the document is touched, and
            // a null document also returns null.
            if (!((matcher.Place != null) 
                        && !string.IsNullOrWhiteSpace(matcher.Place.Name))) {
                return null;
            }
            
            if ((document == default)) {
                return null;
            }
            
            global::Autodesk.Revit.DB.FilteredElementCollector collector = new global::Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(global::Autodesk.Revit.DB.Family));
            // The optional category filter works like the one in FindElementType: it is added only
            // when some category passes HasFamilyCategory, and the matching ones are joined into a
            // LogicalOrFilter.
            if (((categories != default(System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.BuiltInCategory>)) 
                        && global::System.Linq.Enumerable.Any(categories, global::RevitExtensions.ElementExtensions2.DelegateCache.FamilyCategoryAnyPredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.HasFamilyCategory)))) {
                collector = collector.WherePasses(new global::Autodesk.Revit.DB.LogicalOrFilter(global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select(global::System.Linq.Enumerable.Where(categories, 
                                global::RevitExtensions.ElementExtensions2.DelegateCache.FamilyCategoryWherePredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.IsFamilyCategory)), 
                            global::RevitExtensions.ElementExtensions2.DelegateCache.FamilyCategoryFilterSelector ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, global::Autodesk.Revit.DB.ElementFilter>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.ToFamilyCategoryFilter)))));
            }
            
            // The first Family that the name matcher accepts is returned, and the library is not
            // consulted.
            global::Autodesk.Revit.DB.Family family = (global::System.Linq.Enumerable.FirstOrDefault<global::Autodesk.Revit.DB.Element>(collector, matcher.Matches) as global::Autodesk.Revit.DB.Family);
            if ((family != default(global::Autodesk.Revit.DB.Family))) {
                return family;
            }
            
            // The library is consulted only when settings is non-null; otherwise a missing family
            // yields null.
            if ((settings != default(global::Configuration4.ListingSettings))) {
                // If any category passes IsLibraryCategory, each non-INVALID category is tried in
                // order and the first loaded family wins. Otherwise one load without a category
                // name is made, and its result is returned as is.
                if (((categories != null) 
                            && global::System.Linq.Enumerable.Any<global::Autodesk.Revit.DB.BuiltInCategory>(categories, global::RevitExtensions.ElementExtensions2.DelegateCache.LibraryCategoryPredicate ??= new global::System.Func<global::Autodesk.Revit.DB.BuiltInCategory, bool>(global::RevitExtensions.ElementExtensions2.DelegateCache.DelegateSource.IsLibraryCategory)))) {
                    foreach (global::Autodesk.Revit.DB.BuiltInCategory category in categories) {
                        if ((category == global::Autodesk.Revit.DB.BuiltInCategory.INVALID)) {
                            continue;
                        }

                        family = global::RevitExtensions.FamilyElementHelpers.LoadFamilyFromLibrary(settings, document, global::RevitExtensions.ElementExtensions2.GetCategoryName(category), matcher.Place.Name);
                        if ((family != default(global::Autodesk.Revit.DB.Family))) {
                            return family;
                        }
                    }
                }
                else {
                    return global::RevitExtensions.FamilyElementHelpers.LoadFamilyFromLibrary(settings, document, null, matcher.Place.Name);
                }
            }
            return null;
        }
        
        public static object GetParameterValue(this global::Autodesk.Revit.DB.Parameter parameter) {
            // Delegates entirely to GetParameterValue2, so both names give the same value.
            return global::RevitExtensions.ElementExtensions2.GetParameterValue2(parameter);
        }
        
        /// <summary>
        /// Builds a section geometry record for a family instance from its material, its symbol's
        /// profile and a measure. The result is cached by instance Id so later calls return the
        /// same record.
        /// </summary>
        public static global::Symbols.SymbolSource CreateInstanceGeometry(this global::Autodesk.Revit.DB.FamilyInstance instance, global::Configuration4.Calibration calibration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::Core.IProperties>> cache = null) {
            // Instances without a symbol return null, since the profile, name and parameters all
            // come from the symbol.
            if ((((instance == default(global::Autodesk.Revit.DB.FamilyInstance))) 
                        || (instance.Symbol == default(global::Autodesk.Revit.DB.FamilySymbol)))) {
                return null;
            }
            
            // A cached MaterialSpec for this instance Id short-circuits all building below.
            global::Symbols.MaterialSpec spec = global::RevitExtensions.ElementExtensions2.GetDictionaryEntry<global::Symbols.MaterialSpec>(cache, instance.Id);
            if ((spec != null)) {
                return spec;
            }
            
            global::App.Bounds.Position2 material = global::RevitExtensions.ElementExtensions2.GetInstanceMaterial(instance, calibration, cache);
            global::App.Phases.IPhaseSource profile = global::RevitExtensions.ElementBuilders.BuildSectionProfile(instance.Symbol, calibration, cache);
            // A missing profile is logged by symbol name, but building continues, so
            // OutlineFactory.Create receives a null profile.
            if ((profile == default(global::App.Phases.IPhaseSource))) {
                global::RevitExtensions.FamilyElementHelpers.LogFamilySymbolName(instance.Symbol);
            }
            
            // For mirrored instances, a curve profile is rebuilt from curves mirrored about an
            // axis with direction UnitX. Band and threshold profiles are rebuilt from their six
            // values with the first flag set to true. Any other profile kind is left unmirrored.
            if (((profile != null) 
                        && instance.Mirrored)) {
                if ((profile is global::App.Phases.SampleList)) {
                    global::RevitExtensions.ElementExtensions2.MirrorContext mirror = new global::RevitExtensions.ElementExtensions2.MirrorContext();
                    mirror.Axis = new global::Geometry.Line2 {
                            Direction = global::Geometry.Vector3.UnitX,
                        };
                    profile = global::Factories.PointFactory.CreateFromCurves(global::System.Linq.Enumerable.Select(profile.Elements, new global::System.Func<global::Geometry.Curve2, global::Geometry.Curve2>(mirror.Mirror)), true);
                }
                else if ((profile is global::App.Phases.BandSettings)) {
                    global::App.Phases.BandSettings band = ((global::App.Phases.BandSettings)(profile));
                    profile = global::Factories.PointFactory.CreateBand(band.FirstValue, band.SecondValue, band.ThirdValue, band.FourthValue, band.FifthValue, band.SixthValue, true, false);
                }
                else if ((profile is global::App.Phases.ThresholdSettings)) {
                    global::App.Phases.ThresholdSettings threshold = ((global::App.Phases.ThresholdSettings)(profile));
                    profile = global::Factories.PointFactory.CreateThreshold(threshold.FirstValue, threshold.SecondValue, threshold.ThirdValue, threshold.FourthValue, threshold.FifthValue, threshold.SixthValue, true);
                }
            }

            // The measure comes from the instance, while the display name comes from its symbol.
            double measure = global::RevitExtensions.ElementExtensions2.GetInstanceMeasure(instance, calibration);
            spec = global::Section.Outlines.OutlineFactory.Create(profile, material, measure, global::RevitExtensions.ElementExtensions2.GetTypeDisplayName(instance.Symbol));
            global::RevitExtensions.ElementExtensions.AddElementAssemblyData(spec, instance.Symbol);
            // calibration must be non-null here because ModelSettings is read directly; unlike
            // FindElementType, this method does not substitute defaults.
            global::RevitExtensions.ElementExtensions.CopyElementParameters((global::Core.IProperties)spec, instance.Symbol, calibration.ModelSettings);
            global::RevitExtensions.ElementExtensions.ApplyPropertyMappings(spec, instance.Symbol, calibration.ModelSettings);
            // The record is stored under the instance Id after parameters and mappings are
            // applied. A later call with the same cache returns it at the lookup above.
            global::RevitExtensions.ElementExtensions.SetDictionaryEntry(cache, instance.Id, (global::Core.IProperties)spec);
            return spec;
        }
        
        /// <summary>
        /// Follows the same steps as CreateInstanceGeometry, except that a missing profile is not
        /// logged and curve mirroring uses MirrorContext2.
        /// </summary>
        public static global::Symbols.SymbolSource CreateInstanceGeometry2(this global::Autodesk.Revit.DB.FamilyInstance instance, global::Configuration4.Calibration calibration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::Core.IProperties>> cache = null) {
            if ((((instance == default(global::Autodesk.Revit.DB.FamilyInstance))) 
                        || (instance.Symbol == default(global::Autodesk.Revit.DB.FamilySymbol)))) {
                return null;
            }
            
            // A cached MaterialSpec for this instance Id is returned directly, skipping material,
            // profile and mapping work.
            global::Symbols.MaterialSpec spec = global::RevitExtensions.ElementExtensions2.GetDictionaryEntry<global::Symbols.MaterialSpec>(cache, instance.Id);
            if ((spec != null)) {
                return spec;
            }
            
            global::App.Bounds.Position2 material = global::RevitExtensions.ElementExtensions2.GetInstanceMaterial(instance, calibration, cache);
            global::App.Phases.IPhaseSource profile = global::RevitExtensions.ElementBuilders.BuildSectionProfile(instance.Symbol, calibration, cache);
            // The mirror condition is written in reverse order but is equivalent: both a mirrored
            // instance and a non-null profile are required.
            if ((instance.Mirrored 
                        && (profile != default(global::App.Phases.IPhaseSource)))) {
                if ((profile is global::App.Phases.SampleList)) {
                    global::RevitExtensions.ElementExtensions2.MirrorContext2 mirror = new global::RevitExtensions.ElementExtensions2.MirrorContext2();
                    mirror.Axis = new global::Geometry.Line2 {
                            Direction = global::Geometry.Vector3.UnitX,
                        };
                    profile = global::Factories.PointFactory.CreateFromCurves(global::System.Linq.Enumerable.Select(profile.Elements, new global::System.Func<global::Geometry.Curve2, global::Geometry.Curve2>(mirror.Mirror)), true);
                }
                else if ((profile is global::App.Phases.BandSettings)) {
                    global::App.Phases.BandSettings band = ((global::App.Phases.BandSettings)(profile));
                    profile = global::Factories.PointFactory.CreateBand(band.FirstValue, band.SecondValue, band.ThirdValue, band.FourthValue, band.FifthValue, band.SixthValue, true, false);
                }
                else if ((profile is global::App.Phases.ThresholdSettings)) {
                    global::App.Phases.ThresholdSettings threshold = ((global::App.Phases.ThresholdSettings)(profile));
                    profile = global::Factories.PointFactory.CreateThreshold(threshold.FirstValue, threshold.SecondValue, threshold.ThirdValue, threshold.FourthValue, threshold.FifthValue, threshold.SixthValue, true);
                }
            }

            // From here the record is built, filled from the symbol and cached in the same order
            // as in CreateInstanceGeometry; calibration must again be non-null.
            double measure = global::RevitExtensions.ElementExtensions2.GetInstanceMeasure(instance, calibration);
            spec = global::Section.Outlines.OutlineFactory.Create(profile, material, measure, global::RevitExtensions.ElementExtensions2.GetTypeDisplayName(instance.Symbol));
            global::RevitExtensions.ElementExtensions.AddElementAssemblyData(spec, instance.Symbol);
            global::RevitExtensions.ElementExtensions.CopyElementParameters((global::Core.IProperties)spec, instance.Symbol, calibration.ModelSettings);
            global::RevitExtensions.ElementExtensions.ApplyPropertyMappings(spec, instance.Symbol, calibration.ModelSettings);
            global::RevitExtensions.ElementExtensions.SetDictionaryEntry(cache, instance.Id, (global::Core.IProperties)spec);
            return spec;
        }
    }
}
