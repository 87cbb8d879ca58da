// ArcRecord: Analysis HasPositiveExtent tests a node's links for it beside the line records
// (ICurve) and the spline records (ExtendedRecord) — an arc makes the outline closed. A marker
// link record; nothing creates one.
using App.Contracts3;

namespace App.Model.Records
{
    public class ArcRecord : EntityBase, App.Graph2.Element2
    {
    }
}
