/*
 * Builds a rotation for a view's orientation. Plan views rotate only about Z, section and 3D views
 * add a tilt about X, and all other views get the identity.
 */
using Autodesk.Revit.DB;

namespace TagExtensions
{
	internal static class ViewTransformExtensions
	{
		public static Transform GetViewTransform(this View view)
		{
			if (view is ViewPlan)
			{
				// The angle is measured from model X to the view's right direction about Z. For
				// example, a RightDirection of BasisY gives π/2.
				double planAngle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
				return Transform.CreateRotation(XYZ.BasisZ, planAngle);
			}
			if (view is ViewSection || view is View3D)
			{
				double horizontalAngle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
				Transform horizontalRotation = Transform.CreateRotation(XYZ.BasisZ, horizontalAngle);
				// UpDirection is first un-rotated by the horizontal rotation, so the tilt is
				// measured about X with the heading removed. The two rotations are then combined
				// in that order.
				double verticalAngle = XYZ.BasisY.AngleOnPlaneTo(horizontalRotation.Inverse.OfVector(view.UpDirection), XYZ.BasisX);
				Transform verticalRotation = Transform.CreateRotation(XYZ.BasisX, verticalAngle);
				return horizontalRotation.Multiply(verticalRotation);
			}
			return Transform.Identity;
		}
	}
}
