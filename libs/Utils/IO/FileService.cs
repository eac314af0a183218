using System.IO;

namespace Utils.IO
{
    /// <summary>File operations behind an object, so that callers can be given another file system.</summary>
    public class FileService
    {
        public virtual bool Exists(string path)
        {
            return File.Exists(path);
        }

        public virtual void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        public virtual void Delete(string path)
        {
            File.Delete(path);
        }
    }
}
