/*
 * Bundles three numeric parameters, alpha, beta and gamma, that are fixed at construction and
 * exposed through get-only tagged properties.
 */
using Annotations4;
using App.Core;

namespace App.Parameters3
{
    public class Triple : EntityBase, IParameterSet, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Positional order is alpha, beta, gamma, the same order the properties use.
        /// </summary>
        public Triple(double alpha, double beta, double gamma)
        {
            Alpha = alpha;
            Beta = beta;
            Gamma = gamma;
        }

        [IndexLabelTag]
        public virtual double Alpha { get; }

        [IndexLabelTag]
        public virtual double Beta { get; }

        [IndexLabelTag]
        public virtual double Gamma { get; }
    }
}
