/*
 * Describable contract, also an IE, that carries settable label text.
 */
namespace App.Labels
{
    public interface ILabelled : IE, Core.IDescribable
    {
        string LabelText
        {
            get;
            set;
        }
    }
}
