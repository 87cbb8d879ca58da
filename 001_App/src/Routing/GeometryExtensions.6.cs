using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {
    }
}
