/*
 * Bundles the file, folder and path services with factories for SmartFileInfo and
 * SmartDirectoryInfo. FromDefault builds one over the local disk, and callers can pass another
 * container to change which services they use.
 */
namespace Utils.IO
{
    /// <summary>The file system services that mod synchronization works through.</summary>
    public interface IFileSystemServicesContainer
    {
        FileService FileService { get; }

        DirectoryService DirectoryService { get; }

        PathService PathService { get; }

        SmartFileInfo GetSmartFile(string path);

        SmartDirectoryInfo GetSmartDirectory(string path);
    }

    public class FileSystemServiceContainer : IFileSystemServicesContainer
    {
        public FileSystemServiceContainer(FileService fileService, DirectoryService directoryService, PathService pathService)
        {
            FileService = fileService;
            DirectoryService = directoryService;
            PathService = pathService;
        }

        /// <summary>The container of the real (local disk) file system.</summary>
        public static FileSystemServiceContainer FromDefault()
        {
            // Fresh services on each call; containers built this way share no objects.
            return new FileSystemServiceContainer(new FileService(), new DirectoryService(), new PathService());
        }

        public FileService FileService { get; private set; }

        public DirectoryService DirectoryService { get; private set; }

        public PathService PathService { get; private set; }

        /// <summary>
        /// A new object on each call; nothing is cached by path.
        /// </summary>
        public SmartFileInfo GetSmartFile(string path)
        {
            return new SmartFileInfo(path);
        }

        public SmartDirectoryInfo GetSmartDirectory(string path)
        {
            return new SmartDirectoryInfo(path);
        }
    }
}
