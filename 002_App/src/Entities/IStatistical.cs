namespace Entities
{
    /// <summary>Marker of a record of statistics.</summary>
    public interface IStatistical { }
}
