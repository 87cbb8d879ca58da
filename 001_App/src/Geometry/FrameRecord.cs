/*
 * Settable record pairing a Mechanics.Frame2 with three numbers, Scale, Weight and Offset, each
 * marked with SettingProfile05. The properties do not depend on one another, and the setters store
 * any value, including negatives, NaN or a null Frame.
 */
using App.Contracts3;
using App.Settings2;

namespace Geometry {
  public class FrameRecord : Element3, Component, IRecord {
    /// <summary>
    /// A fresh Frame2 per instance, so records do not share a frame object by default.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Mechanics.Frame2 _frame = new Mechanics.Frame2();

    public virtual Mechanics.Frame2 Frame {
      get {
        #pragma warning disable CS0618
        return _frame;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _frame = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Scale starts at 0, not 1, so code reading it before it is set sees zero.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _scale = 0;

    [SettingProfile05]
    public virtual double Scale {
      get {
        #pragma warning disable CS0618
        return _scale;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _scale = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Weight starts at 0, like Scale.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _weight = 0;

    [SettingProfile05]
    public virtual double Weight {
      get {
        #pragma warning disable CS0618
        return _weight;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _weight = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Offset starts at 0 as well.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _offset = 0;

    [SettingProfile05]
    public virtual double Offset {
      get {
        #pragma warning disable CS0618
        return _offset;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _offset = value;
        #pragma warning restore CS0618
      }
    }
  }
}
