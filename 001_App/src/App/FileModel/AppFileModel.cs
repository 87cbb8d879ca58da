/*
 * Declares file-model contracts: node interfaces that add a settable index, object list or name, a
 * file-info record, and category and tag configs that the ranked and scored variants build on,
 * plus the Priority, Category2 and Flag enums. Every member is a plain get/set property, so the
 * interfaces keep no invariants between fields.
 */
namespace App.FileModel
{
    public interface IIndexed : IFileModelNode, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        int Index
        {
            get;
            set;
        }
    }

    public interface IObjectList : IFileModelNode, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        System.Collections.Generic.List<object> Entries
        {
            get;
            set;
        }
    }

    public interface INamed : IFileModelNode, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        string Name5
        {
            get;
            set;
        }
    }

    public enum Priority
    {
        Level0,

        Level1,

        Level2,

        Level3,

        Level4,

        Level5,

        Level6
    }

    /// <summary>
    /// Category22 sits third, so its value is 2 despite its name.
    /// </summary>
    public enum Category2
    {
        Category0,

        Category1,

        Category22,

        Category3,

        Category4
    }

    /// <summary>
    /// IsReadOnlyFlag and Attributes are separate settable properties; setting one does not change
    /// the other through this interface, even though FileAttributes has its own ReadOnly bit.
    /// </summary>
    public interface IFileInfo : App.Contracts3.IRecord
    {
        FolderNode Kind
        {
            get;
            set;
        }

        string Path
        {
            get;
            set;
        }

        System.Nullable<bool> IsReadOnlyFlag
        {
            get;
            set;
        }

        System.IO.FileAttributes Attributes
        {
            get;
            set;
        }

        /// <summary>
        /// Created and Modified are DateTime values whose Kind, local, UTC or unspecified, this
        /// interface leaves open.
        /// </summary>
        System.DateTime Created
        {
            get;
            set;
        }

        System.DateTime Modified
        {
            get;
            set;
        }

        /// <summary>
        /// Size is an int, so it holds at most 2,147,483,647.
        /// </summary>
        int Size
        {
            get;
            set;
        }

        string Owner
        {
            get;
            set;
        }
    }

    public enum Flag
    {
        Flag0,

        Flag1,

        Flag2,

        Flag3
    }

    public interface INamedSource : App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        string Title
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }

        bool IsActive
        {
            get;
            set;
        }
    }

    public interface ICategorized : App.Data.Lists.ConfigBase, App.Contracts3.IRecord
    {
        Category2 CategoryRef
        {
            get;
            set;
        }
    }

    public interface ITagged : App.Data.Lists.ConfigBase, App.Contracts3.IRecord
    {
        string Tag
        {
            get;
            set;
        }

        bool IsTagged
        {
            get;
            set;
        }

        System.Collections.Generic.List<object> Tags
        {
            get;
            set;
        }
    }

    /// <summary>
    /// IRankedCategory and IScoredCategory both inherit ICategorized and ITagged, so one object
    /// implementing both still has a single CategoryRef, Tag, IsTagged and Tags.
    /// </summary>
    public interface IRankedCategory : ICategorized, App.Data.Lists.ConfigBase, App.Contracts3.IRecord, ITagged
    {
        int Rank
        {
            get;
            set;
        }
    }

    public interface IScoredCategory : ICategorized, App.Data.Lists.ConfigBase, App.Contracts3.IRecord, ITagged
    {
        int Score
        {
            get;
            set;
        }

        bool IsScored
        {
            get;
            set;
        }
    }
}
