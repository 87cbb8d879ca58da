using System;
using System.Collections.Generic;
using System.Linq;
using Element = Autodesk.Revit.DB.Element;
using App.Catalog;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Models3;
using App.Quoting;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using Annotations3;
using Diagnostics;
using DynamicBinding;
using ElementGraphModels;
using Geometry;
using Geometry.Sections;
using Options;
using Pricing;
using Resources;
using Autodesk.Revit.DB;
using MathN = System.Math;
using StructType = Autodesk.Revit.DB.Structure.StructuralMaterialType;
using SectType = Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionShape;
namespace RevitExtensions
{
  public static partial class ElementConverters
  {
    private static ExtendedCalibration GetWeldedISectionProfile(this FamilySymbol symbol) {
      double height;
      double topFlangeWidth;
      double bottomFlangeWidth;
      double webThickness;
      double topFlangeThickness;
      double bottomFlangeThickness;
      double filletRadius;
      var section = symbol.GetStructuralSection();
      if(section is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded) {
        var welded = section as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded;
        height = ConvertToInternal(((Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangular)welded)
          .Height, SpecTypeId.SectionDimension);
        topFlangeWidth = ConvertToInternal(welded.TopFlangeWidth, SpecTypeId.SectionDimension);
        bottomFlangeWidth = ConvertToInternal(welded.BottomFlangeWidth, SpecTypeId.SectionDimension);
        webThickness = ConvertToInternal(welded.WebThickness, SpecTypeId.SectionDimension);
        topFlangeThickness = ConvertToInternal(welded.TopFlangeThickness, SpecTypeId.SectionDimension);
        bottomFlangeThickness = ConvertToInternal(welded.BottomFlangeThickness, SpecTypeId.SectionDimension);
        // Welded sections from the structural section API define no fillet, so zero is used here.
        filletRadius = 0.0;
      }
      else {
        Logger.LogWarning(string.Format(StringTable.NonWeldedSectionWarning(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
        height = ElementExtensions.GetDoubleParameterInGroups(symbol, HeightParameterNames, ParameterGroups, true);
        topFlangeWidth = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListSix, ParameterGroups, true);
        bottomFlangeWidth = ElementExtensions.GetDoubleParameterInGroups(symbol, BottomFlangeWidthParamNames, ParameterGroups, true);
        webThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, ColdFormedWallThicknessParameterNames, ParameterGroups, true);
        topFlangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListNine, ParameterGroups, true);
        bottomFlangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, BottomFlangeThicknessParamNames, ParameterGroups, true);
        filletRadius = ElementExtensions.GetDoubleParameterInGroups(symbol, ArcDimensionParamNames, ParameterGroups, true);
      }
      // A NaN fillet radius falls back to a second dimension, taken to be measured from the web
      // centre at 45 degrees: r = (d - tw/2) / sqrt(2). For example, d = 0.10 and tw = 0.02 give
      // (0.10 - 0.01) / 1.4142 ≈ 0.0636. If the fallback or the web thickness is missing, the
      // radius is 0.
      if(double.IsNaN(filletRadius)) {
        filletRadius = ElementExtensions.GetDoubleParameterInGroups(symbol, FallbackDimensionParamNames, ParameterGroups, true);
        if(!double.IsNaN(filletRadius) && !double.IsNaN(webThickness))
          filletRadius = (filletRadius - webThickness / 2.0) / MathN.Sqrt(2.0);
        else
          filletRadius = 0.0;
      }
      // Any missing dimension other than the fillet makes the profile null, so the caller falls
      // back to face-edge geometry.
      if(!double.IsNaN(height) && !double.IsNaN(topFlangeWidth) && !double.IsNaN(bottomFlangeWidth)
          && !double.IsNaN(webThickness) && !double.IsNaN(topFlangeThickness) && !double.IsNaN(bottomFlangeThickness))
        return SectionFactory.CreateIBeamSection(
          height, topFlangeWidth, bottomFlangeWidth, webThickness, topFlangeThickness, bottomFlangeThickness, filletRadius);
      return null;
    }
  }
}
