/// <summary>
/// Immutable pair compared by value, with both elements checked through their type's default
/// equality comparer so that equal pairs hash alike.
/// </summary>
internal sealed class Pair2<TFirst, TSecond> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly TFirst first;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly TSecond second;
    public TFirst First { get => first; }
    public TSecond Second { get => second; }
    [System.Diagnostics.DebuggerHidden] public Pair2(TFirst first, TSecond second) { this.first = first; this.second = second; }
    /// <summary>
    /// The as-cast yields null for other types or type arguments, giving false; the reference check
    /// makes self-comparison true.
    /// </summary>
    [System.Diagnostics.DebuggerHidden] public override bool Equals(object obj) { var other = obj as Pair2<TFirst, TSecond>; return (object)this == (object)other || ((object)other != null && System.Collections.Generic.EqualityComparer<TFirst>.Default.Equals(first, other.first) && System.Collections.Generic.EqualityComparer<TSecond>.Default.Equals(second, other.second)); }
    /// <summary>
    /// Mixes each element's hash in turn into a fixed seed, so swapping the elements usually
    /// changes the result.
    /// </summary>
    [System.Diagnostics.DebuggerHidden] public override int GetHashCode() => (unchecked(384480277 * -1521134295) + System.Collections.Generic.EqualityComparer<TFirst>.Default.GetHashCode(first)) * -1521134295 + System.Collections.Generic.EqualityComparer<TSecond>.Default.GetHashCode(second);
    /// <summary>
    /// Null elements are passed as null rather than calling ToString on them.
    /// </summary>
    [System.Diagnostics.DebuggerHidden] public override string ToString() => string.Format((System.IFormatProvider)null, Resources.StringTable.uq(), new object[2]{ (first == null) ? null : first.ToString(), (second == null) ? null : second.ToString() });
}
