using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure.StructuralSections;

using App.Curves;
using Diagnostics;
using Geometry.Sections;


namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        #region 构造Rectangle
        //用Rectangle表示矩形截面
        private static ThreeValueIndexedSet ToRectangleProfile(this FamilySymbol w)
        {
            double hgt, wdt, ang;
            // A null section fails every `is` test below, so a symbol without a structural section
            // goes to the parameter fallback.
            StructuralSection section = w.GetStructuralSection();
            // The three rectangular subtypes expose the same Height and Width and carry no
            // rotation, so each branch fixes the angle at 0.
            if (section is StructuralSectionConcreteRectangle)
            {
                var ins = section as StructuralSectionConcreteRectangle;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                ang = 0;
            }
            else if (section is StructuralSectionRectangularBar)
            {
                var ins = section as StructuralSectionRectangularBar;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                ang = 0;
            }
            else if (section is StructuralSectionRectangleParameterized)
            {
                var ins = section as StructuralSectionRectangleParameterized;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                ang = 0;
            }
            else
            {
                // The parameter fallback is the only path that can read a non-zero angle, taken
                // from the NameListFive names.
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的Rectangle!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                ang = ElementExtensions.GetDoubleParameterInGroups(w, NameListFive, ParameterGroups, true);
            }

            // A missing angle counts as unrotated, so it alone never makes the method return null.
            if (double.IsNaN(ang)) ang = 0;

            // Height and width are both required; if either is NaN the method returns null and
            // builds no shape.
            if (!double.IsNaN(hgt) && !double.IsNaN(wdt))
            {
                // Arguments go in the order height, width, angle.
                var a = SectionFactory.CreateRoundedRectangle(hgt, wdt, ang);

                return a;
            }

            return null;
        }
        #endregion
        #region 构造角钢
        private static FullCalibration ToAngleProfile(this FamilySymbol w)
        {
            double hgt, wdt, wdn, wfn, ifln, wfl;
            StructuralSection section = w.GetStructuralSection();
            // The parallel-flange L angle gives separate web and flange thicknesses and both
            // fillets.
            if (section is StructuralSectionLAngle)
            {
                var ins = section as StructuralSectionLAngle;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdn = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfn = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = ConvertToInternal(ins.FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionLProfile)
            {
                // The L profile has a single nominal wall thickness, so it fills both the web and
                // flange thickness slots, and its only fillet is the inner one.
                var ins = section as StructuralSectionLProfile;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdn = ConvertToInternal(ins.WallNominalThickness, SpecTypeId.SectionDimension);

                wfn = ConvertToInternal(ins.WallNominalThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.InnerFillet, SpecTypeId.SectionDimension);

                wfl = 0;
            }
            else
            {
                // The fallback reads the web thickness from ColdFormedWallThicknessParameterNames
                // and the flange thickness from FlangeThicknessParameterNames, so the two can
                // differ, unlike in the LProfile branch.
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的L!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                wdn = ElementExtensions.GetDoubleParameterInGroups(w, ColdFormedWallThicknessParameterNames, ParameterGroups, true);

                wfn = ElementExtensions.GetDoubleParameterInGroups(w, FlangeThicknessParameterNames, ParameterGroups, true);

                ifln = ElementExtensions.GetDoubleParameterInGroups(w, InnerFilletParameterNames, ParameterGroups, true);

                wfl = ElementExtensions.GetDoubleParameterInGroups(w, FlangeFilletParameterNames, ParameterGroups, true);
            }

            // Fillets are zeroed before the required-value check, so a missing fillet never makes
            // the method return null.
            if (double.IsNaN(ifln)) ifln = 0;

            if (double.IsNaN(wfl)) wfl = 0;

            // Height, width and both thicknesses are required; with any of them NaN the method
            // returns null.
            if (!double.IsNaN(hgt) && !double.IsNaN(wdt) && !double.IsNaN(wdn) && !double.IsNaN(wfn))
            {
                // The two trailing false flags are passed as constants; what they select is
                // defined in SectionFactory.
                var s = SectionFactory.CreateRectangleSection(hgt, wdt, wdn, wfn, ifln, wfl, false, false);

                return s;
            }

            return null;
        }
        #endregion
        #region 构造矩形环
        private static PartialCalibration ToHollowRectangleProfile(this FamilySymbol w)
        {
            double hgt, wdt, wdnm, ofln, ifn;
            StructuralSection section = w.GetStructuralSection();
            // Only the rectangular HSS subtype is matched; any other section type, or none, is
            // logged and read from parameters.
            if (section is StructuralSectionRectangleHSS)
            {
                var ins = section as StructuralSectionRectangleHSS;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WallNominalThickness, SpecTypeId.SectionDimension);

                ofln = ConvertToInternal(ins.OuterFillet, SpecTypeId.SectionDimension);

                ifn = ConvertToInternal(ins.InnerFillet, SpecTypeId.SectionDimension);
            }
            else
            {
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的HSS Rectangle!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                // In this fallback the wall thickness and outer fillet come from NameListEighteen
                // and NameListSeventeen, and the inner fillet from InnerFilletParameterNames2
                // rather than the InnerFilletParameterNames list the other methods use.
                wdnm = ElementExtensions.GetDoubleParameterInGroups(w, NameListEighteen, ParameterGroups, true);

                ofln = ElementExtensions.GetDoubleParameterInGroups(w, NameListSeventeen, ParameterGroups, true);

                ifn = ElementExtensions.GetDoubleParameterInGroups(w, InnerFilletParameterNames2, ParameterGroups, true);
            }

            // Both fillets default to 0 when absent.
            if (double.IsNaN(ofln)) ofln = 0;

            if (double.IsNaN(ifn)) ifn = 0;

            // Only height, width and wall thickness decide whether a shape is built.
            if (!double.IsNaN(hgt) && !double.IsNaN(wdt) && !double.IsNaN(wdnm))
            {
                // The values go to SectionFactory.CreateChannelSection in the order height, width,
                // wall thickness, outer fillet, inner fillet.
                var r = SectionFactory.CreateChannelSection(hgt, wdt, wdnm, ofln, ifn);

                return r;
            }

            return null;
        }
        #endregion
        #region 构造槽钢
        private static FlaggedCalibration ToChannelProfile(this FamilySymbol w)
        {
            double hgt, wdt, wdnm, wfnm, ifln, wfl;
            StructuralSection section = w.GetStructuralSection();
            // The parallel-flange C branch reads web and flange thicknesses and both fillets
            // separately.
            if (section is StructuralSectionCParallelFlange)
            {
                var ins = section as StructuralSectionCParallelFlange;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = ConvertToInternal(ins.FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionCProfile)
            {
                // As with the L profile, the C profile's one wall thickness fills both thickness
                // slots and its flange fillet is 0.
                var ins = section as StructuralSectionCProfile;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WallNominalThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.WallNominalThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.InnerFillet, SpecTypeId.SectionDimension);

                wfl = 0;
            }
            else
            {
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的C!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                wdnm = ElementExtensions.GetDoubleParameterInGroups(w, ColdFormedWallThicknessParameterNames, ParameterGroups, true);

                wfnm = ElementExtensions.GetDoubleParameterInGroups(w, FlangeThicknessParameterNames, ParameterGroups, true);

                ifln = ElementExtensions.GetDoubleParameterInGroups(w, InnerFilletParameterNames, ParameterGroups, true);

                wfl = ElementExtensions.GetDoubleParameterInGroups(w, FlangeFilletParameterNames, ParameterGroups, true);
            }

            // Fillets are zeroed first, so only the four main dimensions can make the method
            // return null.
            if (double.IsNaN(ifln)) ifln = 0;

            if (double.IsNaN(wfl)) wfl = 0;

            if (!double.IsNaN(hgt) && !double.IsNaN(wdt) && !double.IsNaN(wdnm) && !double.IsNaN(wfnm))
            {
                // The values go to SectionFactory.CreateBoxSection with one trailing false flag.
                var i = SectionFactory.CreateBoxSection(hgt, wdt, wdnm, wfnm, ifln, wfl, false);

                return i;
            }

            return null;
        }
        #endregion
        #region 构造工字钢
        private static StepBandSet ToIProfile(this FamilySymbol w)
        {
            double hgt, wdt, wdnm, wfnm, ifln, wfl;
            StructuralSection section = w.GetStructuralSection();
            if (section is StructuralSectionIParallelFlange)
            {
                var ins = section as StructuralSectionIParallelFlange;
                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = ConvertToInternal(ins.FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionIWideFlange)
            {
                // The wide-flange branch reads only the web fillet; its flange fillet is set to 0.
                var ins = section as StructuralSectionIWideFlange;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = 0;
            }
            else
            {
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的I!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                wdnm = ElementExtensions.GetDoubleParameterInGroups(w, ColdFormedWallThicknessParameterNames, ParameterGroups, true);

                wfnm = ElementExtensions.GetDoubleParameterInGroups(w, FlangeThicknessParameterNames, ParameterGroups, true);

                ifln = ElementExtensions.GetDoubleParameterInGroups(w, InnerFilletParameterNames, ParameterGroups, true);

                wfl = ElementExtensions.GetDoubleParameterInGroups(w, FlangeFilletParameterNames, ParameterGroups, true);
            }

            // Missing fillets become 0 so they never block the shape.
            if (double.IsNaN(ifln)) ifln = 0;

            if (double.IsNaN(wfl)) wfl = 0;

            if (!double.IsNaN(hgt) && !double.IsNaN(wdt) && !double.IsNaN(wdnm) && !double.IsNaN(wfnm))
            {
                // CreateBoxTube takes the six values with no extra flag.
                var g = SectionFactory.CreateBoxTube(hgt, wdt, wdnm, wfnm, ifln, wfl);

                return g;
            }

            return null;
        }
        #endregion
        #region 构造T形型钢
        private static ToleranceBandSet ToTProfile(this FamilySymbol w)
        {
            double hgt, wdt, wdnm, wfnm, ifln, wfl;
            StructuralSection section = w.GetStructuralSection();
            // Three section subtypes are matched here; the two steel tees map their dimensions one
            // to one.
            if (section is StructuralSectionISplitParallelFlange)
            {
                var ins = section as StructuralSectionISplitParallelFlange;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = ConvertToInternal(ins.FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionStructuralTees)
            {
                var ins = section as StructuralSectionStructuralTees;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                wdt = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.WebThickness, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.FlangeThickness, SpecTypeId.SectionDimension);

                ifln = ConvertToInternal(ins.WebFillet, SpecTypeId.SectionDimension);

                wfl = ConvertToInternal(ins.FlangeFillet, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionConcreteT)
            {
                // For the concrete T, the overall width is the web width plus a cantilever on each
                // side, the web thickness is the web width, and the flange thickness is the
                // cantilever height.
                var ins = section as StructuralSectionConcreteT;

                hgt = ConvertToInternal(ins.Height, SpecTypeId.SectionDimension);

                // The sum is taken before conversion; for example, a Width of 0.3 and a
                // CantileverLength of 0.5 give 0.3 + 2 × 0.5 = 1.3 as the overall width.
                wdt = ConvertToInternal(ins.Width + 2 * ins.CantileverLength, SpecTypeId.SectionDimension);

                wdnm = ConvertToInternal(ins.Width, SpecTypeId.SectionDimension);

                wfnm = ConvertToInternal(ins.CantileverHeight, SpecTypeId.SectionDimension);

                // A concrete T has no fillets, so both are 0.
                ifln = 0;

                wfl = 0;
            }
            else
            {
                Logger.Log($"未录入:类型:{w.Name},id:{ElementExtensions.GetIntegerId(w.Id)}的T!");

                hgt = ElementExtensions.GetDoubleParameterInGroups(w, HeightParameterNames, ParameterGroups, true);

                wdt = ElementExtensions.GetDoubleParameterInGroups(w, FlangeLengthParameterNames, ParameterGroups, true);

                wdnm = ElementExtensions.GetDoubleParameterInGroups(w, ColdFormedWallThicknessParameterNames, ParameterGroups, true);

                wfnm = ElementExtensions.GetDoubleParameterInGroups(w, FlangeThicknessParameterNames, ParameterGroups, true);

                ifln = ElementExtensions.GetDoubleParameterInGroups(w, InnerFilletParameterNames, ParameterGroups, true);

                wfl = ElementExtensions.GetDoubleParameterInGroups(w, FlangeFilletParameterNames, ParameterGroups, true);
            }

            if (double.IsNaN(ifln)) ifln = 0;

            if (double.IsNaN(wfl)) wfl = 0;

            // Height, width and both thicknesses must all be present, otherwise null is returned.
            if (!double.IsNaN(hgt) && !double.IsNaN(wdt) && !double.IsNaN(wdnm) && !double.IsNaN(wfnm))
            {
                // The values go to SectionFactory.CreateCappedSection with one trailing false
                // flag.
                var t = SectionFactory.CreateCappedSection(hgt, wdt, wdnm, wfnm, ifln, wfl, false);

                return t;
            }

            return null;
        }
        #endregion
    }
}
