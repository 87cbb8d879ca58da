/*
 * Declares Handler, a ComponentBase subclass adding only a parameterless constructor.
 */
namespace App.Core
{
    public class Handler : ComponentBase
    {
        /// <summary>
        /// Adds no setup of its own; initialization is left to ComponentBase.
        /// </summary>
        public Handler() : base()
        {
        }
    }
}
