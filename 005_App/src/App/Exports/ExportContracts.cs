/*
 * Two export contracts: a set built from header, body and footer parts of different types, and a
 * header that holds only a title.
 */
namespace App.Exports
{
    public interface IExportSet : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// Header uses the same NameSetting type as IExportHeader.Title.
        /// </summary>
        global::Settings.NameSetting Header
        {
            get;
            set;
        }
        global::Geometry.LevelSource Body
        {
            get;
            set;
        }
        global::Geometry.Window2 Footer
        {
            get;
            set;
        }
    }

    public interface IExportHeader : Core.IProperties, Core.IDescribable
    {
        global::Settings.NameSetting Title
        {
            get;
            set;
        }
    }
}
