/*
 * Adds no members of its own; everything it offers comes from ElementOptions.
 */
namespace App.Settings
{
    public class SettingsFilter : ElementOptions
    {
    }
}
