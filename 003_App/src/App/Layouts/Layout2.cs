/*
 * Layout entity storing an origin and a target point, a scale and a Bracket orientation, with no
 * behaviour beyond holding them.
 */
using App.Core;
using App.Segments;
using Geometry.Model;

namespace App.Layouts
{
    public class Layout2 : EntityBase, IConnection, IResettable, IValued, Coordinate, IGeometryItem, DataSource
    {
        public virtual Point2 Origin { get; set; }

        public virtual Point2 Target { get; set; }

        /// <summary>
        /// Scale defaults to 0 until a caller sets it.
        /// </summary>
        public virtual double Scale { get; set; }

        public virtual Bracket Orientation { get; set; }

        public Layout2()
        {
        }
    }
}
