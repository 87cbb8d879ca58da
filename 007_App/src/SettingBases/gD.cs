namespace SettingBases
{
    /// <summary>Marker of the options and filters of the file models.</summary>
    public interface gD { }
}
