/*
 * Model holding X, Y and Z coordinates as doubles, each starting at zero.
 */
namespace Models {using Records2;
using System.Dynamic;

public class Point3D: ModelBase{public virtual double X{get{return _x;}set{_x=value;}}private double _x;public virtual double Y{get{return _y;}set{_y=value;}}private double _y;public virtual double Z{get{return _z;}set{_z=value;}}private double _z;}
}
