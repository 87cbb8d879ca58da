/*
 * Moves geometric shapes by a vector and adds a few matrix, mesh and curve helpers. Simple shapes
 * get new copies with their anchor points shifted. Containers such as paths, composites, groups,
 * blends and faces send each child through TranslateDynamic, which picks the matching Translate
 * overload at runtime. Types with no overload here, plus Arc, NurbsCurve, Surface2 and both
 * ApplyTransform overloads, reach a logging routine that returns null. SplitTriangles splits quads
 * into triangles, and TrimCurve cuts a NURBS curve to a parameter interval by splitting it and
 * picking one piece.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
	public static partial class CurveExtensions2
	{
		/// <summary>
		/// The dynamic cast defers overload choice to the runtime type of self; the shown
		/// LogUnsupportedTransform overload logs the type name and yields null.
		/// </summary>
		public static Surface ApplyTransform(
		    this Surface self, Transform2 arguments
		    ) {
	    	return CurveExtensions2.LogUnsupportedTransform((dynamic)self, arguments);
		}

		public static Surface ApplyTransform(
		    this Rate self, Transform2 arguments
		    ) {
	    	return CurveExtensions2.LogUnsupportedTransform((dynamic)self, arguments);
		}

	    /// <summary>
	    /// Shared fallback for transforms: it writes an error naming the runtime type and returns
	    /// null, so callers must expect null results.
	    /// </summary>
	    private static Shape LogUnsupportedTransform(
		    this Shape self,
			Transform2 arguments
		    )
		{
	    	Logger.LogError(StringTable.Text802()
			                              +self.GetType().Name);
	    	
	    	return null;
		}
		
		/// <summary>
        /// 检查变换矩阵是否仅由均匀缩放与平移组成
        /// </summary>
        /// <returns></returns>
	    private static bool IsIdentityMatrix(this Transform2 self)
		{
        	const double _EPSILON = 1e-6;
        	
			// Scans every column except the last, so translation terms are ignored while every
			// other off-diagonal entry, including the bottom row, must be within 1e-6 of zero; the
			// matrix needs at least four rows and columns.
			for (int i = 0; i < self.Matrix.GetLength(0); i++)
            {
                for (int j = 0; j < self.Matrix.GetLength(1) - 1; j++)
                {
                    if (i!= j 
                        &&Math.Abs(self.Matrix[i, j]) > _EPSILON)
                    {
                        return false;
                    }
                }
            }
            // Accepts the matrix only if the three scale factors agree within 1e-6 and [3,3] is 1,
            // e.g. diag(2,2,2,1) with any translation passes, diag(2,3,2,1) fails.
            if (Math.Abs(self.Matrix[0, 0]-self.Matrix[1, 1]) <= _EPSILON
                &&Math.Abs(self.Matrix[1, 1]-self.Matrix[2, 2]) <= _EPSILON
                &&Math.Abs(self.Matrix[3, 3] -1) <= _EPSILON
               )
            {
                return true;
            }
            return false;
		}
	    
		public static Point2 Translate(
		    this Point2 self, Vector arguments
		    ) => self+arguments;
		/// <summary>
		/// Returns an unchanged copy: X, Y and Z are kept and arguments is not added, so direction
		/// vectors keep their value under translation.
		/// </summary>
		public static Vector Translate(
		    this Vector self, Vector arguments
		    ) => new Vector{X=self.X,Y=self.Y,Z=self.Z};
		public static Line2 Translate(
		    this Line2 self, Vector arguments
		    ) => new Line2{Origin=self.Origin+arguments,Direction=self.Direction};
		
		public static Frame Translate(
		    this Frame self, Vector arguments
		    ) => new Frame(self.Origin+arguments,self.XAxis,self.YAxis,self.ZAxis);

		public static Circle Translate(
		    this Circle self, Vector arguments
		    ) => new Circle{Frame=self.Frame.Translate(arguments),Radius=self.Radius,StartAngle=self.StartAngle,EndAngle=self.EndAngle};

		public static Ray Translate(
		    this Ray self, Vector arguments
		    ) => new Ray{Center=self.Center+arguments,Normal=self.Normal,Length=self.Length};

		/// <summary>
		/// Builds the translation transform, but the shown fallback logs and returns null, so the
		/// cast yields a null Curve3.
		/// </summary>
		public static Curve3 Translate(
		    this Arc self, Vector arguments
		    ){

	    	var room = CurveFactory.CreateTranslation(arguments);//取得变换矩阵

	    	return (Curve3)LogUnsupportedTransform(self, room);
		}
		
		public static Segment Translate(
		    this Segment self, Vector arguments
		    ) => new Segment{Start=self.Start+arguments,End=self.End+arguments};

		public static NurbsCurve Translate(
		    this NurbsCurve self, Vector arguments
		    ) {
		
			var room = CurveFactory.CreateTranslation(arguments);//取得变换矩阵
			
			return (NurbsCurve)LogUnsupportedTransform(self, room);
			
		}

		/// <summary>
		/// Children are translated lazily through TranslateDynamic, and ToList below runs them; any
		/// child with no matching overload becomes a null entry.
		/// </summary>
		public static Path2 Translate(
		    this Path2 self, Vector arguments
		    ) {
	    	var interPt = self.Curves.Select(
	    		curve => curve.TranslateDynamic(arguments)
	    		);

			return new Path2{Curves=interPt.ToList()
				         };
		}
		
		public static Polyline Translate(
		    this Polyline self, Vector arguments
		    ) {
	    	var interPt = self.Points.Select(
	    		point => point.Translate(arguments)
	    		);

			return new Polyline{Points=interPt.ToList()
				         };
		}
		
		public static OffsetCurve Translate(
		    this OffsetCurve self, Vector arguments
		    ) => new OffsetCurve{BaseCurve=self.BaseCurve.TranslateDynamic(arguments),Distance=self.Distance,Direction=self.Direction};

		public static Composite Translate(
		    this Composite self, Vector arguments
		    ) {

			var interPt = self.Curves.Select(
				curve => curve.TranslateDynamic(arguments)
				);
			
			return new Composite{Curves=interPt.ToList()
				         };
		}

		public static Surface2 Translate(
		    this Surface2 self, Vector arguments
		    ) {
		
			//取得变换矩阵
			var room = CurveFactory.CreateTranslation(arguments);
			
			return (Surface2)LogUnsupportedTransform(self, room);
		}
		
		public static Extrusion Translate(
		    this Extrusion self, Vector arguments
		    ) => new Extrusion{Profile=self.Profile.TranslateDynamic(arguments),Direction=self.Direction,Depth=self.Depth};

		public static Group Translate(
		    this Group self, Vector arguments
		    ) {
		
			return new Group(self.Outline.TranslateDynamic(arguments),
			                 self.Members.Select(
			                 	curve => curve.TranslateDynamic(arguments)
			                 	)
			                 	.ToList()
			                );
		}

		public static Blend Translate(
		    this Blend self, Vector arguments
		    ) {
		
			var interPt = self.Surfaces.Select(
				surface => surface.TranslateDynamic(arguments)
				);

			return new Blend{Surfaces=interPt.ToList()
				         };
		}
		
		/// <summary>
		/// Only vertices move; faces hold vertex indices, so the same index values stay valid and
		/// go into a new list.
		/// </summary>
		public static Mesh2 Translate(
		    this Mesh2 self, Vector arguments
		    ) {
		
			var interPt = self.Vertices.Select(
				point => point.Translate(arguments)
				);

			return new Mesh2(){Vertices=interPt.ToList()
				          ,Faces=self.Faces.ToList()
				         };
		}
		
		public static Face3 Translate(
		    this Face3 self, Vector arguments
		    ) {
		
			var interPt = self.Shapes.Select(
				shape => shape.TranslateDynamic(arguments)
				);

			return new Face3(){Shapes=interPt.ToList()
				         };
		}

		/// <summary>
		/// The dynamic cast selects the most specific Translate overload for the runtime type,
		/// falling back to the private Shape overload, which logs and returns null.
		/// </summary>
		public static Shape TranslateDynamic(
		    this Shape self, Vector arguments
		    ) {

	    	return CurveExtensions2.Translate((dynamic)self, arguments);
		}

		public static Curve3 TranslateDynamic(
		    this Curve3 self, Vector arguments
		    ) {

	    	return CurveExtensions2.Translate((dynamic)self, arguments);
		}

		public static Surface TranslateDynamic(
		    this Surface self, Vector arguments
		    ) {

	    	return CurveExtensions2.Translate((dynamic)self, arguments);
		}

		/// <summary>
		/// Last-resort overload for runtime dispatch: it logs the unsupported type name and returns
		/// null rather than throwing.
		/// </summary>
		private static Shape Translate(
		    this Shape self, Vector arguments
		    ) {
	    	Logger.LogError(StringTable.Text803()
			                              +self.GetType().Name);
	    	
	    	return null;
		}
		
		public static Transform2 Transpose(
		    this Transform2 self
		    ) => new Transform2(){Matrix=self.Matrix.Transpose()};

		
		/// <summary>
		/// Builds a new array with swapped dimensions, e.g. a 2x3 input gives a 3x2 result where
		/// resp[j,i] equals self[i,j].
		/// </summary>
		public static double[,] Transpose(
		    this double[,] self
		    ) {
	    	var li=self.GetLength(0);
			var lj=self.GetLength(1);

	    	var resp = new double[lj,li];
	    	
	    	for (int i = 0; i < li; i++)
			{
				for (int j = 0; j < lj; j++)
				{
					resp[j,i]=self[i,j];
				}	                
			}

	    	return resp;
		}
		
		/// <summary>
		/// 四边形面拆分为三角形(核心计算部分)
		/// </summary>
		/// <returns></returns>
		public static Mesh2 SplitTriangles(this Mesh2 self)
	    {
	    	// The result keeps the vertex list unchanged, so face indices carry over without
	    	// remapping.
	    	Mesh2 resp = new Mesh2();

	    	var pointLi =self.Vertices;
	    	var lineLi = self.Faces;
	    	
		    resp.Vertices
	    		.AddRange(
		    		pointLi
		    		);
		    
		    for (int j = 0; j < lineLi.Count; j++) {
		    	
		    	// Faces that are not quads are added as they are, so triangles and other faces
		    	// pass through in their original order.
		    	if (!GeometryExtensions3.IsQuad(lineLi[j])) {
		    		
		    		resp.Faces.Add(lineLi[j]);
		    		
		    		continue;
		    		
		    	}
		    	
		    	int a = lineLi[j].First;
		    	int b = lineLi[j].Second;
		    	int c = lineLi[j].Third;
		    	int d = lineLi[j].Fourth;
		    	
		    	var av = pointLi[a];
		    	var bv = pointLi[b];
		    	var cv = pointLi[c];
		    	var dv = pointLi[d];
		    	
		    	double diagonalAC=GeometryExtensions3.GetLength(av-cv);
		    	double diagonalBD=GeometryExtensions3.GetLength(bv-dv);
		    	
		    	// Splits along the shorter diagonal; e.g. AC 5 and BD 3 gives (a,b,d) and (b,c,d),
		    	// while a tie uses AC. Both splits keep the cyclic vertex order a-b-c-d, so
		    	// winding is preserved.
		    	if (diagonalAC
		    	    >diagonalBD
		    	   ) {
		    		
		    		Face2 li1 = new Face2{First=a,Second=b,Third=d};
		    		Face2 li2 = new Face2{First=b,Second=c,Third=d};

		    		resp.Faces.Add(li1);
		    		resp.Faces.Add(li2);

		    	}
		    	else {
		    		
		    		Face2 li1 = new Face2{First=a,Second=b,Third=c};
		    		Face2 li2 = new Face2{First=a,Second=c,Third=d};

		    		resp.Faces.Add(li1);
		    		resp.Faces.Add(li2);
		    	}
		    	
		    }
		    
		    return resp;
	    }
	    
		/// <summary>
		/// 截线段
		/// </summary>
		/// <returns></returns>
		public static NurbsCurve TrimCurve(
		    this NurbsCurve self
		    , double v2Bot
		    , double v2Top
		    , bool resetCachedTrim = true
		    , double length_EPSILON = 1E-06
		    ) {
	    	if (self==null) {

	    		Logger.LogError(StringTable.Text804());

	    		return null;
			}
	    	
    		double limitL;
    		double limitR;

    		// With resetCachedTrim the limits are the normalized range 0 to 1; otherwise the
    		// curve's current domain is used.
    		if (resetCachedTrim){

    			limitL = 0;

    			limitR = 1;
    		}
    		else {

    			var cachedTrim = GeometryExtensions3.GetDomain(self);

    			limitL = cachedTrim[0];
    			limitR = cachedTrim[1];
			}

			// Parameters may exceed the limits by up to length_EPSILON; anything further out is
			// rejected with null.
			if (v2Bot < limitL-length_EPSILON||v2Top > limitR+length_EPSILON
			    ) {

				Logger.LogError(StringTable.Text805());

	    		return null;
			}
	    	
	    	// Values within tolerance of an end snap exactly to it, e.g. v2Bot 0.0000005 with
	    	// limitL 0 becomes 0, so the exact equality checks below work.
	    	if (v2Bot-limitL <= length_EPSILON) {
	    		v2Bot = limitL;
	    	}
	    	
	    	if (limitR-v2Top <= length_EPSILON) {
	    		v2Top =limitR;
	    	}
	    	
	    	// Rejects reversed intervals and those no longer than length_EPSILON.
	    	if (v2Bot>=v2Top-length_EPSILON) {

	    		Logger.LogError(StringTable.Text806());

	    		return null;
			}

	    	// The full domain returns the same instance, not a copy.
	    	if (v2Bot == limitL
	    	    &&v2Top == limitR
		    ) {

		    	return self;
	    	}

	    	// Splits at both parameters; the piece count then depends on which split points fall
	    	// on an end of the domain.
	    	var cstlier = SplitAtParameters(self,new List<double>(){v2Bot,v2Top}
	    	                               , resetCachedTrim
	    	                               , length_EPSILON
	    	                               );

	    	bool con5 = GeometryExtensions3.IsClosed(self, length_EPSILON);
	    	
	    	// An interior interval on an open curve should give three pieces, with the wanted one
	    	// in the middle; a closed curve or a cut starting at limitL should give two pieces,
	    	// using the first, and a cut ending at limitR should give two, using the second.
	    	int elid3 = 3;
	    	int elid = 1;
	    	
	    	if (con5){
	    		
	    		elid3 = 2;
	    		elid = 0;
	    	}
			else if (v2Bot == limitL){

	    		elid3 = 2;
	    		elid = 0;
			}
	    	else if (v2Top == limitR){

	    		elid3 = 2;
			}
	    	
	    	// Any other piece count is logged as an error and returns null.
	    	if (cstlier.Count == elid3) {

	    		return cstlier[elid];
			}
			else {

	    		Logger.LogError(StringTable.Text807());

	    		return null;
			}
		}
	}
}
