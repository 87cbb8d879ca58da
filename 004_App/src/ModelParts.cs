/// <summary>The look of a segment.</summary>
public class Appearance : ModelBase, IIdentified { }

/// <summary>The outline of a profile.</summary>
public class Contour : ModelBase, IIdentified { }

/// <summary>The finish of a profile.</summary>
public class Finish : ModelBase, IIdentified { }

/// <summary>A cut along a route.</summary>
public class Cut : ModelBase, IIdentified { }

/// <summary>The kind of a segment or a route.</summary>
public enum Mode
{
    UA,
    UE
}
