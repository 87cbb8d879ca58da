using System.Diagnostics;
using x6a2cd1f8a574f009;
using WorkspaceMarkers;
using xb6ac13f9b7a28cc1;
using xf21e3c166a23d2d0;

namespace Workspace;

/// <summary>
/// Both ends start null, so a new link points nowhere until Source and Target are assigned.
/// </summary>
public class ItemLink : ModelBase, IListEntry, ElementFilterItem, IEntity, IValidatable, ITrackable, IChangeNotifier
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private x22e585460b2c5857.CurveSegment source = null;

  public virtual x22e585460b2c5857.CurveSegment Source
  {
    get => source;
    set => source = value;
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private x22e585460b2c5857.Caption target = null;

  public virtual x22e585460b2c5857.Caption Target
  {
    get => target;
    set => target = value;
  }
}
