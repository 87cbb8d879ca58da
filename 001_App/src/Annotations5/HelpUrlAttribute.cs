#region Namespaces

using App.Contracts3;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Stores the help address of a method.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class HelpUrlAttribute : Attribute, IDescribed, IRecord
  {
    public virtual string Url { get; }

    /// <summary>
    /// The address is stored as given, with no check that it is well formed.
    /// </summary>
    public HelpUrlAttribute(string url)
    {
      Url = url;
    }
  }
}
