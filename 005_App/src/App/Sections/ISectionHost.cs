/*
 * Keyed contract that exposes an IList of SelectOption sections through a get-only property.
 */
using System.Collections.Generic;

namespace App.Sections
{
    public interface ISectionHost : Core.IHasKey, Core.IDescribable
    {
        /// <summary>
        /// The list reference cannot be replaced here, but IList still lets callers add or remove
        /// items unless the list is read-only.
        /// </summary>
        System.Collections.Generic.IList<SelectOption> Sections
        {
            get;
        }
    }
}
