namespace App.Tracks
{
    /// <summary>
    /// Marker of the option records that choose a clustering distance (ValidationOptions,
    /// SessionState, ReaderState, WriterState, SampleSet); the distance method is found by the
    /// options' runtime type.
    /// </summary>
    public interface IClusterOptions { }
}
