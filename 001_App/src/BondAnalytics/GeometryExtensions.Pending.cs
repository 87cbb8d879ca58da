using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Network;
using App.Operations;
using App.Values;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Loading;
using Resources;
using Valuation;
using Curve2 = Geometry.Curve2;

namespace BondAnalytics
{
    public static partial class GeometryExtensions
    {
    }
}
