/*
 * Pairs one reading of the element type with a 3D position; the position starts as a new Vector3D
 * and the reading as the type's default.
 */
using App.Contracts3;
using Geometry;

namespace Analytics;

public class Sample<A> : DataNode, IRecord
{
    private Vector3D position = new Vector3D();

    private A reading = default(A);

    public virtual Vector3D Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    public virtual A Reading
    {
        get
        {
            return reading;
        }
        set
        {
            reading = value;
        }
    }
}
