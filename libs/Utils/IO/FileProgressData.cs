namespace Utils.IO
{
    /// <summary>Progress of a copy: the file being copied and the bytes done of the total.</summary>
    public class FileProgressData
    {
        public FileProgressData(string fileName, ulong bytesDone, ulong bytesTotal)
        {
            FileName = fileName;
            BytesDone = bytesDone;
            BytesTotal = bytesTotal;
        }

        public string FileName { get; private set; }

        public ulong BytesDone { get; private set; }

        public ulong BytesTotal { get; private set; }
    }
}
