namespace Configuration4
{
    /// <summary>
    /// Written (r21misc): the proxy record LabeledValue and TypedValue hold. Part 003's
    /// App.Sessions.ProxySettings is its fuller twin, which 001 cannot see (003 references 001);
    /// nothing in 001 reads a member of it, so it holds none.
    /// </summary>
    public class ProxySettings
    {
    }
}
