namespace App.Contracts2
{
    /// <summary>
    /// Written from its implementers (the App.Ranges shape records and contracts, App.Charts
    /// records name it in their base lists; nothing reads a member of it through this name): a
    /// marker of the measured records.
    /// </summary>
    public interface IMeasurable
    {
    }
}
