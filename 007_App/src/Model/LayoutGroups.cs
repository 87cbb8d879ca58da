namespace Model
{
    /// <summary>A list of tag records taken from one tagging filter.</summary>
    public interface ITagRecordList<TItem, TSource> { }

    /// <summary>A grid of tag records taken from one tagging filter.</summary>
    public interface ITagRecordGrid<TItem, TSource> { }
}
