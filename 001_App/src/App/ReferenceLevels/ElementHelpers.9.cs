namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
    }
}
