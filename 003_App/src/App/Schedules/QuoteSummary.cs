/*
 * Backing fields for QuoteSummary: _name and _session change through their setters, and every
 * other field is readonly, so it is written once by the constructor.
 */
using Newtonsoft.Json.Linq;
using App.Core;
using Annotations4;
using App.Contracts;
using App.Parameters;

namespace App.Schedules 
{
    public partial class QuoteSummary : EntityBase, IBondLike, Placement, IResettable, IValued, App.Records.IRecord, IAmount
    {
        string _name;
        BaseShape _session;
        /// <summary>
        /// _calendar is readonly and has no setter, so a summary keeps the calendar it was built
        /// with.
        /// </summary>
        readonly Config2 _calendar;
        readonly double _strike;
        readonly double _spot;
        readonly double _rate;
        readonly double _volatility;
        readonly double _expiry;
        readonly double _dividend;
        readonly double _bid;
        readonly double _ask;
        readonly double _last;
        readonly double _open;
        readonly double _high;
        readonly double _low;
        readonly double _close;
        readonly double _volume;
        readonly double _delta;
        readonly double _gamma;
        readonly double _theta;
        readonly double _vega;
        readonly double _rho;
    }
}
