/*
 * Links a primary room record, a Density mode and a list of further room records. The list starts
 * empty and the primary link starts null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Modes;
using RoomData;

#nullable disable
namespace ElementModels;

public partial class ElementBinding
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private RoomInfo primaryLink = (RoomInfo) null;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Density linkMode = Density.Value8;

  public ElementBinding()
  {
    this.links = new List<RoomInfo>();
  }

  public RoomInfo PrimaryLink
  {
    get => this.primaryLink;
    set => this.primaryLink = value;
  }

  public Density LinkMode
  {
    get => this.linkMode;
    set => this.linkMode = value;
  }

  public List<RoomInfo> Links
  {
    get => this.links;
    set => this.links = value;
  }
}
