/*
 * Stores a location and a normal, and exposes each under extra names: Direction and Day read and
 * write Normal, while Origin reads and writes Location, so all of them share the same two fields.
 * An explicit conversion builds a Pose from a Mechanics.Frame2, and three static presets put the
 * normal along one world axis at the origin.
 */
using App.Contracts3;

namespace Geometry {
  public class Pose : Component, IRecord {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3D _location = new Vector3D();

    /// <summary>
    /// Origin.
    /// Default: 0, 0, 0.
    /// </summary>
    public virtual Vector3D Location {
      get {
        #pragma warning disable CS0618
        return _location;
        #pragma warning restore CS0618
      }
      // Stores the caller's Vector3D object, so Origin and Location both see later edits to it.
      set {
        #pragma warning disable CS0618
        _location = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// The normal under the other names callers use for it.
    /// </summary>
    public virtual Vector3 Direction { get => Normal; set => Normal = value; }
    /// <summary>
    /// Same alias as Direction; setting either one changes Normal and so the other one as well.
    /// </summary>
    public virtual Vector3 Day { get => Normal; set => Normal = value; }

    /// <summary>
    /// The location under the name callers use for it.
    /// </summary>
    public virtual Vector3D Origin { get => Location; set => Location = value; }

    /// <summary>
    /// Normal starts as (0, 0, 1).
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3 _normal = new Vector3 { Y = 0, Z = 1, X = 0 };
    public virtual Vector3 Normal {
      get {
        #pragma warning disable CS0618
        return _normal;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _normal = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Location comes from the frame's Rotation and Normal from its AxisZ; the frame's AxisX and
    /// AxisY are not carried over.
    /// </summary>
    public static explicit operator Pose(Mechanics.Frame2 a) {
      return new Pose {
        Location = a.Rotation,
        Normal = a.AxisZ
      };
    }

    /// <summary>
    /// Each preset builds its own Location object.
    /// </summary>
    public static readonly Pose Reverse = new Pose {
      Location = new Vector3D { X = 0, Y = 0, Z = 0 },
      Normal = Vector3.UnitX
    };
    public static readonly Pose Forward = new Pose {
      Location = new Vector3D { X = 0, Y = 0, Z = 0 },
      Normal = Vector3.UnitZ
    };
    public static readonly Pose Lateral = new Pose {
      Location = new Vector3D { X = 0, Y = 0, Z = 0 },
      Normal = Vector3.UnitY
    };
  }
}
