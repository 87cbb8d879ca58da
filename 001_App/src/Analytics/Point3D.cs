/*
 * An integer 3D point with value equality and a coordinate-by-coordinate ordering, so it can serve
 * as a dictionary key and be sorted.
 */
using System;
using App.Contracts3;

namespace Analytics;

public class Point3D : DataNode, IRecord, IComparable<Point3D>
{
    private int x = 0;

    private int y = 0;

    private int z = 0;

    public virtual int X
    {
        get
        {
            return x;
        }
        set
        {
            x = value;
        }
    }

    public virtual int Y
    {
        get
        {
            return y;
        }
        set
        {
            y = value;
        }
    }

    public virtual int Z
    {
        get
        {
            return z;
        }
        set
        {
            z = value;
        }
    }

    /// <summary>
    /// Orders by X, then Y, then Z: (1,9,9) sorts before (2,0,0), and (1,2,3) before (1,2,4). A
    /// null other throws when its X is read.
    /// </summary>
    public int CompareTo(Point3D other)
    {
        if (X != other.X)
        {
            return X.CompareTo(other.X);
        }

        if (Y != other.Y)
        {
            return Y.CompareTo(other.Y);
        }

        return Z.CompareTo(other.Z);
    }

    /// <summary>
    /// XOR of the three coordinate hashes, so equal points always hash alike; permutations collide,
    /// as (1,2,3) and (3,2,1) both give 0.
    /// </summary>
    public override int GetHashCode()
    {
        return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
    }

    /// <summary>
    /// Only another Point3D with the same three coordinates is equal; any other type, or null,
    /// gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is Point3D other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        return false;
    }
}
