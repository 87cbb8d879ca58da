/*
 * A fuller record with a kind, a title, summary and detail text, and a status. The base is written
 * as App.Contracts3.IRecord because inside App.Items the bare name would mean this interface
 * itself.
 */
using Profiles3;
using App.Contracts3;
using Model.Choices;

namespace App.Items
{
  public interface IRecord : IEntity, App.Contracts3.IRecord
  {
    ProfileDetails Kind { get; set; }

    string Title { get; set; }

    string Summary { get; set; }

    string Detail { get; set; }

    ChoiceKind Status { get; set; }
  }
}
