/// <summary>The samples of a calibration profile, in order.</summary>
public class ModelList<T> : System.Collections.Generic.List<T> { }

/// <summary>A sample of a channel calibration.</summary>
public class ChannelSample : ModelBase, IIdentified { }

/// <summary>A note with bounds, attached to a calibration.</summary>
public class Annotation : ModelBase, IIdentified { }
