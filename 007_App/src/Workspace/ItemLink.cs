/*
 * Links a curve segment as Source to a caption as Target; both references start as null and are
 * stored as given, so either end may be missing.
 */
using System.Diagnostics;
using ModelBases;
using WorkspaceMarkers;
using xb6ac13f9b7a28cc1;
using RecordContracts;

namespace Workspace;

public class ItemLink : ModelBase, IListEntry, ElementFilterItem, IEntity, IValidatable, ITrackable, IChangeNotifier
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private ShapeModels.CurveSegment source = null;

  public virtual ShapeModels.CurveSegment Source
  {
    get => source;
    set => source = value;
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private ShapeModels.Caption target = null;

  public virtual ShapeModels.Caption Target
  {
    get => target;
    set => target = value;
  }
}
