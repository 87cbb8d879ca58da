#region Namespaces

using App.Contracts3;
using Model.Options;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Specifies which disciplines a method belongs to.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class DisciplineAttribute : Attribute, IDescribed, IRecord
  {
    public virtual Layer[] Disciplines { get; }

    /// <summary>
    /// The passed array is kept as is, so later changes to it show through Disciplines. With no
    /// arguments it is empty.
    /// </summary>
    public DisciplineAttribute(params Layer[] disciplines)
    {
      Disciplines = disciplines;
    }
  }
}
