/*
 * Generic immutable pair with value equality over both elements, a combined hash code and a
 * formatted string form. It is hidden from debugger stepping and field browsing.
 */
using System;
using System.Collections.Generic;
using Contouring.Text;

internal sealed class ValuePair3<TFirst, TSecond>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TFirst first;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TSecond second;

    public TFirst First
    {
        get { return first; }
    }

    public TSecond Second
    {
        get { return second; }
    }

    [System.Diagnostics.DebuggerHidden]
    public ValuePair3(TFirst firstValue, TSecond secondValue)
    {

        first = firstValue;
        second = secondValue;
    }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        ValuePair3<TFirst, TSecond> tuple = obj as ValuePair3<TFirst, TSecond>;
        // Without an operator overload, != compares references, so the same instance returns true
        // at once.
        if (this != tuple)
        {
            // A non-pair or null argument gives false; otherwise both elements are compared with
            // their default comparers, which handle null elements.
            if (tuple != null && System.Collections.Generic.EqualityComparer<TFirst>.Default.Equals(first, tuple.first))
            {
                return System.Collections.Generic.EqualityComparer<TSecond>.Default.Equals(second, tuple.second);
            }
            return false;
        }
        return true;
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Computes (seed * m + hash(first)) * m + hash(second), where m is -1521134295, so swapped
        // elements usually hash differently; unchecked lets the constant product compile despite
        // overflowing.
        return (unchecked((352133983 * -1521134295) + System.Collections.Generic.EqualityComparer<TFirst>.Default.GetHashCode(first)) * -1521134295) + System.Collections.Generic.EqualityComparer<TSecond>.Default.GetHashCode(second);

    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // A null element is passed as a null argument, which string.Format renders as empty text.
        return string.Format(null, StringTable.Text482(), (this.First != null) ? this.First.ToString() : null, (this.Second != null) ? this.Second.ToString() : null);
    }

}
