namespace App.Layout
{
    public class Theme : ModelBase, IIdentified { }

    public class Navigation : ModelBase, IIdentified { }

    public class Statistics : ModelBase, IIdentified { }

    public class Preferences : ModelBase, IIdentified { }

    public enum DisplayMode
    {
        Default
    }
}
