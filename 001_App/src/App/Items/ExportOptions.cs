/*
 * Holds export settings whose IRecord view is mapped onto its own properties. Kind maps to Format,
 * Title to Title2, Summary to Author, Detail to Subject and Status to Status4. A write through
 * either name changes the same value.
 */
using App.Graph;
using App.Contracts3;
using Metadata;
using Model.Choices;
using Profiles3;

namespace App.Items
{
  public class ExportOptions : EntityBase, IRecord, IEntity, App.Contracts3.IRecord
  {
    public virtual string Title2 { get; set; }

    public virtual ProfileDetails Format { get; set; }

    public virtual string Author { get; set; }

    public virtual string Subject { get; set; }

    public virtual ChoiceKind Status4 { get; set; } = ChoiceKind.Default;

    /// <summary>
    /// Layout and Theme start null until assigned.
    /// </summary>
    public virtual FilterItem Layout { get; set; } = null;

    public virtual Target2 Theme { get; set; } = null;

    ProfileDetails IRecord.Kind { get => Format; set => Format = value; }

    string IRecord.Title { get => Title2; set => Title2 = value; }

    string IRecord.Summary { get => Author; set => Author = value; }

    string IRecord.Detail { get => Subject; set => Subject = value; }

    ChoiceKind IRecord.Status { get => Status4; set => Status4 = value; }

    public ExportOptions()
    {
    }
  }
}
