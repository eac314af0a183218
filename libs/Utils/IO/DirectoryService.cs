using System.IO;

namespace Utils.IO
{
    /// <summary>Directory operations behind an object, so that callers can be given another file system.</summary>
    public class DirectoryService
    {
        public virtual bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public virtual void Delete(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }
    }
}
