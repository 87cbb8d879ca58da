/*
 * Holds a single title string that starts empty rather than null.
 */
namespace Labels
{
    public class LabelItem : ModelBase
    {
        public virtual string Title { get; set; } = string.Empty;
    }
}
