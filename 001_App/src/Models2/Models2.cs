/*
 * Declares five name kinds and a source with settable primary and secondary names, built on
 * BaseField.
 */
namespace Models2
{
    public enum NameKind
    {
        Kind0,

        Kind1,

        Kind2,

        Kind3,

        Kind4
    }

    public interface INameSource : BaseField, App.Contracts3.IRecord
    {
        string PrimaryName
        {
            get;
            set;
        }

        string SecondaryName
        {
            get;
            set;
        }
    }
}
