namespace Utils.IO
{
    /// <summary>File system operations of the download managers.</summary>
    public interface IFileSystem
    {
        /// <summary>Deletes the file or the folder (with its content) at the path, if there is one.</summary>
        void DeleteFileSystemObject(string path);
    }

    public class FileSystemUtils2 : IFileSystem
    {
        private readonly FileService _fileService;
        private readonly DirectoryService _directoryService;
        private readonly PathService _pathService;

        public FileSystemUtils2(FileService fileService, DirectoryService directoryService, PathService pathService)
        {
            _fileService = fileService;
            _directoryService = directoryService;
            _pathService = pathService;
        }

        public void DeleteFileSystemObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            if (_fileService.Exists(path))
            {
                _fileService.Delete(path);
            }
            else if (_directoryService.Exists(path))
            {
                _directoryService.Delete(path, true);
            }
        }
    }
}
