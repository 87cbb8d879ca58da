// The location of an exported workbook (a folder and a file name; the Excel adapter checks the
// file's extension).
namespace Containers
{
    public class ExportPath
    {
        public virtual string Directory { get; set; }

        public virtual string FileName { get; set; }

        public virtual string FilePath => System.IO.Path.Combine(Directory ?? string.Empty, FileName ?? string.Empty);
    }
}
