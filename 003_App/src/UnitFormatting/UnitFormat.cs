/*
 * Groups the settings for formatting values of one spec: the spec and unit ids, a display symbol,
 * an accuracy, a rounding setting and a scale. All six are set once in the constructor and exposed
 * only through getters, so an instance cannot change after it is built.
 */
using System.Diagnostics;

namespace UnitFormatting
{
    public class UnitFormat
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Autodesk.Revit.DB.ForgeTypeId specId;
        public Autodesk.Revit.DB.ForgeTypeId SpecId
        {
            get => specId;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Autodesk.Revit.DB.ForgeTypeId unitId;
        public Autodesk.Revit.DB.ForgeTypeId UnitId
        {
            get => unitId;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string symbol;
        public string Symbol
        {
            get => symbol;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double accuracy;
        public double Accuracy
        {
            get => accuracy;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PageLayouts.PageSettings rounding;
        public PageLayouts.PageSettings Rounding
        {
            get => rounding;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double scale;
        public double Scale
        {
            get => scale;
        }

        /// <summary>
        /// The signature takes symbol before unitId, unlike the property order, so positional calls
        /// must follow it. No argument is checked: nulls and any numeric values are stored as
        /// given.
        /// </summary>
        public UnitFormat(Autodesk.Revit.DB.ForgeTypeId specId, string symbol, Autodesk.Revit.DB.ForgeTypeId unitId, double accuracy, PageLayouts.PageSettings rounding, double scale)
        {
            this.specId = specId;
            this.symbol = symbol;
            this.unitId = unitId;
            this.accuracy = accuracy;
            this.rounding = rounding;
            this.scale = scale;
        }
    }
}
