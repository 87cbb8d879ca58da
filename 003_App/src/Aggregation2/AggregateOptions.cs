/*
 * Holds the settings read by AggregateSeries: an optional runtime-type filter with its no-match
 * fallback, the reduction kind, the tolerance for tolerant averaging, and zero-value filtering
 * with its threshold. The explicit conversions build options from a Type or an AggregateKind and
 * leave every other setting at its default.
 */
using System;
using Annotations4;
using App.Core;

namespace Aggregation2
{
  public class AggregateOptions : IValued
  {
    private Type filterType;
    private bool useAllOnNoMatch;
    private AggregateKind approach;
    /// <summary>
    /// Largest spread-to-midpoint ratio a tolerant average accepts, 0.1 percent by default.
    /// </summary>
    private double relativeTolerance = 0.001;
    private bool filterOutliers = true;
    /// <summary>
    /// While FilterOutliers is on, as it is by default, values at or below this are dropped.
    /// </summary>
    private double zeroThreshold = 1E-06;

    public virtual Type FilterType
    {
      get
      {
        return this.filterType;
      }
      set
      {
        this.filterType = value;
      }
    }

    public virtual bool UseAllOnNoMatch
    {
      get
      {
        return this.useAllOnNoMatch;
      }
      set
      {
        this.useAllOnNoMatch = value;
      }
    }

    public virtual AggregateKind Approach
    {
      get
      {
        return this.approach;
      }
      set
      {
        this.approach = value;
      }
    }

    [RuleLambda]
    public virtual double RelativeTolerance
    {
      get
      {
        return this.relativeTolerance;
      }
      set
      {
        this.relativeTolerance = value;
      }
    }

    public virtual bool FilterOutliers
    {
      get
      {
        return this.filterOutliers;
      }
      set
      {
        this.filterOutliers = value;
      }
    }

    public virtual double ZeroThreshold
    {
      get
      {
        return this.zeroThreshold;
      }
      set
      {
        this.zeroThreshold = value;
      }
    }

    public static explicit operator AggregateOptions(Type a)
    {
      return new AggregateOptions()
      {
        FilterType = a
      };
    }

    public static explicit operator AggregateOptions(AggregateKind a)
    {
      return new AggregateOptions()
      {
        Approach = a
      };
    }
  }
}
