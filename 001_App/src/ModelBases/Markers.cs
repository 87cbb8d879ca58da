namespace ModelBases
{
    // Marker interfaces of the base model: they carry no members, the classes hold their own state.
    public interface IChangeNotifier { }
    public interface IValidatable { }
    public interface ITrackable { }
    public interface IBindable { }
    public interface IDisplayable { }
    public interface FilterItem { }
    public interface IReportable { }
    public interface IListEntry { }
}
