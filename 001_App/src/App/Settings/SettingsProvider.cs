/*
 * Declares no members of its own; ExportOptions supplies everything it exposes.
 */
namespace App.Settings
{
    public class SettingsProvider : ExportOptions, global::Configuration.IValidatable, App.Contracts3.Command, App.Contracts3.IRecord
    {
    }
}
