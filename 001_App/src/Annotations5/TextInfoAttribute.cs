#region Namespaces

using App.Contracts3;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Stores the text, tooltip and image name of a method.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = false
  )]
  public class TextInfoAttribute : Attribute, IDescribed, IRecord
  {
    public virtual string Text { get; }

    public virtual string Tooltip { get; }

    public virtual string ImageName { get; }

    /// <summary>
    /// Each value stays null when omitted, so readers must handle a missing text, tooltip or image
    /// name.
    /// </summary>
    public TextInfoAttribute(
      string text = null,
      string tooltip = null,
      string imageName = null)
    {
      Text = text;
      Tooltip = tooltip;
      ImageName = imageName;
    }
  }
}
