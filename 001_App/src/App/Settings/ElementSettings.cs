/*
 * Adds no members; all its behaviour comes from ScaledSettings.
 */
namespace App.Settings
{
    public class ElementSettings : ScaledSettings
    {
    }
}
