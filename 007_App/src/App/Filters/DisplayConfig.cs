namespace App.Filters
{
    // The settings records' markers and modes (App/Settings); the records start with Default.
    public interface IDisplayConfig { }
    public interface IFilterConfig { }
    public enum DisplayKind { Default }
    public enum LayoutMode { Default }
}
