/*
 * Delegate that takes a string-keyed dictionary of values and returns such a dictionary.
 */
using System.Collections.Generic;

namespace App.Hooks
{
    public delegate Dictionary<string, object> DataHook( Dictionary<string, object> values );
}
