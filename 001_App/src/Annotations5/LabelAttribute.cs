#region Namespaces

using App.Contracts3;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Stores the title and an optional subtitle of a method.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class LabelAttribute : Attribute, IDescribed, IRecord
  {
    public virtual string Title { get; }

    public virtual string Subtitle { get; }

    /// <summary>
    /// Subtitle defaults to an empty string, not null. Title is stored unchecked and may be null.
    /// </summary>
    public LabelAttribute(string title, string subtitle = "")
    {
      Title = title;
      Subtitle = subtitle;
    }
  }
}
