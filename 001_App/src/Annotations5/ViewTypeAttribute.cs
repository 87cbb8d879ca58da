#region Namespaces

using Autodesk.Revit.DB;
using App.Contracts3;
using Resources;
using System;
using System.Collections.ObjectModel;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Restricts a method to the given <see cref="ViewType"/> values.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = true
  )]
  public class ViewTypeAttribute : Attribute, IDescribed, IRecord, IIdentified
  {
    public virtual string Name { get; } = StringTable.Text010();

    public virtual string Identifier => Name;

    /// <summary>
    /// Stored as given, and only used together with the view types listed below.
    /// </summary>
    public virtual MaskMode Kind { get; }

    public virtual ReadOnlyCollection<ViewType> ViewTypes { get; }

    /// <summary>Creates a new <see cref="ViewTypeAttribute"/>.</summary>
    public ViewTypeAttribute(
      string name,
      MaskMode kind,
      params ViewType[] viewTypes)
    {
      Name = name;
      Kind = kind;
      // The wrapper stops callers from adding items, but edits to the original array still show.
      // An explicit null array throws ArgumentNullException.
      ViewTypes = new ReadOnlyCollection<ViewType>(viewTypes);
    }
  }
}
