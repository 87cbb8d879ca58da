/*
 * Holds a settable ModeKind and three doubles named alpha, beta and gamma.
 */
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class WaveModel : EntityBase
    {
        private ModeKind mode = ModeKind.Default;


        /// <summary>
        /// Beta and gamma start at fixed nonzero defaults. Alpha has no initializer, so it starts
        /// at zero, and mode starts at ModeKind.Default.
        /// </summary>
        private double beta = 2;


        private double gamma = 2.0943951023931953;


        private double alpha;


        public virtual ModeKind Mode
        {
            get => mode;
            set => mode = value;
        }


        public virtual double Alpha
        {
            get => alpha;
            set => alpha = value;
        }


        public virtual double Beta
        {
            get => beta;
            set => beta = value;
        }


        public virtual double Gamma
        {
            get => gamma;
            set => gamma = value;
        }
    }
}
