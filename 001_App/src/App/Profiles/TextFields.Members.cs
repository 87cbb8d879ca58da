// TextFields.Id, read by Analysis FilterUniqueMarkedJunctions/FilterUniqueMarkedRoads against an
// entity's Id (a Guid); held by no file, written from those callers (issue 5).
namespace App.Profiles
{
    public partial class TextFields
    {
        public virtual System.Guid Id { get; set; }
    }
}
