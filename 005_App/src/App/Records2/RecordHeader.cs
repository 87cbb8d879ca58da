/*
 * A describable header contract with title, subtitle and note strings, untyped tag and source
 * objects, and a three-member record kind enum.
 */
namespace App.Records2
{
    public interface IRecordHeader : Core.IDescribable
    {
        string Title
        {
            get;
            set;
        }
        string Subtitle
        {
            get;
            set;
        }
        /// <summary>
        /// Tag and Source are typed as object, so readers must cast them back to their real types.
        /// </summary>
        object Tag
        {
            get;
            set;
        }
        object Source
        {
            get;
            set;
        }
        string Note
        {
            get;
            set;
        }
    }

    public enum RecordKind
    {
        Value0,
        Value1,
        Value2
    }
}
