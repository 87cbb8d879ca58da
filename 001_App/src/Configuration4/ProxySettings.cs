namespace Configuration4
{
    /// <summary>
    /// The proxy record LabeledValue and TypedValue hold. Part 003's
    /// App.Sessions.ProxySettings is its fuller twin, which 001 cannot see (003 references 001);
    /// nothing in 001 reads a member of it, so it holds none.
    /// </summary>
    public class ProxySettings
    {
    }
}
