namespace Model
{
    /// <summary>A list of tag records taken from one tagging filter.</summary>
    public interface x914c1d17afdcdfc0<TItem, TSource> { }

    /// <summary>A grid of tag records taken from one tagging filter.</summary>
    public interface x47e0f72106170e72<TItem, TSource> { }
}
