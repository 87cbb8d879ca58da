#region Namespaces

using System;
using App.Contracts3;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Marks a method without further data.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class MarkerAttribute : Attribute, IDescribed, IRecord
  {
    /// <summary>
    /// Only the attribute's presence on a method matters; it carries no data and appears at most
    /// once.
    /// </summary>
    public MarkerAttribute() { }
  }
}
