namespace Geometry;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using App.Geometry;
using App.Settings2;
using App.Contracts3;
using Records4;

public class Polycurve : Curve2, Component, IRecord, Contact, IDescribable, Polygon, IPolylineSource, IDescribed
{
    /// <summary>
    /// The curves of the polycurve.
    /// </summary>
    public virtual IReadOnlyList<Curve2> Items
    {
        get => items;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IReadOnlyList<Curve2> items;

    /// <summary>
    /// Constructs a new instance of the <see cref="Polycurve"/> class.
    /// </summary>
    /// <param name="curves">The curves of the polycurve.</param>
    public Polycurve(IEnumerable<Curve2> curves)
    {
        // A null sequence yields an empty list, and the curves are copied into a list so later
        // changes to the source sequence do not show through.
        items = new ReadOnlyCollection<Curve2>(curves == null ? new List<Curve2>() : curves.ToList());
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="Polycurve"/> to <see cref="CompositeCurve"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator CompositeCurve(Polycurve polycurve)
    {
        // The composite gets its own list copy, so editing its Curves does not change this
        // polycurve's read-only items.
        return new CompositeCurve { Curves = polycurve.Items.ToList() };
    }
}
