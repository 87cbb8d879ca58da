// TextFields.Id, read by Analysis FilterUniqueMarkedJunctions/FilterUniqueMarkedRoads against an
// entity's Id (a Guid).
namespace App.Profiles
{
    public partial class TextFields
    {
        public virtual System.Guid Id { get; set; }
    }
}
