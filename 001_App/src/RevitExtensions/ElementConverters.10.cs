namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using LineSegment = Geometry.LineSegment;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;
    using Annotations3;
    using App.Configuration;
    using App.Curves;
    using App.Geometry;
    using App.Graph2;
    using App.Models4;
    using App.Contracts3;
    using Pricing;
    using Core.Models;
    using Diagnostics;
    using Geometry;
    using Geometry.Sections;
    using Mapping;
    using Model;
    using Model.Offsets;
    using Model.Ports;
    using Options;
    using Resources;
    using Text;

    public static partial class ElementConverters
    {
        private static FlaggedCurve GetZProfileSection(this FamilySymbol symbol)
        {
            double height, flangeLength, flangeThickness, webThickness, innerFillet, flangeFillet;
            var section = symbol.GetStructuralSection();
            if (section is StructuralSectionZProfile zProfile)
            {
                height = ConvertToInternal(zProfile.Height, SpecTypeId.SectionDimension);
                flangeLength = ConvertToInternal(zProfile.BottomFlangeLength, SpecTypeId.SectionDimension);
                flangeThickness = ConvertToInternal(zProfile.WallNominalThickness, SpecTypeId.SectionDimension);
                // The section data has one nominal wall thickness, so both the flange and the web
                // take that value. The flange fillet has no counterpart in the section data and is
                // zero.
                webThickness = ConvertToInternal(zProfile.WallNominalThickness, SpecTypeId.SectionDimension);
                innerFillet = ConvertToInternal(zProfile.InnerFillet, SpecTypeId.SectionDimension);
                flangeFillet = 0.0;
            }
            else
            {
                // When the type has no Z-profile section data, the dimensions are read from named
                // parameters, and each missing one comes back as NaN.
                Logger.Log(string.Format(StringTable.ProfileSectionFallbackMessage(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
                height = ElementExtensions.GetDoubleParameterInGroups(symbol, HeightParameterNames, ParameterGroups, true);
                flangeLength = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeLengthParameterNames, ParameterGroups, true);
                flangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, ColdFormedWallThicknessParameterNames, ParameterGroups, true);
                webThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeThicknessParameterNames, ParameterGroups, true);
                innerFillet = ElementExtensions.GetDoubleParameterInGroups(symbol, InnerFilletParameterNames, ParameterGroups, true);
                flangeFillet = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeFilletParameterNames, ParameterGroups, true);
            }
            // A missing fillet is not fatal, so it defaults to zero. A missing height, flange
            // length or thickness gives no section.
            if (double.IsNaN(innerFillet)) innerFillet = 0.0;
            if (double.IsNaN(flangeFillet)) flangeFillet = 0.0;
            if (!double.IsNaN(height) &&
                !double.IsNaN(flangeLength) &&
                !double.IsNaN(flangeThickness) &&
                !double.IsNaN(webThickness))
                return SectionFactory.CreatePlaceholderSection(height, flangeLength, flangeThickness, webThickness, innerFillet, flangeFillet);
            return null;
        }

        /// <summary>
        /// Builds a round hollow section from pipe or round HSS section data, falling back to type
        /// parameters when neither is present.
        /// </summary>
        private static TwoValueSet GetRoundSection(this FamilySymbol symbol)
        {
            double wallThickness, diameter;
            var section = symbol.GetStructuralSection();
            if (section is StructuralSectionPipeStandard pipe)
            {
                wallThickness = ConvertToInternal(pipe.WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = ConvertToInternal(pipe.Diameter, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionRoundHSS roundHss)
            {
                wallThickness = ConvertToInternal(roundHss.WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = ConvertToInternal(roundHss.Diameter, SpecTypeId.SectionDimension);
            }
            else
            {
                Logger.Log(string.Format(StringTable.ProfileSectionFallbackMessage(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
                wallThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListEighteen, ParameterGroups, true);
                diameter = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListOne, ParameterGroups, true);
            }
            // First try the diameter from the section data or the parameters. If that fails, try
            // the fallback parameter, which is doubled, so a fallback value of 0.1 gives a
            // diameter of 0.2. The wall thickness is still required either way.
            if (!double.IsNaN(diameter) && !double.IsNaN(wallThickness)) return SectionFactory.CreateHalfCircle(diameter, wallThickness);
            var fallbackDiameter = ElementExtensions.GetDoubleParameterInGroups(symbol, DiameterFallbackParameterNames, ParameterGroups, true);
            if (!double.IsNaN(fallbackDiameter) && !double.IsNaN(wallThickness)) return SectionFactory.CreateHalfCircle(fallbackDiameter * 2, wallThickness);
            return null;
        }

        private static LineSegment GetMullionEndPoints(this Mullion mullion)
        {
            // A null mullion or one without a location curve yields null instead of throwing.
            var curve = mullion?.LocationCurve;
            if (curve == null) return null;
            return new LineSegment
            {
                First = XyzToPointData(curve.GetEndPoint(0)),
                Second = XyzToPointData(curve.GetEndPoint(1))
            };
        }
        public static Element ResolveElement(this PaymentRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateWall(record, document, settings, cache);
        }

        public static Element ResolveElement(this OrderRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateFloor(record, document, settings, cache);
        }

        public static Element ResolveElement(this ReceiptRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateRoof(record, document, settings, cache);
        }

        public static Element ResolveElement(this Node node, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateMaterial(node, document, settings, cache);
        }

        public static Element ResolveElement(this ExtendedLabel label, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolvePlanView(label, document, settings, cache);
        }

        public static Element ResolveElement(this PositionInfo position, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveViewport(position, document, settings, cache);
        }

        public static Element ResolveElement(this LabelInfo label, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveSheet(label, document, settings, cache);
        }

        public static Element ResolveElement(this IPivotBinding binding, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return PlaceFamilyInstance(binding, document, settings, cache);
        }

        public static Element ResolveElement(this TextValueList values, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveFamily(values, document, settings, cache);
        }

        public static Element ResolveElement(this TextValue value, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveElementType(value, document, settings, cache);
        }

        public static Element ResolveElement(this ComplexPipe pipe, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateDuct(pipe, document, settings, cache);
        }

        public static Element ResolveElement(this Core.Models.Segment segment, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreatePipe(segment, document, settings, cache);
        }

        public static Element ResolveElement(this OffsetOptions offsetOptions, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreatePipeSegment(offsetOptions, document, settings, cache);
        }
        /// <summary>
        /// Each ResolveElement overload sends one imported model type to its matching creation or
        /// lookup routine, passing the settings and id cache through unchanged.
        /// </summary>
        public static Element ResolveElement(this SettingEntry entry, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return GetOrCreateGrid(entry, document, settings, cache);
        }
    }
}
