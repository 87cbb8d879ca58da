#region Namespaces

using App.Contracts3;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Stores a description of a method.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class DescriptionAttribute3 : Attribute, IDescribed, IRecord
  {
    public virtual string Text { get; }

    /// <summary>
    /// The text is stored as given, with no check for null or empty values.
    /// </summary>
    public DescriptionAttribute3(string text)
    {
      Text = text;
    }
  }
}
