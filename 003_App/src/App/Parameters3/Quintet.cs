/*
 * Bundles five numeric parameters that are set once in the constructor and exposed through
 * get-only tagged properties.
 */
using Annotations4;
using App.Core;

namespace App.Parameters3
{
    public class Quintet : EntityBase, IParameterSet, IResettable, IValued, IAmount
    {
        /// <summary>
        /// The constructor takes rho before vega, but the properties declare Vega before Rho, so
        /// callers passing arguments by position must follow this parameter order.
        /// </summary>
        public Quintet(double delta, double theta, double rho, double vega, double epsilon)
        {
            Delta = delta;
            Theta = theta;
            Rho = rho;
            Vega = vega;
            Epsilon = epsilon;
        }

        [IndexLabelTag]
        public virtual double Delta { get; }

        [IndexLabelTag]
        public virtual double Theta { get; }

        [IndexLabelTag]
        public virtual double Vega { get; }

        [IndexLabelTag]
        public virtual double Rho { get; }

        [IndexLabelTag]
        public virtual double Epsilon { get; }
    }
}
