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

        public static FamilySymbol FindFamilySymbol(this IPivotBinding ba, Document bb, ConfigRoot bc = null)
        {
            HashSet<BuiltInCategory> bd = ba.GetCategories(true);
            // Structural framing is searched as well, except for these two record types. If that
            // search finds nothing, ResolveFamilySymbol is tried next.
            if (!(ba is ShipmentRecord) && !(ba is LedgerEntry)) bd.Add(BuiltInCategory.OST_StructuralFraming);
            FamilySymbol be = ba.ResolveElementType(ba.Extent, bb, bd, bc) as FamilySymbol;
            if (be == null) be = ba.ResolveFamilySymbol(bb, bc);
            return be;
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

        public static ElementType FindTypeByNames(this Document ba, string bb, string bc, IEnumerable<BuiltInCategory> bd = null, ConfigRoot be = null)
        {
            // A blank type name never matches and never triggers a family load.
            if (string.IsNullOrEmpty(bc)) return null;
            be = be.EnsureRoot();
            ElementType bf = ba.FindNamedTypeOf<ElementType>(bb, bc, bd);
            if (bf != null)
            {
                // A matched type is activated before it is returned so it can be placed.
                bf.ActivateIfInactive();
                return bf;
            }
            if (be.DeviceState?.Source?.Location != null)
            {
                // Families are loaded one category at a time, and the first symbol that loads is
                // returned. When no valid category is given, a single load is tried with no
                // category label.
                if (bd != null && bd.Any(bg => bg != BuiltInCategory.INVALID))
                    foreach (BuiltInCategory bs in bd)
                    {
                        if (bs == BuiltInCategory.INVALID) continue;
                        FamilySymbol bt = be.DeviceState.LoadFamilySymbolFromSource(ba, bs.GetCategoryLabel(), bb, bc);
                        if (bt != null) return bt;
                    }
                else return be.DeviceState.LoadFamilySymbolFromSource(ba, null, bb, bc);
            }
            return null;
        }

        static void SplitTypeName(this IEntity ba, out string bb, out string bc)
        {
            bb = ba.Name.GetPrefixText();
            bc = ba.Name.GetSuffixText();
            // A name with no suffix part is used whole as the type name.
            if (string.IsNullOrEmpty(bc)) bc = ba.Name;
        }

        static A ResolveHostObject<A>(this IBindingSet ba, Document bb, ConfigRoot bc = null) where A : HostObjAttributes
        {
            Type bd = ba?.GetType();
            if (bd == null) return null;
            // A warning is only useful when the placement name and the host name are both set and
            // differ. This flag is worked out before the lookup so that both outcomes can log it.
            bool be = !string.IsNullOrWhiteSpace(ba.Placement?.Name) && !string.IsNullOrWhiteSpace(ba.Name) && ba.Placement.Name != ba.Name;
            // The placement's name is tried first within the host type's categories, then the
            // host's own name with no category limit.
            A bf = ba.Placement.FindTypeInCategories(bb, bd.GetCategories(), bc) as A;
            if (bf == null)
            {
                bf = ba.FindTypeOf<A>(bb, null);
                if (bf != null & be) Logger.Warning(string.Format(StringTable.HostTypeFallbackFormat(), bd.Name, StringTable.HostTypeFallbackHint(), ba.Id));
            }
            else if (be) Logger.Warning(string.Format(StringTable.HostTypeMatchFormat(), bd.Name, StringTable.HostTypeFallbackHint(), ba.Id));
            return bf;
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

        public static FloorType FindFloorType(this OrderRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<FloorType>(bb, bc);
        }

        public static RoofType FindRoofType(this ReceiptRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<RoofType>(bb, bc);
        }

        public static ElementType FindTypeInCategories(this IEntity ba, Document bb, IEnumerable<BuiltInCategory> bc, ConfigRoot bd = null)
        {
            if (ba == null) return null;
            if (bb == null) return null;
            ba.SplitTypeName(out string be, out string bf);
            return bb.FindTypeByNames(be, bf, bc, bd);
        }

        static A FindTypeOf<A>(this IEntity ba, Document bb, IEnumerable<BuiltInCategory> bc = null) where A : ElementType
        {
            ba.SplitTypeName(out string bd, out string be);
            return bb.FindNamedTypeOf<A>(bd, be, bc);
        }
        public static RebarBarType FindRebarBarType(this IShaped ba, Document bb, ConfigRoot bc = null)
        {
            RebarBarType bd = ba.FindTypeOf<RebarBarType>(bb, null);
            if (bd == null)
            {
                // The offset is scaled by 1000 and truncated toward zero, so 0.012 becomes "12".
                // The first bar type whose name contains that text is returned.
                string bf = ((int)(ba.Offset * 1000)).ToString();
                return new FilteredElementCollector(bb).OfClass(typeof(RebarBarType)).Where(bg => bg.Name.Contains(bf)).FirstOrDefault() as RebarBarType;
            }
            return bd;
        }

        static ElementType ResolveElementType(this IEntity ba, IEntity bb, Document bc, IEnumerable<BuiltInCategory> bd, ConfigRoot be = null)
        {
            Type bf = ba?.GetType();
            if (bf == null) return null;
            // bb's name is tried first, then ba's own name, in the same categories. Either way a
            // warning is logged when the two names differ.
            bool bl = !string.IsNullOrWhiteSpace(bb?.Name) && !string.IsNullOrWhiteSpace(ba.Name) && bb.Name != ba.Name;
            ElementType bm = bb.FindTypeInCategories(bc, bd, be);
            if (bm == null)
            {
                bm = ba.FindTypeInCategories(bc, bd, be);
                if (bm != null & bl) Logger.Warning(string.Format(StringTable.TypeFallbackFormat(), bf.Name, ba.Id));
            }
            else if (bl) Logger.Warning(string.Format(StringTable.TypeMatchFormat(), bf.Name, ba.Id));
            return bm;
        } 
    }
}
