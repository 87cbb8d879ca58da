/*
 * Builds the element objects of a curve model from frames and endpoints. CreateFrame turns
 * calibration values, or a two-value set, into a ControlFrame with optional inner and outer
 * sections. The section builders read that frame's X, Y and Z axes for areas and inertias and wrap
 * them in a CurveSample, CurveSegment, CurveBand or CurveEdge. The line-based builders copy a
 * LineSegment's two nodes into a ComplexPipe, Segment or Anchor that refers back to a
 * CurveSegment, CurveBand or CurveEdge. A null frame or line is logged and yields null.
 */
using Diagnostics;
using Resources;
using App.Graph2;
using Geometry.Spline;
using Geometry.Sections;
using Geometry;
using App.Curves;
using Core.Models;

using System.Linq;

namespace Extensions

{ public static class FeatureFactory { public static CurveSample CreateSegment( Node node, ControlFrame frame, string description = "")
                           { if ( frame == null ) { Logger.Log( StringTable.MissingSegmentFrameMessage() ); return null; }
                             // Only the X axis feeds the sample. Any Y or Z section on the frame
                             // is ignored here, unlike in the builders further down.
                             double area = ShapeExtensions.ComputeSectionArea( frame.Xaxis ); double inertia = ShapeExtensions.ComputeInertia( frame.Xaxis );
                             CurveSample sample = new CurveSample( node, frame, area, inertia );
                             if ( sample == null ) { Logger.Log( StringTable.SegmentCreationFailedMessage() ); return null; }
                             sample.Description = description; //Обозначение
                             return sample; }

                           /// <summary>
                           /// The pipe's inlet and outlet are the line's first and second nodes.
                           /// Section and length are stored as given, which is null and 0.0 when
                           /// the caller omits them.
                           /// </summary>
                           public static ComplexPipe CreateMarker( LineSegment line, double value = 0.0, CurveSegment section = null, double length = 0.0)
                           { if ( line == null ) { Logger.Log( StringTable.MissingMarkerLineMessage() ); return null; }
                             var pipe = new ComplexPipe()
                             { InletNode = line.First
                             , OutletNode = line.Second
                             , Section = section
                             , Length = length
                             };
                             return pipe; }

                           #region
                           /// <summary>
                           /// Starts from the X-axis area and inertia, and adds Y and Z values only
                           /// when those axes exist on the frame.
                           /// </summary>
                           public static CurveSegment CreateAnnotatedSegment(ControlFrame frame, Node origin = null, Node pivot = null, Node anchor = null, string description = "")
                           { if ( frame == null ) { Logger.Log( StringTable.MissingAnnotatedSegmentFrameMessage() ); return null; }
                             double area = ShapeExtensions.ComputeSectionArea( frame.Xaxis );
                             double inertia = ShapeExtensions.ComputeInertia( frame.Xaxis );
                             // A missing Y or Z axis leaves its area at 0 but its inertia at NaN.
                             // A NaN inertia, not a zero one, therefore marks an absent axis.
                             double yArea = 0 ;
                             double yInertia = double.NaN;
                             double zArea = 0 ;
                             double zInertia = double.NaN;
                             if ( frame.Yaxis != null ) { yArea = ShapeExtensions.ComputeSectionArea( frame.Yaxis ); yInertia = ShapeExtensions.ComputeInertia( frame.Yaxis ); }
                             if ( frame.Zaxis != null ) { zArea = ShapeExtensions.ComputeSectionArea( frame.Zaxis ); zInertia = ShapeExtensions.ComputeInertia( frame.Zaxis ); }
                             double value = ModelExtensions.ToDouble ( frame.Xaxis );
                             // The factor receives yInertia as it stands, so without a Y axis it
                             // is computed from NaN.
                             double factor = ModelExtensions.ComputeDiameterFactor ( frame.Xaxis, yInertia );
                             // Constructor argument order matters: areas X, Y, Z, then inertias X,
                             // Y, Z, then factor and value.
                             CurveSegment segment = new CurveSegment( frame, area, yArea, zArea
                                            , inertia, yInertia, zInertia
                                            , factor, value 
                                            );
                             // Node links are assigned after construction and stay null when the
                             // caller omits them.
                             segment.Origin17 = origin; segment.Pivot = pivot; segment.Anchor = anchor;
                             segment.Description = description; //Обозначение
                             if ( segment == null ) { Logger.Log( StringTable.AnnotatedSegmentCreationFailedMessage() ); }
                             return segment; }
                             
                           /// <summary>
                           /// Pairs with CreateArcRecord. The record spans the line's two nodes and
                           /// refers to the band as its frame.
                           /// </summary>
                           public static Segment CreateMarkerRecord( LineSegment line, double value = 0.0, CurveBand band = null)
                           { if ( line == null ) { Logger.Log( StringTable.MissingMarkerRecordLineMessage() ); return null; }
                             var record = new Segment()
                             { Start = line.First
                             , End = line.Second
                             , Frame = band
                             };
                             return record; }
                             
                           /// <summary>
                           /// Uses the same axis handling as CreateAnnotatedSegment but has no
                           /// factor or value. Start and end nodes are assigned after construction.
                           /// </summary>
                           public static CurveBand CreateArcRecord(ControlFrame frame, Node start = null, Node end = null, string description = "")
                           { if ( frame == null ) { Logger.Log( StringTable.MissingArcRecordFrameMessage() ); return null; }
                             double area = ShapeExtensions.ComputeSectionArea( frame.Xaxis );
                             double inertia = ShapeExtensions.ComputeInertia( frame.Xaxis );
                             double yArea = 0 ;
                             double yInertia = double.NaN;
                             double zArea = 0 ;
                             double zInertia = double.NaN;
                             if ( frame.Yaxis != null ) { yArea = ShapeExtensions.ComputeSectionArea( frame.Yaxis ); yInertia = ShapeExtensions.ComputeInertia( frame.Yaxis ); }
                             if ( frame.Zaxis != null ) { zArea = ShapeExtensions.ComputeSectionArea( frame.Zaxis ); zInertia = ShapeExtensions.ComputeInertia( frame.Zaxis ); }
                             CurveBand band = new CurveBand( frame, area, yArea, zArea
                                            , inertia, yInertia, zInertia
                                            );
                             band.Start = start; band.End = end;
                             band.Description = description; //Обозначение
                             if ( band == null ) { Logger.Log( StringTable.ArcRecordCreationFailedMessage() ); }
                             return band; }
                           #endregion

                           #region
                           /// <summary>
                           /// Channel sections are built from the calibration's five values. A
                           /// non-positive inner or outer value skips that section, and null is
                           /// passed to the frame instead.
                           /// </summary>
                           public static ControlFrame CreateFrame ( PartialCalibration calibration, double inner, double outer)
                           { INodeInfo innerSection = null;
                             // The inner channel shrinks both main dimensions by twice Tertiary.
                             // For example, Primary 100, Secondary 50, Tertiary 5 and inner 3 give
                             // a 90 by 40 channel with 3 as its third argument.
                             if ( inner <= 0 )                                                              { innerSection = null; }
                             else                                                                           { innerSection = SectionFactory.CreateChannelSection( calibration.Primary - calibration.Tertiary * 2, calibration.Secondary - calibration.Tertiary * 2, inner
                                                                                                                                      , calibration.Quaternary, calibration.Quinary ); }
                             INodeInfo outerSection = null;
                             // The outer channel grows both dimensions by twice outer, so 100 by
                             // 50 with outer 2 becomes 104 by 54. It passes Quinary and Quaternary
                             // in the reverse order from the inner channel.
                             if ( outer <= 0 )                                                              { outerSection = null; }
                             else                                                                           { outerSection = SectionFactory.CreateChannelSection( calibration.Primary + outer * 2, calibration.Secondary + outer * 2, outer
                                                                                                                                      , calibration.Quinary, calibration.Quaternary ); }
                             return new ControlFrame ( calibration, innerSection, outerSection ); }

                           /// <summary>
                           /// Follows the same scheme but builds half-circle sections from the
                           /// set's two values.
                           /// </summary>
                           public static ControlFrame CreateFrame ( TwoValueSet values, double inner, double outer)
                           { INodeInfo innerSection = null;
                             // The inner first argument is (First / 2 - Second) * 2, which equals
                             // First - 2 * Second. For example, First 60 and Second 4 give 52.
                             if ( inner <= 0 )                                                              { innerSection = null; }
                             else                                                                           { innerSection = SectionFactory.CreateHalfCircle( (values.First / 2 - values.Second ) * 2, inner ); }
                             INodeInfo outerSection = null;
                             // The outer first argument is First + 2 * outer, so First 60 with
                             // outer 3 gives 66.
                             if ( outer <= 0 )                                                              { outerSection = null; }
                             else                                                                           { outerSection = SectionFactory.CreateHalfCircle( values.First + outer * 2, outer ); }
                             return new ControlFrame ( values, innerSection, outerSection ); }
                             
                           /// <summary>
                           /// Mirrors CreateArcRecord but produces a CurveEdge, which CreateLabel
                           /// can attach to an Anchor.
                           /// </summary>
                           public static CurveEdge CreateCurve(ControlFrame frame, Node start = null, Node end = null, string description = "")
                           { if ( frame == null ) { Logger.Log( StringTable.MissingCurveFrameMessage() ); return null; }
                             double area = ShapeExtensions.ComputeSectionArea( frame.Xaxis );
                             double inertia = ShapeExtensions.ComputeInertia( frame.Xaxis );
                             double yArea = 0 ;
                             double yInertia = double.NaN;
                             double zArea = 0 ;
                             double zInertia = double.NaN;
                             if ( frame.Yaxis != null ) { yArea = ShapeExtensions.ComputeSectionArea( frame.Yaxis ); yInertia = ShapeExtensions.ComputeInertia( frame.Yaxis ); }
                             if ( frame.Zaxis != null ) { zArea = ShapeExtensions.ComputeSectionArea( frame.Zaxis ); zInertia = ShapeExtensions.ComputeInertia( frame.Zaxis ); }
                             CurveEdge edge = new CurveEdge( frame, area, yArea, zArea
                                            , inertia, yInertia, zInertia
                                            );
                             edge.Start = start; edge.End = end;
                             edge.Description = description; //Обозначение
                             if ( edge == null ) { Logger.Log( StringTable.CurveCreationFailedMessage() ); }
                             return edge; }
                             
                           /// <summary>
                           /// The Anchor spans the line's two nodes and takes the edge as its
                           /// frame. A null edge is kept as null.
                           /// </summary>
                           public static Anchor CreateLabel( LineSegment line, double value = 0.0, CurveEdge edge = null)
                           { if ( line == null ) { Logger.Log( StringTable.MissingLabelLineMessage() ); return null; }
                             var label = new Anchor()
                             { Start = line.First
                             , End = line.Second
                             , Frame = edge
                             };
                             return label; }
                           #endregion
} }
