namespace Calibration.Profiles
{
    /// <summary>Marker of a calibration profile.</summary>
    public interface IProfile { }

    /// <summary>Marker of a profile sampled by samples of type T.</summary>
    public interface ISampled<T> { }

    /// <summary>Marker of a record with a title.</summary>
    public interface ITitled { }

    /// <summary>How a profile is applied.</summary>
    public enum ProfileMode
    {
        Default
    }

    /// <summary>The kind of a labelled setting.</summary>
    public enum SettingKind
    {
        Default
    }

    /// <summary>One end of a link pair.</summary>
    public class LinkEndpoint : ModelBase, IIdentified { }
}
