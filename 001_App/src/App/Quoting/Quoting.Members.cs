// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). Every member here has such a property.
using System.Diagnostics;
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Rates;
using App.Settings2;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using ClosedXML;
using Drawing;

namespace App.Quoting
{
    public partial class GreeksSnapshot
    {
        RecordKind global::App.Quoting.IAnalysisSettings.Mode { get => Style; set => Style = value; }
        RecordPriority global::App.Quoting.IAnalysisSettings.Level { get => OptionType; set => OptionType = value; }
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Expiry; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Underlying; set => Underlying = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Delta; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Gamma; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Vega; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Theta; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Rho; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Vanna; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Charm; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Volga; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Speed; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Zomma; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Color; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Ultima; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Epsilon; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Lambda; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Dual1; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Dual2; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Dual3; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Alpha; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Beta; }
    }

    public partial class Leg
    {
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Parameters; set => Parameters = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Strike; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Maturity; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Bid; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Mid; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Open; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => High; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Low; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Close; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Volume; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Turnover; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Yield; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Ask; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Duration; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Convexity; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Dividend; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Accrual; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Notional; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Premium; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Haircut; }
    }

    public partial class ParameterBuffer
    {
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Curve; set => Curve = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Weight01; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Weight02; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Weight03; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Weight04; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Weight05; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Weight06; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Weight07; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Weight08; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Weight09; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Weight10; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Weight11; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Weight12; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Weight13; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Weight14; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Weight15; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Weight16; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Weight17; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Weight18; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Weight19; }
    }

    public partial class ParameterSet
    {
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Basis; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Curve; set => Curve = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Factor01; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Factor02; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Factor03; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Factor04; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Factor05; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Factor06; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Factor07; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Factor08; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Factor09; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Factor10; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Factor11; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Factor12; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Factor13; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Factor14; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Factor15; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Factor16; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Factor17; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Factor18; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Factor19; }
    }

    public partial class PlainShape
    {
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Outline; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Transform; set => Transform = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Weight1; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Weight2; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Weight3; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Weight4; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Weight5; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Weight6; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Weight7; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Weight8; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Weight9; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Weight10; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Weight11; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Weight12; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Weight13; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Weight14; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Weight15; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Weight16; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Weight17; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Weight18; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Weight19; }
    }

    public partial class PricedPosition
    {
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Curve; set => Curve = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Spot; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Rate; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Dividend; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Volatility; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Rho; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Vanna; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Charm; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Volga; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Speed; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Zomma; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Color; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Gamma; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Vega; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Ultima; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Epsilon; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Lambda; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Dual1; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Delta; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Alpha; }
    }

    public partial class RateSet
    {
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Basis; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Curve; set => Curve = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Rate01; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Rate02; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Rate03; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Rate04; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Rate05; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Rate06; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Rate07; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Rate08; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Rate09; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Rate10; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Rate11; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Rate12; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Rate13; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Rate14; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Rate15; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Rate16; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Rate17; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Rate18; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Rate19; }
    }

    public partial class Sensitivities
    {
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Curve; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Parameters; set => Parameters = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Delta; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Gamma; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Vega; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Theta; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Rho; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Vanna; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Volga; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Charm; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Speed; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Color; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Ultima; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Zomma; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Dual; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Epsilon; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Lambda; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Psi; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Omega; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Alpha; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Beta; }
    }

    public partial class StyledShape
    {
        RecordKind global::App.Quoting.IAnalysisSettings.Mode { get => Style; set => Style = value; }
        RecordPriority global::App.Quoting.IAnalysisSettings.Level { get => LineStyle; set => LineStyle = value; }
        App.Curves.INodeInfo global::App.Quoting.IAnalysisRecord.Result { get => Outline; }
        Annotations3.IAnalysisBase global::App.Quoting.IAnalysisMetrics.Baseline { get => Transform; set => Transform = value; }
        double global::App.Quoting.IAnalysisMetrics.Metric0 { get => Factor1; }
        double global::App.Quoting.IAnalysisMetrics.Metric1 { get => Factor2; }
        double global::App.Quoting.IAnalysisMetrics.Metric2 { get => Factor3; }
        double global::App.Quoting.IAnalysisMetrics.Metric3 { get => Factor4; }
        double global::App.Quoting.IAnalysisMetrics.Metric4 { get => Factor5; }
        double global::App.Quoting.IAnalysisMetrics.Metric5 { get => Factor6; }
        double global::App.Quoting.IAnalysisMetrics.Metric6 { get => Factor7; }
        double global::App.Quoting.IAnalysisMetrics.Metric7 { get => Factor8; }
        double global::App.Quoting.IAnalysisMetrics.Metric8 { get => Factor9; }
        double global::App.Quoting.IAnalysisMetrics.Metric9 { get => Factor10; }
        double global::App.Quoting.IAnalysisMetrics.Metric10 { get => Factor11; }
        double global::App.Quoting.IAnalysisMetrics.Metric11 { get => Factor12; }
        double global::App.Quoting.IAnalysisMetrics.Metric12 { get => Factor13; }
        double global::App.Quoting.IAnalysisMetrics.Metric13 { get => Factor14; }
        double global::App.Quoting.IAnalysisMetrics.Metric14 { get => Factor15; }
        double global::App.Quoting.IAnalysisMetrics.Metric15 { get => Factor16; }
        double global::App.Quoting.IAnalysisMetrics.Metric16 { get => Factor17; }
        double global::App.Quoting.IAnalysisMetrics.Metric17 { get => Factor18; }
        double global::App.Quoting.IAnalysisMetrics.Metric18 { get => Factor19; }
    }
}
