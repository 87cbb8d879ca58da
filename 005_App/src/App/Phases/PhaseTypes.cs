/*
 * Phase enums, plus a read-only source that pairs a phase code with a read-only collection of
 * curves.
 */
namespace App.Phases
{
    public enum PhaseState
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum PhaseCode
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        /// <summary>
        /// The values jump from 9 to 22, 23, 25 and 30, so casting 10 to 21, 24 or 26 to 29 gives
        /// codes with no name.
        /// </summary>
        Value22 = 22,
        Value23 = 23,
        Value25 = 25,
        Value30 = 30
    }
    public interface IPhaseSource : Core.IProperties, Core.IDescribable
    {
        PhaseCode Code
        {
            get;
        }
        /// <summary>
        /// A ReadOnlyCollection blocks adding or removing curves through this reference.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<global::Geometry.Curve2> Elements
        {
            get;
        }
    }
}
