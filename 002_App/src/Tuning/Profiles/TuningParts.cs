namespace Tuning.Profiles
{
    /// <summary>How a tuning profile is applied.</summary>
    public enum ProfileMode
    {
        Standard
    }

    /// <summary>The channel part of a tuning profile.</summary>
    public class ChannelSettings : DataEntityBase, IIdentified { }

    /// <summary>The logging part of a tuning profile.</summary>
    public class LoggingOptions : DataEntityBase, IIdentified { }

    /// <summary>The network part of a tuning profile.</summary>
    public class NetworkOptions : DataEntityBase, IIdentified { }
}
