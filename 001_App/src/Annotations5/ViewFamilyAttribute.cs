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
  /// Restricts a method to the given <see cref="ViewFamily"/> values.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = true
  )]
  public class ViewFamilyAttribute : Attribute, IDescribed, IRecord, IIdentified
  {
    /// <summary>
    /// Always overwritten by the constructor, so the default never survives construction.
    /// </summary>
    public virtual string FamilyName { get; } = StringTable.Text010();

    public virtual string Identifier => FamilyName;

    public virtual ReadOnlyCollection<ViewFamily> ViewFamilies { get; }

    /// <summary>Creates a new <see cref="ViewFamilyAttribute"/>.</summary>
    public ViewFamilyAttribute(
      string familyName,
      params ViewFamily[] viewFamilies)
    {
      FamilyName = familyName;
      // The wrapper stops callers from adding items, but edits to the original array still show.
      // An explicit null array throws ArgumentNullException.
      ViewFamilies = new ReadOnlyCollection<ViewFamily>(viewFamilies);
    }
  }
}
