/*
 * Stores eight values fixed at construction: a list of Vector3D, three lists of doubles, two
 * integer codes and two lists of CurvePair. The constructor copies each sequence once into a
 * read-only collection, and the properties return them under different names, for example Xs
 * returns the vertical angles and Width the photometric type. Nothing here relates the list
 * lengths to one another.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Contracts3;

namespace Geometry {
  public class SampleSet : Element2, Component, IRecord, IDescribed {
    /// <summary>
    /// ToList enumerates each argument once, so a lazy query runs here and not later; passing null
    /// for any sequence makes ToList throw ArgumentNullException, and the constructor does not
    /// complete.
    /// </summary>
    public SampleSet(IEnumerable<Vector3D> directionAngles, IEnumerable<double> verticalAngles, IEnumerable<double> horizontalAngles, IEnumerable<double> candelaValues, int photometricType, int unitType, IEnumerable<CurvePair> lightEmittingOpenings, IEnumerable<CurvePair> candelaMultipliers) {
      // Copying before wrapping makes the result a snapshot: if the caller later adds a fourth
      // item to a three-item list, Points still holds three. The Vector3D elements are shared
      // objects, so setting X on one also changes it here.
      _directionAngles = new ReadOnlyCollection<Vector3D>(directionAngles.ToList());
      _verticalAngles = new ReadOnlyCollection<double>(verticalAngles.ToList());
      _horizontalAngles = new ReadOnlyCollection<double>(horizontalAngles.ToList());
      _candelaValues = new ReadOnlyCollection<double>(candelaValues.ToList());
      // The two codes are kept as plain ints with no range check.
      _photometricType = photometricType;
      _unitType = unitType;
      _lightEmittingOpenings = new ReadOnlyCollection<CurvePair>(lightEmittingOpenings.ToList());
      _candelaMultipliers = new ReadOnlyCollection<CurvePair>(candelaMultipliers.ToList());
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<Vector3D> _directionAngles;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<double> _verticalAngles;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<double> _horizontalAngles;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<double> _candelaValues;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly int _photometricType;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly int _unitType;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<CurvePair> _lightEmittingOpenings;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly ReadOnlyCollection<CurvePair> _candelaMultipliers;

    /// <summary>
    /// Returns the direction vectors in a collection that has no Add or Remove.
    /// </summary>
    public virtual ReadOnlyCollection<Vector3D> Points {
      get {
        #pragma warning disable CS0612
        return _directionAngles;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Xs returns the vertical angles, and Ys below returns the horizontal ones.
    /// </summary>
    public virtual ReadOnlyCollection<double> Xs {
      get {
        #pragma warning disable CS0612
        return _verticalAngles;
        #pragma warning restore CS0612
      }
    }

    public virtual ReadOnlyCollection<double> Ys {
      get {
        #pragma warning disable CS0612
        return _horizontalAngles;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Zs returns the candela values.
    /// </summary>
    public virtual ReadOnlyCollection<double> Zs {
      get {
        #pragma warning disable CS0612
        return _candelaValues;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Width returns the photometric type code, and Height below returns the unit type code.
    /// </summary>
    public virtual int Width {
      get {
        #pragma warning disable CS0612
        return _photometricType;
        #pragma warning restore CS0612
      }
    }

    public virtual int Height {
      get {
        #pragma warning disable CS0612
        return _unitType;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Segments returns the light-emitting openings, and Edges below returns the candela
    /// multipliers.
    /// </summary>
    public virtual ReadOnlyCollection<CurvePair> Segments {
      get {
        #pragma warning disable CS0612
        return _lightEmittingOpenings;
        #pragma warning restore CS0612
      }
    }

    public virtual ReadOnlyCollection<CurvePair> Edges {
      get {
        #pragma warning disable CS0612
        return _candelaMultipliers;
        #pragma warning restore CS0612
      }
    }
  }
}
