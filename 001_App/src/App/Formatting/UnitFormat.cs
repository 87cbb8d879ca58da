/*
 * Bundles a unit id, its symbol text and symbol id, an accuracy, a rounding section and a
 * tolerance into one immutable value. Every field is readonly and is assigned only by the
 * constructor, and each getter returns its field unchanged. An instance therefore cannot change
 * after creation, and nothing checks the arguments.
 */
namespace App.Formatting
{
    public class UnitFormat
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly Autodesk.Revit.DB.ForgeTypeId unitId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly Autodesk.Revit.DB.ForgeTypeId symbolId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly string symbol;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double accuracy;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly App.States.ConfigSection rounding;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double tolerance;
        public Autodesk.Revit.DB.ForgeTypeId UnitId
        {
            get { return unitId; }
        }

        public Autodesk.Revit.DB.ForgeTypeId SymbolId
        {
            get { return symbolId; }
        }
        
        public string Symbol
        {
            get { return symbol; }
        }

        public double Accuracy
        {
            get { return accuracy; }
        }

        public App.States.ConfigSection Rounding
        {
            get { return rounding; }
        }

        public double Tolerance
        {
            get { return tolerance; }
        }
        
        /// <summary>
        /// Takes symbol before symbolId, unlike the field and property order, so positional callers
        /// must pass the text second and the id third. Null ids and any accuracy or tolerance,
        /// including zero or negative values, are stored as given.
        /// </summary>
        public UnitFormat(Autodesk.Revit.DB.ForgeTypeId unitId, string symbol, Autodesk.Revit.DB.ForgeTypeId symbolId, double accuracy, App.States.ConfigSection rounding, double tolerance)
        {
            this.unitId = unitId;
            this.symbol = symbol;
            this.symbolId = symbolId;
            this.accuracy = accuracy;
            this.rounding = rounding;
            this.tolerance = tolerance;
        }
    }
}
