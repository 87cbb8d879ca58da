/*
 * Describes a data series with a description, a palette source, value bounds and an orientation
 * code, each stored in its own field.
 */
namespace SeriesData
{
    public class Series : App.Contracts3.EntityBase
    {
        /// <summary>
        /// Overrides the Description member inherited from EntityBase so that it uses this class's
        /// own field.
        /// </summary>
        public override string Description { get => _description;               set => _description = value;  }
        public virtual         ChartModel.IPalette Source { get => _source;        set => _source = value;  }
        public virtual         double Minimum               { get => _minimum;        set => _minimum = value;  }
        public virtual         double Maximum               { get => _maximum;        set => _maximum = value;  }
        public virtual         App.Enums.Export.CodeKind Orientation { get => _orientation;        set => _orientation = value;  }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string                            _description = Resources.StringTable.Text010();
        /// <summary>
        /// Source is null until assigned, so code that reads the palette must handle a series that
        /// has none.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] ChartModel.IPalette _source = null;
        /// <summary>
        /// NaN marks a bound that has not been set. Every comparison with NaN is false, so callers
        /// must test double.IsNaN instead of using &lt; or &gt;.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double               _minimum = double.NaN;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double               _maximum = double.NaN;
        /// <summary>
        /// A new series starts with Orientation set to CodeKind.Code0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] App.Enums.Export.CodeKind _orientation = App.Enums.Export.CodeKind.Code0;
        public Series() { }
    }
}
