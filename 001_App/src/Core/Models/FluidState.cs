/*
 * Plain record of a fluid's phase, density, viscosity and roughness, each a virtual property over
 * a private field with no range checks. Phase starts as PhaseKind.Unknown and the numbers start at
 * 0. As an INodeOwner it can be assigned to NodeGroup.Owner.
 */
using System.Diagnostics;
using App.Codes;
using App.Contracts3;

namespace Core.Models
{
    public class FluidState : EntityBase, INodeOwner, IEntity, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PhaseKind phase = PhaseKind.Unknown;

        public virtual PhaseKind Phase {
          get { return phase; }
          set {
            phase = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double density = 0;

        /// <summary>
        /// The starting value is 0, so an unset density cannot be told apart from one explicitly
        /// set to 0.
        /// </summary>
        public virtual double Density {
          get { return density; }
          set {
            density = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double viscosity = 0;

        public virtual double Viscosity {
          get { return viscosity; }
          set {
            viscosity = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double roughness = 0;

        public virtual double Roughness {
          get { return roughness; }
          set {
            roughness = value;
          }
        }
    }
}
