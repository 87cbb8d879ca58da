/*
 * Read-only contract for a lookup entry: a key, a label, a value, an extra payload, an active flag
 * and a nullable bool named Count.
 */
using System;

namespace App.Lookups
{
    public interface ILookupEntry
    {
        string Key
        {
            get;
        }
        /// <summary>
        /// Count is a nullable bool, so it has three states: true, false and no value.
        /// </summary>
        Nullable<bool> Count
        {
            get;
        }
        object Value
        {
            get;
        }
        string Label
        {
            get;
        }
        bool IsActive
        {
            get;
        }
        object Extra
        {
            get;
        }
    }
}
