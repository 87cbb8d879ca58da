// Part 003's string table as far as the files 001 compiles from 003 read it (App/Models/ViewModelBase.cs).
// The string table's data is hidden: each accessor returns its own name; nothing is decoded.
namespace Contouring.Text
{
    internal partial class StringTable
    {
        public static string Text640() => nameof(Text640);
        public static string Text641() => nameof(Text641);
    }
}
