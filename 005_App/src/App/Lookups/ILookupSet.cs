/*
 * Read-only contract that exposes lookup entries as an IEnumerable, so callers can only iterate
 * over them.
 */
using System.Collections.Generic;

namespace App.Lookups
{
    public interface ILookupSet
    {
        System.Collections.Generic.IEnumerable<ILookupEntry> Entries
        {
            get;
        }
    }
}
