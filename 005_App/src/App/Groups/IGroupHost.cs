/*
 * Contract for a host that holds a settable list of Ij members.
 */
using System.Collections.Generic;

namespace App.Groups
{
    public interface IGroupHost
    {
        System.Collections.Generic.List<Ij> Members
        {
            get;
            set;
        }
    }
}
