using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Microsoft.CSharp.RuntimeBinder;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using Element2 = Diagram.Model.Element2;

namespace Routing
{
    public static partial class GeometryExtensions
    {



        private static ConcurrentDictionary<Network2, BagContainer> segmentCache = new ConcurrentDictionary<Network2, BagContainer>();

        private static CallSite<Func<CallSite, object, object>> indexedListSite;
        private static CallSite<Func<CallSite, object, int, object>> indexSite;
        private static CallSite<Func<CallSite, object, object>> valueSite;
        private static CallSite<Func<CallSite, object, int>> convertSite;

        public static int GetIndex(this ISharedSettings Option)
        {
            // If Option is not an Element2, the cast yields null and the call goes on with a null
            // receiver.
            return (Option as Element2).GetIndex();
        }

        public static int GetIndex(this Element2 OptionP)
        {
            try
            {
                // Any exception from the dynamic read, including a missing member or an empty
                // list, is reported as -1, so -1 must not be a valid index.
                return ReadIndexedValue(OptionP);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int GetIndex(this Network2 Options)
        {
            try
            {
                return ReadIndexedValue(Options);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The call sites are created lazily on first use and then reused. The chain reads the
        /// member list, takes its element 0, reads the value member and converts it to int. Any
        /// binder failure throws, and the GetIndex callers turn that into -1.
        /// </summary>
        private static int ReadIndexedValue(object source)
        {
            if (convertSite == null)
                convertSite = CallSite<Func<CallSite, object, int>>.Create(
                    Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(GeometryExtensions)));
            if (valueSite == null)
                valueSite = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, StringTable.IndexedValueName(), typeof(GeometryExtensions),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            if (indexSite == null)
                indexSite = CallSite<Func<CallSite, object, int, object>>.Create(
                    Binder.GetIndex(CSharpBinderFlags.None, typeof(GeometryExtensions),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                        }));
            if (indexedListSite == null)
                indexedListSite = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Text258(), typeof(GeometryExtensions),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));

            var list = indexedListSite.Target(indexedListSite, source);
            var item = indexSite.Target(indexSite, list, 0);
            var value = valueSite.Target(valueSite, item);
            return convertSite.Target(convertSite, value);
        }

        public static double GetMinimumClearance(this Curve2 ColumnDetail,
               LineOptions ArchColumn,
               RangeSettings Column_Stair_Aperture_Detail)
        {
            Table table = SharedState.Instance.Root.Table;
            // The base is 60% of End when the table is visible and 60% of Start otherwise. For
            // example, End 10 gives 6.
            double val = (table.IsVisible ? ColumnDetail.End : ColumnDetail.Start) * 0.6;
            double AccColAngle = ArchColumn.Render.Width;
            // First() throws if the block has no items.
            double num = ColumnDetail.Block.Items.First().Context.Value;
            // Only widths of exactly 0 or 90 raise the base to at least the first item's context
            // value, or to Start when that value is NaN or not positive.
            if (AccColAngle == 0.0 || AccColAngle == 90.0)
            {
                if (!double.IsNaN(num) && num > 0.0)
                {
                    val = Math.Max(val, num);
                }
                else
                {
                    val = Math.Max(val, ColumnDetail.Start);
                }
            }

            // The context value is added on top of the base even when the base already took it as
            // its maximum. For num 4 and val 6, the result is 10 before it is compared with the
            // resolved spacing.
            var result1 = num + val;
            var result2 = ResolveSpacing(ArchColumn.Render, Column_Stair_Aperture_Detail);
            return Math.Max(result1, result2);
        }

        public static PairHolder<double, double> OrderSideBounds(this RangeSettings mF,
               Vector3 Direction)
        {
            var door_L_width = mF.MinValue;
            var door_Y_width = mF.MaxValue;

            var GML_Envelope = SharedState.Instance.Root.Table;
            var X_Length = door_L_width;
            var Y_Length = door_Y_width;
            var YXVector = GML_Envelope.Header;
            var Angle = GeometryExtensions3.AcuteVectorAngle(Direction, YXVector);
            // When the direction is more than 90 degrees from the table header, the min and max
            // sides are swapped, so First is the side length along the direction's axis.
            if (Angle > Math.PI / 2)
            {
                X_Length = door_Y_width;
                Y_Length = door_L_width;
            }
            return new PairHolder<double, double>()
            {
                First = X_Length,
                Second = Y_Length
            };
        }
    }
}
