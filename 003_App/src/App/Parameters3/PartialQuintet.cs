/*
 * Bundles five numeric parameters, alpha through epsilon, passed once to the constructor and
 * exposed through get-only tagged properties. It shares alpha, beta and gamma with Triple and
 * delta and epsilon with Quintet.
 */
using Annotations4;
using App.Core;

namespace App.Parameters3
{
    public class PartialQuintet : EntityBase, IParameterSet, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Arguments are assigned in the order they are declared, so positional callers must pass
        /// alpha, beta, gamma, delta, epsilon.
        /// </summary>
        public PartialQuintet(double alpha, double beta, double gamma, double delta, double epsilon)
        {
            Alpha = alpha;
            Beta = beta;
            Gamma = gamma;
            Delta = delta;
            Epsilon = epsilon;
        }

        [IndexLabelTag]
        public virtual double Alpha { get; }

        [IndexLabelTag]
        public virtual double Beta { get; }

        [IndexLabelTag]
        public virtual double Gamma { get; }

        [IndexLabelTag]
        public virtual double Delta { get; }

        [IndexLabelTag]
        public virtual double Epsilon { get; }
    }
}
