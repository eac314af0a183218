using System.IO;

namespace Utils.IO
{
    /// <summary>Path operations behind an object, so that callers can be given another file system.</summary>
    public class PathService
    {
        public virtual string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }
}
