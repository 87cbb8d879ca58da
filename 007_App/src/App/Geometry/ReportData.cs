/*
 * Stores report content as a flat set of virtual read-write properties: five text fields, one Page
 * summary, five integer lists, one string list and twenty-nine double lists. Each property reads
 * and writes its own private backing field directly, with no validation, copying or change signal
 * in the setter. A caller that assigns a list and later edits it therefore changes what this
 * object returns. Every backing field starts as null except the summary, so consumers must check
 * each list before enumerating it.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Geometry
{
    /// <summary>
    /// Every member is virtual, so a subclass can override any getter or setter; an override that
    /// skips the base call no longer reads or writes the private field below.
    /// </summary>
    public class ReportData : ModelBase
    {
        /// <summary>
        /// The five string properties start as null and accept any value, including null or empty,
        /// with no length or format check.
        /// </summary>
        public virtual string Title { get => _title; set => _title = value; }

        public virtual string Subtitle { get => _subtitle; set => _subtitle = value; }

        public virtual string Description { get => _description; set => _description = value; }

        public virtual string Caption { get => _caption; set => _caption = value; }

        public virtual string Footer { get => _footer; set => _footer = value; }

        /// <summary>
        /// Summary is the one property that is non-null on a new instance, because its field builds
        /// a Page at construction; assigning null here removes that guarantee for later readers.
        /// </summary>
        public virtual Page Summary { get => _summary; set => _summary = value; }

        /// <summary>
        /// Ids, like every list property below it, returns null until something assigns it, so a
        /// read such as Ids.Count on a new instance throws NullReferenceException.
        /// </summary>
        public virtual List<int> Ids { get => _ids; set => _ids = value; }

        public virtual List<int> Codes { get => _codes; set => _codes = value; }

        public virtual List<int> Offsets { get => _offsets; set => _offsets = value; }

        public virtual List<int> Indexes { get => _indexes; set => _indexes = value; }

        public virtual List<int> Ranks { get => _ranks; set => _ranks = value; }

        /// <summary>
        /// Labels is the only list of strings; no code here ties its length to any numeric list.
        /// </summary>
        public virtual List<string> Labels { get => _labels; set => _labels = value; }

        /// <summary>
        /// If callers pair entries by index, for example Weights[2] with Prices[2], nothing in this
        /// class checks that the two lists have the same length, so an index valid for one may be
        /// out of range for the other.
        /// </summary>
        public virtual List<double> Weights { get => _weights; set => _weights = value; }

        public virtual List<double> Prices { get => _prices; set => _prices = value; }

        public virtual List<double> Scores { get => _scores; set => _scores = value; }

        public virtual List<double> Rates { get => _rates; set => _rates = value; }

        public virtual List<double> Margins { get => _margins; set => _margins = value; }

        public virtual List<double> Costs { get => _costs; set => _costs = value; }

        public virtual List<double> Lengths { get => _lengths; set => _lengths = value; }

        public virtual List<double> Widths { get => _widths; set => _widths = value; }

        public virtual List<double> Heights { get => _heights; set => _heights = value; }

        public virtual List<double> Depths { get => _depths; set => _depths = value; }

        public virtual List<double> Masses { get => _masses; set => _masses = value; }

        public virtual List<double> Speeds { get => _speeds; set => _speeds = value; }

        public virtual List<double> Temperatures { get => _temperatures; set => _temperatures = value; }

        public virtual List<double> Pressures { get => _pressures; set => _pressures = value; }

        public virtual List<double> Volumes { get => _volumes; set => _volumes = value; }

        public virtual List<double> Densities { get => _densities; set => _densities = value; }

        public virtual List<double> Ratios { get => _ratios; set => _ratios = value; }

        public virtual List<double> Gains { get => _gains; set => _gains = value; }

        public virtual List<double> Losses { get => _losses; set => _losses = value; }

        public virtual List<double> Yields { get => _yields; set => _yields = value; }

        public virtual List<double> Shares { get => _shares; set => _shares = value; }

        public virtual List<double> Bonuses { get => _bonuses; set => _bonuses = value; }

        public virtual List<double> Fees { get => _fees; set => _fees = value; }

        public virtual List<double> Taxes { get => _taxes; set => _taxes = value; }

        public virtual List<double> Discounts { get => _discounts; set => _discounts = value; }

        public virtual List<double> Credits { get => _credits; set => _credits = value; }

        public virtual List<double> Debits { get => _debits; set => _debits = value; }

        public virtual List<double> Premiums { get => _premiums; set => _premiums = value; }

        public virtual List<double> Penalties { get => _penalties; set => _penalties = value; }

        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so
        /// every value appears once, under its property, rather than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _title = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _subtitle = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _caption = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _footer = null;

        /// <summary>
        /// A new Page is built for each ReportData instance as it is constructed, so two freshly
        /// created reports do not share a default summary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Page _summary = new Page();

        /// <summary>
        /// The explicit null initializers match the default a reference field gets anyway; they
        /// make the empty starting state visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _ids = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _codes = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _offsets = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _indexes = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _ranks = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _labels = null;

        /// <summary>
        /// The double lists have no unit, range or sign rule here; negative values, NaN and
        /// infinities are stored as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _weights = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _prices = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _scores = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _rates = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _margins = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _costs = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _lengths = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _widths = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _heights = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _depths = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _masses = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _speeds = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _temperatures = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _pressures = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _volumes = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _densities = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _ratios = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _gains = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _losses = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _yields = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _shares = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _bonuses = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _fees = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _taxes = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _discounts = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _credits = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _debits = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _premiums = null;

        /// <summary>
        /// To add a list, declare a field in this block and a matching property above, following
        /// the same null default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> _penalties = null;
    }
}
