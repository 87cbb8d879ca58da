/*
 * Backing fields for QuoteSnapshot: the four settable members are plain fields changed through
 * their setters, and every other field is readonly and written only by the constructor.
 */
using Newtonsoft.Json.Linq;
using Annotations4;
using App.Parameters;
using App.Contracts;
using App.Core;

namespace App.Schedules
{
    public partial class QuoteSnapshot : EntityBase, IDated, IBondLike, Placement, IResettable, IValued, App.Records.IRecord, IAmount
    {
        string _name;
        Rate _instrument;
        Basis _market;
        BaseShape _session;
        /// <summary>
        /// _calendar is readonly and has no setter, so changing the calendar means building a new
        /// snapshot.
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
