/*
 * Holds static CallSite caches for dynamic operations, grouped into private nested classes by the
 * kind of value being read. Every field starts null, so the code that uses a site has to create it
 * with a binder before invoking its Target, passing the site itself as the first argument. In most
 * groups the first delegate takes a Type plus the dynamic object and returns object, and the
 * second turns an object into a static type such as string, double, NodeSet or Vector3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using App.Graph2;
using App.Models3;
using Geometry;
using Ledger.Scaling;
using Loading;
using Models;

namespace Geometry4
{
  public static partial class DynamicBindingHelpers
  {
    private static class StringSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
      public static CallSite<Func<CallSite, object, string>> ToStringSite;
    }

    private static class EnumerableSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertEnumerableSite;
      public static CallSite<Func<CallSite, object, IEnumerable<Curve2>>> EnumerateSite;
    }

    private static class ExpressionSites
    {
      /// <summary>
      /// Its delegate is the generic SiteInvoker rather than Func, and it carries a Curve2, a
      /// string, a double, an int and a rule dictionary besides the Type and object.
      /// </summary>
      public static CallSite<SiteInvoker<CallSite, Type, object, Curve2, string, double, int, Dictionary<AbstractTypeRule, object>, object>> ExpressionSite;
      /// <summary>
      /// Returns nothing, so any result of the dynamic call is dropped; its arguments are an outer
      /// list of DataRecord lists and a dynamic value.
      /// </summary>
      public static CallSite<Action<CallSite, List<List<DataRecord>>, object>> ListAddSite;
    }

    private static class ObjectSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertObjectSite;
      public static CallSite<Func<CallSite, object, EntryList>> ReadStyleSite;
    }

    private static class DurationSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertNumberSite;
      public static CallSite<Func<CallSite, object, double>> ReadNumberSite;
    }

    private static class UnitSites
    {
      /// <summary>
      /// Takes a ScalarFactors argument as well as the Type and object.
      /// </summary>
      public static CallSite<Func<CallSite, Type, object, ScalarFactors, object>> ReadUnitSite;
      public static CallSite<Func<CallSite, object, NodeSet>> ReadMarkerSite;
    }

    private static class SeriesSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertSeriesSite;
      public static CallSite<Func<CallSite, object, Vector3>> ReadSeriesSite;
    }

    private static class DataSites
    {
      /// <summary>
      /// Carries two doubles, two Curve2 lists and a Matrix4x4 along with the Type and object;
      /// unlike the other groups, its partner below also takes a Type.
      /// </summary>
      public static CallSite<Func<CallSite, Type, object, double, List<Curve2>, List<Curve2>, double, Matrix4x4, object>> AddDataSite;
      public static CallSite<Func<CallSite, Type, object, List<Curve2>>> ListSite;
    }

    private static class ScaleSites
    {
      /// <summary>
      /// Takes one extra double beyond the Type and object.
      /// </summary>
      public static CallSite<Func<CallSite, Type, object, double, object>> ScaleSite;
      public static CallSite<Func<CallSite, object, double>> ReadScaleSite;
    }

    private static class ValueSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertValueSite;
      public static CallSite<Func<CallSite, object, double>> ReadValueSite;
    }

    private static class RowSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertRowSite;
      public static CallSite<Func<CallSite, object, List<List<Vector3D>>>> ReadRowsSite;
    }

    private static class GroupSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertGroupSite;
      public static CallSite<Func<CallSite, object, List<List<Curve2>>>> ReadGroupsSite;
    }

    private static class MeasureSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertMeasureSite;
      public static CallSite<Func<CallSite, object, double>> ReadMeasureSite;
    }

    private static class OffsetSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertOffsetSite;
      public static CallSite<Func<CallSite, object, double>> ReadOffsetSite;
    }

    private static class RatioSites
    {
      public static CallSite<Func<CallSite, Type, object, object>> ConvertRatioSite;
      public static CallSite<Func<CallSite, object, double>> ReadRatioSite;
    }
  }
}
