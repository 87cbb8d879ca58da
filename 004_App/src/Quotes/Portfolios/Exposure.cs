/*
 * Holds one exposure: a count, lower and upper bounds, an instrument reference, a margin and a
 * trade direction. Count, bounds and direction stay mutable through setters, while asset and
 * margin are fixed once the constructor finishes.
 */
namespace Quotes.Portfolios {
    public class Exposure : ModelBases.ModelBase, IPositionSet, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int count;
        
        public virtual int Count {
            get => count;
            set {
                count = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double lower;
        
        [App.Items.SingleOrder]
        public virtual double Lower {
            get => lower;
            set {
                lower = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double upper;
        
        [App.Items.SingleOrder]
        public virtual double Upper {
            get => upper;
            set {
                upper = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.InstrumentRef asset;
        
        public virtual ShapeModels.InstrumentRef Asset => asset;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double margin;
        
        [App.Items.SingleOrder]
        public virtual double Margin => margin;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TradeSide direction;
        
        public virtual TradeSide Direction {
            get => direction;
            set {
                direction = value;
            }
        }
        
        /// <summary>
        /// Mutable values are set through their virtual properties, while fixed values go straight
        /// to readonly fields. A subclass that overrides Count, Lower, Upper or Direction therefore
        /// has its setter run during this constructor, before the subclass's own constructor body.
        /// </summary>
        public Exposure(int count, double lower, double upper, ShapeModels.InstrumentRef asset, double margin, TradeSide direction) {
            this.Count = count;
            this.Lower = lower;
            this.Upper = upper;
            this.asset = asset;
            this.margin = margin;
            this.Direction = direction;
        }
    }
}
