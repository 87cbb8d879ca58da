/*
 * Immutable pair with value equality; Equals and GetHashCode both compare components through each
 * type's default equality comparer.
 */
using System.Collections.Generic;
using System.Diagnostics;

sealed class Pair3<TFirst, TSecond> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]readonly TSecond second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]readonly TFirst first;

    public TFirst First => this.first;

    public TSecond Second => this.second;

    [DebuggerHidden]public Pair3(TFirst firstValue, TSecond secondValue) {
        this.first = firstValue;
        this.second = secondValue;
    }

    [DebuggerHidden]public override bool Equals(object obj) {
        var other = obj as Pair3<TFirst, TSecond>;
        // Same reference returns true; a null or non-Pair3 obj fails the cast and yields false.
        if ((object)this != other) {
            return other != null && EqualityComparer<TFirst>.Default.Equals(this.first, other.first) && EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
        }

        return true;
    }

    /// <summary>
    /// Multiply-and-add over a fixed seed, so component order affects the hash; null components
    /// hash as 0.
    /// </summary>
    [DebuggerHidden]public override int GetHashCode() => (unchecked(-178825151 * -1521134295) + EqualityComparer<TFirst>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(this.second);

    /// <summary>
    /// Null components reach the string-table format as null arguments.
    /// </summary>
    [DebuggerHidden]public override string ToString() => string.Format(null, Contouring.Text.StringTable.acP(), new object[] { this.first?.ToString(), this.second?.ToString() });
}
