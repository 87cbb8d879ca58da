namespace App.Contracts2
{
    /// <summary>
    /// A marker of the measured records (the App.Ranges shape records and contracts, App.Charts
    /// records); nothing reads a member of it through this name.
    /// </summary>
    public interface IMeasurable
    {
    }
}
