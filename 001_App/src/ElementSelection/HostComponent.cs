/*
 * Defines a subclass of ViewModelBase that adds no members and whose constructor does nothing.
 */
using App.Models;

namespace ElementSelection
{
    public class HostComponent : ViewModelBase
    {
        public HostComponent()
        {
        }
    }
}
