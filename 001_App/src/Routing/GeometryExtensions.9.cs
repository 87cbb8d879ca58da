using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using RouteResult = App.Contracts3.PairHolder<System.Collections.Generic.List<System.Collections.Generic.List<Diagram.Model.Cell2>>, System.Collections.Generic.List<Diagram.Model.Cell>>;

namespace Routing
{
    public static partial class GeometryExtensions
    {
    }
}
