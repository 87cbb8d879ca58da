namespace App.FileModel
{
    // Contracts of the file model that its classes and App.FileExtensions name.

    public interface IFileModelNode { }

    public interface ITreeNode { }

    public interface IFile { }

    public interface IFolder { }

    public interface IHasDescription { }

    public interface IPathItem { }

    public interface IPathEntry { }

    public interface IQuery { }

    /// <summary>A file or folder node: its folder (Kind), path data and child entries.</summary>
    public interface PathNode : IFileInfo, IObjectList { }

    public interface IPathNode : PathNode { }

    /// <summary>A named entry that stands for a file.</summary>
    public interface IFileEntry : INamed { }

    /// <summary>A named entry that stands for a folder.</summary>
    public interface IFolderEntry : INamed { }

    /// <summary>A named entry with child entries.</summary>
    public interface EntryList : INamed, IObjectList { }
}
