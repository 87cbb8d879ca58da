/*
 * Four parameter-set entities that share one base class and interface list and differ only in
 * which numeric fields they carry and how those fields are attributed. ValueSetA and ValueSetC
 * have the same five doubles, ValueSetB adds two more, and ValueSetD replaces the lower bound,
 * step and tolerance with four Vector ranges. No property has an initializer, so doubles start at
 * 0, and Name and the Vectors start null.
 */
using Annotations4;
using App.Core;
using App.Portfolio;
using Geometry.Model;
using Records;

namespace App.Parameters
{
  public class ValueSetA : EntityBase, IValueSet, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
  {
    public override string Name { get; set; }

    [RankIndexLabelRecord]
    public virtual double Minimum { get; set; }

    /// <summary>
    /// Upper and Lower carry the same RuleLambda attribute, and nothing here requires Lower to stay
    /// below Upper.
    /// </summary>
    [RuleLambda]
    public virtual double Upper { get; set; }

    [RuleLambda]
    public virtual double Lower { get; set; }

    [RuleUpsilon]
    public virtual double Step { get; set; }

    [RuleFinal]
    public virtual double Tolerance { get; set; }
  }

  public class ValueSetB : EntityBase, IValueSet, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
  {
    public override string Name { get; set; }

    [RankIndexLabelRecord]
    public virtual double Minimum { get; set; }

    [RuleLambda]
    public virtual double Upper { get; set; }

    [RuleLambda]
    public virtual double Lower { get; set; }

    [RuleUpsilon]
    public virtual double Step { get; set; }

    [RuleFinal]
    public virtual double Tolerance { get; set; }

    /// <summary>
    /// Bias and Offset share RuleSigma, an attribute that appears only on this class.
    /// </summary>
    [RuleSigma]
    public virtual double Bias { get; set; }

    [RuleSigma]
    public virtual double Offset { get; set; }
  }

  public class ValueSetC : EntityBase, IValueSet, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
  {
    public override string Name { get; set; }

    [RankIndexLabelRecord]
    public virtual double Minimum { get; set; }

    [RuleLambda]
    public virtual double Upper { get; set; }

    [RuleLambda]
    public virtual double Lower { get; set; }

    [RuleUpsilon]
    public virtual double Step { get; set; }

    [RuleFinal]
    public virtual double Tolerance { get; set; }
  }

  /// <summary>
  /// Implements IValueSetExtended rather than IValueSet, and its Vector ranges have no default,
  /// unlike the ones on DimensionPair.
  /// </summary>
  public class ValueSetD : EntityBase, IValueSetExtended, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
  {
    public override string Name { get; set; }

    [RankIndexLabelRecord]
    public virtual double Minimum { get; set; }

    [RuleLambda]
    public virtual double Upper { get; set; }

    [RuleFinal]
    public virtual Vector PrimaryRange { get; set; }

    [RuleLambda]
    public virtual Vector SecondaryRange { get; set; }

    [RuleUpsilon]
    public virtual Vector TertiaryRange { get; set; }

    [RuleXi]
    public virtual Vector QuaternaryRange { get; set; }
  }
}
