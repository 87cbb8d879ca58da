#region Namespaces

using Autodesk.Revit.DB;
using App.Contracts3;
using Model.Options;
using Resources;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Annotations5
{
  /// <summary>
  /// Puts a method into a named group and restricts it to element categories, category types or disciplines.
  /// </summary>
  [AttributeUsage(
    validOn: AttributeTargets.Method,
    AllowMultiple = true
  )]
  public class ElementGroupAttribute : Attribute, IDescribed, IRecord
  {
    /// <summary>
    /// This default is always overwritten by every constructor here, even when the group name
    /// passed is null.
    /// </summary>
    public virtual string GroupName { get; private set; } = StringTable.Text010();

    /// <summary>
    /// Assigned once in a constructor, so each instance holds only one kind of target list.
    /// </summary>
    public virtual TargetList Targets { get; }

    /// <summary>
    /// Each overload is picked by the enum type of its params. A call with only a group name is
    /// ambiguous, so at least one target is required.
    /// </summary>
    public ElementGroupAttribute(
      string groupName,
      params BuiltInCategory[] categories
    )
    {
      GroupName = groupName;
      Targets = new BuiltInCategoryList(categories);
    }

    public ElementGroupAttribute(
      string groupName,
      params CategoryType[] types
    )
    {
      GroupName = groupName;
      Targets = new CategoryTypeList(types);
    }

    public ElementGroupAttribute(
      string groupName,
      params Bucket[] disciplines
    )
    {
      GroupName = groupName;
      Targets = new ReadOnlyRecordList(disciplines);
    }
  }
}
