/*
 * Configurable series of 3D points with a label, a summary and an id.
 */
namespace Models {using System;
using System.Collections.Generic;
using System.Dynamic;

/// <summary>
/// Id starts empty, while label, summary and the point list start null, so Points must be assigned
/// before anything is added to it.
/// </summary>
public class DataSeries: IConfigurable,IEntity{public virtual string Label{get{return _label;}set{_label=value;}}public virtual string Summary{get{return _summary;}set{_summary=value;}}public virtual string Id{get{return _id;}set{_id=value;}}public virtual List<Point3D>Points{get{return _points;}set{_points=value;}}private string _label;private string _summary;private string _id=string.Empty;private List<Point3D>_points;}
}
