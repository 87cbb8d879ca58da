/*
 * Helpers that find views and element types in a Revit document and filter element lists. The list
 * filters log an error and return null on null input instead of throwing. DeleteUnmatched uses
 * FilterConnectable to split a list. GetElementType chooses a type lookup from the entity's
 * runtime kind. The chosen lookup then runs with the entity's categories or layout.
 */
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
        /// <summary>
        /// Returns null for a null document. If no name is given it returns every non-template
        /// view, optionally limited to the ids in bd. A name selects views by substring when bc is
        /// true and by exact match otherwise.
        /// </summary>
        public static IEnumerable<ElementId> GetViewIds(this Document ba, string bb = null, bool bc = true, IEnumerable<ElementId> bd = null)
        {
            if (ba == null) return null;
            // An empty id set ends here with an empty list, so the collector is never built from
            // an empty id collection.
            if (bd != null && bd.Count() == 0) return new List<ElementId>();
            FilteredElementCollector be = bd == null ? new FilteredElementCollector(ba) : new FilteredElementCollector(ba, bd.ToList());
            if (!string.IsNullOrEmpty(bb))
            {
                IEnumerable<ElementId> bf;
                // Template views are not excluded once a name is given. For example, "Level" with
                // bc true matches both "Level 1" and "Level 2".
                if (bc) bf = be.OfClass(typeof(View)).Cast<View>().Where(bg => bg.Name.Contains(bb)).Select(bh => bh.Id);
                else bf = be.OfClass(typeof(View)).Cast<View>().Where(bg => bg.Name == bb).Select(bh => bh.Id);
                // The query is deferred, so each Count call and each caller's enumeration runs the
                // collector again. Zero or several matches only log a warning, and the matches are
                // still returned.
                if (bf.Count() == 0) Logger.Warning(StringTable.ViewNotFoundPrefix() + bb + StringTable.Text166());
                else if (bf.Count() != 1) Logger.Warning(StringTable.ViewAmbiguousPrefix() + bb + StringTable.ViewAmbiguousSuffix());
                return bf;
            }
            else return be.OfClass(typeof(View)).Cast<View>().Where(bg => !bg.IsTemplate).Select(bh => bh.Id);
        }
        #region Фильтры
        public static List<Element> FilterSupported(this List<Element> ba)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.FilterSupportedNullList());
                return null;
            }
            // Comparing with false keeps null elements, uncategorised elements and visible
            // categories. Only categories explicitly hidden in the UI are dropped, because null !=
            // false is true.
            return ba.Where(bb => bb?.Category?.IsVisibleInUI != false).ToList();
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
        public static List<Element> FilterConnectable(this List<Element> ba)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.FilterConnectableNullList());
                return null;
            }
            // Every element except FilledRegion instances counts as connectable.
            return ba.Where(bb => !(bb is FilledRegion)).ToList();
        }
        #endregion
        #region FilterElementType
        #region FilterElementType Main
        #endregion
        #region ФильтрСемейств
        #endregion
        #region ФильтрТипов
        #endregion
        #region ДляХоста
        #endregion
        #region Арматура
        #endregion
        #endregion
        #region Поиск
        #region FindMainType
        #endregion
        #region FindType
        #endregion
        #region Основа
        /// <summary>
        /// Matches the type name bc, and the family name bb when bb is not blank. An empty bc
        /// returns null. BuiltInCategory.INVALID entries are ignored, and if none remain no
        /// category filter is applied.
        /// </summary>
        static A FindNamedTypeOf<A>(this Document ba, string bb, string bc, IEnumerable<BuiltInCategory> bd = null) where A : ElementType
        {
            if (string.IsNullOrEmpty(bc)) return null;
            FilteredElementCollector be = new FilteredElementCollector(ba).OfClass(typeof(A));
            if (bd != null && bd.Any(bf => bf != BuiltInCategory.INVALID))
                be = be.WherePasses(new LogicalOrFilter(bd.Where(bg => bg != BuiltInCategory.INVALID)
                    .Select<BuiltInCategory, ElementFilter>(bh => new ElementCategoryFilter(bh)).ToList()));
            if (!string.IsNullOrWhiteSpace(bb)) return be.Cast<A>().FirstOrDefault(bp => bp.FamilyName == bb && bp.Name == bc);
            else return be.FirstOrDefault(bo => bo.Name == bc) as A;
        }
        #endregion
        #endregion
        #region Типоразмер
        #endregion
        #region Для хост объекта
        #endregion

        /// <summary>
        /// Returns the elements that FilterConnectable drops, which are the filled regions. When bb
        /// is true it reports the id of each kept element.
        /// </summary>
        public static List<Element> DeleteUnmatched(this List<Element> ba, bool bb)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.DeleteUnmatchedNullList());
                return null;
            }
            List<Element> bc = ba.FilterConnectable().ToList();
            // Except is a set operation, so duplicate elements in the input appear once in the
            // result.
            List<Element> bd = ba.Except(bc).ToList();
            if (bb) foreach (Element bn in bc)
                {
                    bn.ReportElementIdOnly();
                }
            return bd;
        }

        public static ElementType FindElementType(this ISpan ba, Document bb, ConfigRoot bc = null)
        {
            // The lookup key is the span's Begin value, and the search is limited to the single
            // category parsed from the span.
            return ba.ResolveElementType(ba.Begin, bb, new HashSet<BuiltInCategory> { ba.ParseCategory(true) }, bc);
        }

        public static FamilySymbol FindSymbol(this ReportOptions ba, Document bb, ConfigRoot bc = null)
        {
            // The as-cast returns null when the resolved type is not a FamilySymbol.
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
            // Cases are tested top to bottom, so an entity that matches several patterns uses the
            // first one. For example, an IPivotBinding that is also an ISpan gets a family-symbol
            // lookup.
            switch (ba)
            {
                case PaymentRecord wall: return wall.FindWallType(bb, bc);
                case OrderRecord floor: return floor.FindFloorType(bb, bc);
                case ReceiptRecord roof: return roof.FindRoofType(bb, bc);
                case IPivotBinding family: return family.FindFamilySymbol(bb, bc);
                case ISpan span: return span.FindElementType(bb, bc);
                case ReportOptions symbol: return symbol.FindSymbol(bb, bc);
                case IShaped bar: return bar.FindRebarBarType(bb, bc);
                // Other entities search the categories the entity reports.
                default: return ba.FindDefaultType(bb, bc);
            }
        }

        public static WallType FindWallType(this PaymentRecord ba, Document bb, ConfigRoot bc = null)
        {
            return ba.ResolveHostObject<WallType>(bb, bc);
        }

    }
}
