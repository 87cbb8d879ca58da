// GetAreaStatus of ElementExtensions2, with Get8Points (the space comparison boxes a linked room by
// its eight corners).
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Documents2;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>Informuje jak obliczyć dane pomieszczenie ze wzgledu na prawidłowe lub nieprawidłowe umiejscowienie</summary>
        public static AreaStatus GetAreaStatus(this SpatialElement s)
        {
            if (s == null) return AreaStatus.Error; //pomieszczenie nie może mieć wartości NULL

            // A zero area alone does not say why, so the location and boundaries tell apart a
            // misplaced element, one with boundaries but no area, and one that is simply unplaced.
            if (s.Area == 0) // badanie dzialania dla pól o wartosci zero
            {
                if (s.Location == null)
                {
                    return AreaStatus.InvalidLocation; //pomieszczenie ZLE umiejscowione
                }
                // Segments that exist while the area is zero mean the boundaries do not enclose a
                // region; an empty list means nothing bounds the element at all.
                var segments = s.GetBoundarySegments(new SpatialElementBoundaryOptions());
                if (segments.Count > 0)
                {
                    return AreaStatus.InvalidArea; //pomieszczeni ma nieprawidłowo umieszczone granice
                }
                else
                {
                    return AreaStatus.NoArea; // pomieszczenie ni ma wgl pola
                }
            }
            else // analizujemy obiekty ktore maja niezerowe pole
            {
                // Volume is checked only when the document computes volumes; otherwise every
                // volume reads zero and each room or space would wrongly report NoVolume.
                if (AreaVolumeSettings.GetAreaVolumeSettings(s.Document).ComputeVolumes)
                {
                    // Elements that are neither Room nor Space skip this test and report Ok
                    // whenever their area is non-zero.
                    if (s is Room room && room.Volume == 0 ||
                        s is Space space && space.Volume == 0)
                        return AreaStatus.NoVolume;
                }
                return AreaStatus.Ok;  // pomieszczene dziala poprawnie
            }
        }

        /// <summary>The eight corners of a box (its own coordinates).</summary>
        public static List<XYZ> Get8Points(this BoundingBoxXYZ box)
        {
            var points = new List<XYZ>();
            foreach (double x in new[] { box.Min.X, box.Max.X })
                foreach (double y in new[] { box.Min.Y, box.Max.Y })
                    foreach (double z in new[] { box.Min.Z, box.Max.Z })
                        points.Add(new XYZ(x, y, z));
            return points;
        }
    }
}
