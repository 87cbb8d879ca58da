namespace App.FileModels
{
    // Marker interfaces of the file and folder models.
    public interface pd { }
    public interface gi { }
    public interface Ll { }
    public interface IZ { }
    public interface LM { }
    public interface Lm { }
    public interface LO { }
    public interface LP { }
    public interface Lp { }
    public interface ia { }
    public interface iA { }
    public interface Iz { }

    /// <summary>The policy of a load: how found files are taken.</summary>
    public class LoadPolicy { }

    /// <summary>A file given as its folder (Folder) and its name.</summary>
    public class FilePathParts
    {
        public virtual string Folder { get; set; }
        public virtual string Name { get; set; }
    }

    /// <summary>A folder given as its parent folder (ParentFolder) and its name.</summary>
    public class FolderPathParts
    {
        public virtual string ParentFolder { get; set; }
        public virtual string Name { get; set; }
    }
}
