/*
 * A settings type that inherits every ExportOptions default and implements three further
 * interfaces, adding no members.
 */
using App.Contracts3;
using Diagram.Model;
using Configuration2;
using ElementTagExport;
using Configuration;

namespace App.Settings
{
    public class CompositeSettings : ExportOptions, IValidatable, Command, IRecord
    {
        public CompositeSettings()
        {}
    }
}
