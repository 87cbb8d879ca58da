// Members of ElementExtensions.9.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Models;
using Options;
using Reporting.Options;
using App.Contracts3;
using Mapping;
using Model.Ports;
using Model;
using Forces;
using Resources;
using Element = Autodesk.Revit.DB.Element;
using View = Autodesk.Revit.DB.View;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static List<Element> DeleteUnmatched(this List<Element> ba, bool bb)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.DeleteUnmatchedNullList());
                return null;
            }
            // Returns the elements that FilterConnectable drops, which are the filled regions.
            // When bb is true, the ids of the elements it keeps are logged.
            List<Element> bc = ba.FilterConnectable().ToList();
            List<Element> bd = ba.Except(bc).ToList();
            if (bb) foreach (Element bn in bc)
                {
                    bn.LogElementIdOnly();
                }
            return bd;
        }

        public static List<Element> FilterRecognized(this List<Element> ba)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.FilterRecognizedNullList());
                return null;
            }
            return ba.Where(bb => !bb.IsUnrecognized()).ToList();
        }

        public static ElementType FindElementType(this ISpan ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveElementType(ba.Begin, bb, new HashSet<BuiltInCategory> { ba.ParseCategory(true) }, bc);
        }

        public static FamilySymbol FindSymbol(this ReportOptions ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveElementType(ba.Layout, bb, ba.Layout.GetCategories(true), bc) as FamilySymbol;
        }

        public static HostObjAttributes FindHostAttributes(this ConvertedValue ba, Document bb, IEnumerable<BuiltInCategory> bc, ConfigRoot bd = null)
        {
            return ba.FindTypeOf<HostObjAttributes>(bb, bc);
        }

        public static ElementType FindDefaultType(this IEntity ba, Document bb, ConfigRoot bc = null)
        {
            return ba.FindTypeInCategories(bb, ba.GetCategories(true), bc);
        }

        public static ElementType GetElementType(this IEntity ba, Document bb, ConfigRoot bc = null)
        {
            switch (ba)
            {
                case PaymentRecord wall: return wall.FindWallType(bb, bc);
                case OrderRecord floor: return floor.FindFloorType(bb, bc);
                case ReceiptRecord roof: return roof.FindRoofType(bb, bc);
                case IPivotBinding family: return family.FindFamilySymbol(bb, bc);
                case ISpan span: return span.FindElementType(bb, bc);
                case ReportOptions symbol: return symbol.FindSymbol(bb, bc);
                case IShaped bar: return bar.FindRebarBarType(bb, bc);
                default: return ba.FindDefaultType(bb, bc);
            }
        }

        public static WallType FindWallType(this PaymentRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<WallType>(bb, bc);
        }

    }
}
