/*
 * Adds no members; all its behaviour comes from TypedSettings.
 */
namespace App.Settings
{
    public class SheetSettings : TypedSettings
    {
    }
}
