#region Namespaces

using App.Contracts3;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Stores the icon path of a method.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class IconAttribute : Attribute, IDescribed, IRecord
  {
    public virtual string IconPath { get; }

    /// <summary>
    /// The path is stored as given, with no check that it exists or is non-empty.
    /// </summary>
    public IconAttribute(string iconPath)
    {
      IconPath = iconPath;
    }
  }
}
