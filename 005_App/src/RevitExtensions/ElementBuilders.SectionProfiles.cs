/*
 * Builds cross-section profile objects for I, tee, Z and round shapes from a Revit family type,
 * using the same pattern in each of the four private extension methods. Each method first asks the
 * type for its structural section. When that section is one of the recognized Revit section
 * classes, it reads the dimensions from the section's properties and passes each one through Round
 * with the section-dimension spec. Otherwise it logs a message naming the type and its id, then
 * reads the same dimensions from type parameters whose names come from lists such as
 * HeightParamNames. Missing fillets become zero, and a missing main dimension makes the method
 * return null instead of calling PointFactory; the round method first tries an alternate diameter
 * parameter.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure.StructuralSections;
using App.Phases;
using App.Strings;
using AssemblyHooks;
using x6460ca282b3de116;
namespace RevitExtensions
{
    /// <summary>
    /// Класс с методами расширения для анализа типоразмеров семейств.
    /// </summary>
    public static partial class ElementBuilders
    {
        #region Свойства и методы

        /// <summary>
        /// Возвращает приблизительный тип поперечного сечения I-образной балки.
        /// </summary>
        /// <param name="element">Экземпляр типоразмера <see cref="FamilySymbol"/>.</param>
        /// <returns>Тип сечения.</returns>
        private static ShortSchedule ToIShapeProfile(this FamilySymbol element)
        {
            // If the type has no structural section and this returns null, every `is` test below
            // is false and control goes to the parameter fallback.
            var structuralSection = element.GetStructuralSection();

            // Every branch assigns all six values, so the NaN checks after the branches always see
            // defined values. NaN marks a value that the parameter lookup did not supply.
            double height, width, webThickness, flangeThickness, webFillet, flangeFillet;

            if (structuralSection is StructuralSectionIParallelFlange)
            {
                var section = structuralSection as StructuralSectionIParallelFlange;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionRectangular).Width, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionHotRolled).WebThickness, SpecTypeId.SectionDimension);
                flangeThickness = Round((section as StructuralSectionHotRolled).FlangeThickness, SpecTypeId.SectionDimension);
                webFillet = Round((section as StructuralSectionHotRolled).WebFillet, SpecTypeId.SectionDimension);
                flangeFillet = Round((section as StructuralSectionGeneralI).FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (structuralSection is StructuralSectionIWideFlange)
            {
                // Five values come from the same properties as in the parallel-flange branch. This
                // branch reads no flange fillet and sets it to zero.
                var section = structuralSection as StructuralSectionIWideFlange;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionRectangular).Width, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionHotRolled).WebThickness, SpecTypeId.SectionDimension);
                flangeThickness = Round((section as StructuralSectionHotRolled).FlangeThickness, SpecTypeId.SectionDimension);
                webFillet = Round((section as StructuralSectionHotRolled).WebFillet, SpecTypeId.SectionDimension);
                flangeFillet = 0;
            }
            else
            {
                // The log entry is written before the parameter lookup, so every type that falls
                // back to parameters leaves a record with its name and long id, whether or not the
                // lookup then finds the dimensions.
                Logger.Log($"{StringTable.ProfileFallbackPrefix()}{element.Name}{StringTable.ProfileFallbackIdSeparator()}{ElementExtensions2.ToLongId(element.Id)}{StringTable.ProfileFallbackSuffix()}");

                // Each call takes a list of candidate parameter names and DimensionUnitSpecs. The
                // checks below treat a NaN result as a dimension that was not found.
                height = ElementExtensions2.GetDoubleParameterByType(element, HeightParamNames, DimensionUnitSpecs, true);
                width = ElementExtensions2.GetDoubleParameterByType(element, WidthParamNames, DimensionUnitSpecs, true);
                webThickness = ElementExtensions2.GetDoubleParameterByType(element, WebThicknessParamNames, DimensionUnitSpecs, true);
                flangeThickness = ElementExtensions2.GetDoubleParameterByType(element, FlangeThicknessParamNames, DimensionUnitSpecs, true);
                webFillet = ElementExtensions2.GetDoubleParameterByType(element, LegFilletParamNames, DimensionUnitSpecs, true);
                flangeFillet = ElementExtensions2.GetDoubleParameterByType(element, FlangeFilletParamNames, DimensionUnitSpecs, true);
            }

            // Fillets are optional. A NaN fillet becomes zero so that a profile can still be
            // built. For example, a type with height, width and both thicknesses but no fillet
            // parameters still yields a profile, with both fillets at 0.
            if (double.IsNaN(webFillet)) webFillet = 0;
            if (double.IsNaN(flangeFillet)) flangeFillet = 0;

            // If any of the four main dimensions is NaN, the method returns null instead of a
            // profile, so callers must handle a null result. A NaN can only come from the fallback
            // branch, because the section branches never assign NaN themselves.
            return (!double.IsNaN(height) && !double.IsNaN(width) && !double.IsNaN(webThickness) && !double.IsNaN(flangeThickness))
                ? PointFactory.CreateIShape(height, width, webThickness, flangeThickness, webFillet, flangeFillet)
                : null;
        }

        /// <summary>
        /// Возвращает приблизительный тип поперечного сечения Т-образной балки.
        /// </summary>
        /// <param name="element">Экземпляр типоразмера <see cref="FamilySymbol"/>.</param>
        /// <returns>Тип сечения.</returns>
        private static BoundedSchedule ToTeeSectionProfile(this FamilySymbol element)
        {
            var structuralSection = element.GetStructuralSection();

            double height, width, webThickness, flangeThickness, webFillet, flangeFillet;

            // Split parallel-flange sections and structural tee sections are read the same way.
            // Each reads its flange fillet through the general tee class.
            if (structuralSection is StructuralSectionISplitParallelFlange)
            {
                var section = structuralSection as StructuralSectionISplitParallelFlange;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionRectangular).Width, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionHotRolled).WebThickness, SpecTypeId.SectionDimension);
                flangeThickness = Round((section as StructuralSectionHotRolled).FlangeThickness, SpecTypeId.SectionDimension);
                webFillet = Round((section as StructuralSectionHotRolled).WebFillet, SpecTypeId.SectionDimension);
                flangeFillet = Round((section as StructuralSectionGeneralT).FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (structuralSection is StructuralSectionStructuralTees)
            {
                var section = structuralSection as StructuralSectionStructuralTees;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionRectangular).Width, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionHotRolled).WebThickness, SpecTypeId.SectionDimension);
                flangeThickness = Round((section as StructuralSectionHotRolled).FlangeThickness, SpecTypeId.SectionDimension);
                webFillet = Round((section as StructuralSectionHotRolled).WebFillet, SpecTypeId.SectionDimension);
                flangeFillet = Round((section as StructuralSectionGeneralT).FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (structuralSection is StructuralSectionConcreteT)
            {
                // A concrete tee is converted into flange and web measures. The flange width is
                // the web width plus a cantilever on each side, and the flange thickness is the
                // cantilever height. For example, Width 0.3 and CantileverLength 0.5 give a flange
                // width of 1.3 and a web thickness of 0.3. Both fillets are zero.
                var section = structuralSection as StructuralSectionConcreteT;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionRectangular).Width + 2 * section.CantileverLength, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionRectangular).Width, SpecTypeId.SectionDimension);
                flangeThickness = Round(section.CantileverHeight, SpecTypeId.SectionDimension);
                webFillet = 0;
                flangeFillet = 0;
            }
            else
            {
                // This fallback is the same as in the I-shape method: it logs the type, then reads
                // the six dimensions from the same parameter name lists.
                Logger.Log($"{StringTable.ProfileFallbackPrefix()}{element.Name}{StringTable.ProfileFallbackIdSeparator()}{ElementExtensions2.ToLongId(element.Id)}{StringTable.ProfileFallbackSuffix()}");

                height = ElementExtensions2.GetDoubleParameterByType(element, HeightParamNames, DimensionUnitSpecs, true);
                width = ElementExtensions2.GetDoubleParameterByType(element, WidthParamNames, DimensionUnitSpecs, true);
                webThickness = ElementExtensions2.GetDoubleParameterByType(element, WebThicknessParamNames, DimensionUnitSpecs, true);
                flangeThickness = ElementExtensions2.GetDoubleParameterByType(element, FlangeThicknessParamNames, DimensionUnitSpecs, true);
                webFillet = ElementExtensions2.GetDoubleParameterByType(element, LegFilletParamNames, DimensionUnitSpecs, true);
                flangeFillet = ElementExtensions2.GetDoubleParameterByType(element, FlangeFilletParamNames, DimensionUnitSpecs, true);
            }

            // As in the I-shape method, a missing fillet defaults to zero, and only the four main
            // dimensions decide whether a profile is built.
            if (double.IsNaN(webFillet)) webFillet = 0;
            if (double.IsNaN(flangeFillet)) flangeFillet = 0;

            // The constant false is the only argument passed to CreateTeeSection that is not taken
            // from the section or the parameters.
            return (!double.IsNaN(height) && !double.IsNaN(width) && !double.IsNaN(webThickness) && !double.IsNaN(flangeThickness))
                ? PointFactory.CreateTeeSection(height, width, webThickness, flangeThickness, webFillet, flangeFillet, false)
                : null;
        }

        /// <summary>
        /// Возвращает приблизительный тип поперечного сечения Z-образной балки.
        /// </summary>
        /// <param name="element">Экземпляр типоразмера <see cref="FamilySymbol"/>.</param>
        /// <returns>Тип сечения.</returns>
        private static ZSectionProfile ToZSectionProfile(this FamilySymbol element)
        {
            var structuralSection = element.GetStructuralSection();

            double height, width, webThickness, flangeThickness, webFillet, flangeFillet;

            // A cold-formed Z section has a single nominal wall thickness, so it is used for both
            // the web and the flange thickness. The bottom flange length serves as the width.
            if (structuralSection is StructuralSectionZProfile)
            {
                var section = structuralSection as StructuralSectionZProfile;
                height = Round((section as StructuralSectionRectangular).Height, SpecTypeId.SectionDimension);
                width = Round((section as StructuralSectionGeneralLZ).BottomFlangeLength, SpecTypeId.SectionDimension);
                webThickness = Round((section as StructuralSectionColdFormed).WallNominalThickness, SpecTypeId.SectionDimension);
                flangeThickness = Round((section as StructuralSectionColdFormed).WallNominalThickness, SpecTypeId.SectionDimension);
                // The inner fillet becomes the web fillet. The flange fillet is fixed at zero, so
                // this branch can only fail the main-dimension check, never the fillet defaults.
                webFillet = Round((section as StructuralSectionColdFormed).InnerFillet, SpecTypeId.SectionDimension);
                flangeFillet = 0;
            }
            else
            {
                // If the type has no Z section, the method logs the type and reads the dimensions
                // from parameters, in the same way as the other profile methods.
                Logger.Log($"{StringTable.ProfileFallbackPrefix()}{element.Name}{StringTable.ProfileFallbackIdSeparator()}{ElementExtensions2.ToLongId(element.Id)}{StringTable.ProfileFallbackSuffix()}");

                height = ElementExtensions2.GetDoubleParameterByType(element, HeightParamNames, DimensionUnitSpecs, true);
                width = ElementExtensions2.GetDoubleParameterByType(element, WidthParamNames, DimensionUnitSpecs, true);
                webThickness = ElementExtensions2.GetDoubleParameterByType(element, WebThicknessParamNames, DimensionUnitSpecs, true);
                flangeThickness = ElementExtensions2.GetDoubleParameterByType(element, FlangeThicknessParamNames, DimensionUnitSpecs, true);
                webFillet = ElementExtensions2.GetDoubleParameterByType(element, LegFilletParamNames, DimensionUnitSpecs, true);
                flangeFillet = ElementExtensions2.GetDoubleParameterByType(element, FlangeFilletParamNames, DimensionUnitSpecs, true);
            }

            // A NaN fillet is set to zero here. This can only happen after the parameter fallback,
            // because the Z-section branch always assigns both fillets.
            if (double.IsNaN(webFillet)) webFillet = 0;
            if (double.IsNaN(flangeFillet)) flangeFillet = 0;

            // A NaN in height, width or either thickness makes the method return null instead of a
            // Z profile.
            return (!double.IsNaN(height) && !double.IsNaN(width) && !double.IsNaN(webThickness) && !double.IsNaN(flangeThickness))
                ? PointFactory.CreateZSection(height, width, webThickness, flangeThickness, webFillet, flangeFillet)
                : null;
        }

        /// <summary>
        /// Возвращает приблизительный тип поперечного сечения круглой трубы.
        /// </summary>
        /// <param name="element">Экземпляр типоразмера <see cref="FamilySymbol"/>.</param>
        /// <returns>Тип сечения.</returns>
        private static SimpleSchedule ToRoundSectionProfile(this FamilySymbol element)
        {
            var structuralSection = element.GetStructuralSection();

            double diameter, wallThickness;

            // Standard pipe and round HSS sections are handled identically: the wall thickness is
            // read through the general round class and the diameter through the round class.
            if (structuralSection is StructuralSectionPipeStandard)
            {
                var section = structuralSection as StructuralSectionPipeStandard;
                wallThickness = Round((section as StructuralSectionGeneralR).WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = Round((section as StructuralSectionRound).Diameter, SpecTypeId.SectionDimension);
            }
            else if (structuralSection is StructuralSectionRoundHSS)
            {
                var section = structuralSection as StructuralSectionRoundHSS;
                wallThickness = Round((section as StructuralSectionGeneralR).WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = Round((section as StructuralSectionRound).Diameter, SpecTypeId.SectionDimension);
            }
            else
            {
                // Only two values are needed for a round section. When the section type is not
                // recognized, the method logs the type and reads both values from the
                // wall-thickness and diameter parameter lists.
                Logger.Log($"{StringTable.ProfileFallbackPrefix()}{element.Name}{StringTable.ProfileFallbackIdSeparator()}{ElementExtensions2.ToLongId(element.Id)}{StringTable.ProfileFallbackSuffix()}");

                wallThickness = ElementExtensions2.GetDoubleParameterByType(element, WallThicknessParamNames, DimensionUnitSpecs, true);
                diameter = ElementExtensions2.GetDoubleParameterByType(element, DiameterParamNames, DimensionUnitSpecs, true);
            }

            // The primary path succeeds only if both the diameter and the wall thickness are
            // known.
            if (!double.IsNaN(diameter) && !double.IsNaN(wallThickness))
                return PointFactory.CreateRoundSection(diameter, wallThickness);
            else
            {
                // This second lookup runs whenever either value is NaN, even if only the wall
                // thickness is missing; in that case the check below still fails and null is
                // returned.
                var alternateDiameter = ElementExtensions2.GetDoubleParameterByType(element, AlternateDiameterParamNames, DimensionUnitSpecs, true);
                // The alternate parameter is doubled before use, so it is treated as half the
                // diameter. For example, an alternate value of 0.25 produces a section with
                // diameter 0.5. If it is also missing, or the wall thickness is missing, the
                // method returns null.
                if (!double.IsNaN(alternateDiameter) && !double.IsNaN(wallThickness))
                    return PointFactory.CreateRoundSection(alternateDiameter * 2, wallThickness);
                else
                    return null;
            }
        }

        #endregion
    }
}
