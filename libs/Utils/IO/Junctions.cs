/*
 * Manages NTFS junction points by calling the Win32 API directly. OpenReparsePoint opens the
 * folder itself, not its target. Create, Delete and GetTarget then send a DeviceIoControl request
 * with a hand-built reparse buffer. Create lays out the mount-point buffer: generic header,
 * mount-point header, then substitute and print names in UTF-16. GetTarget reads the same layout
 * back. Create and Delete also create and remove the folder that carries the junction, and
 * failures raise IOException with the Win32 error inside.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Utils.IO
{
    /// <summary>NTFS junction points (directory mount points): create, test, read the target of and delete them.</summary>
    public static class Junctions
    {
        private const uint IO_REPARSE_TAG_MOUNT_POINT = 0xA0000003;
        private const int FSCTL_SET_REPARSE_POINT = 0x000900A4;
        private const int FSCTL_GET_REPARSE_POINT = 0x000900A8;
        private const int FSCTL_DELETE_REPARSE_POINT = 0x000900AC;
        private const int ERROR_NOT_A_REPARSE_POINT = 4390;
        /// <summary>
        /// The substitute name needs this prefix. GetTarget removes it again so callers get a plain
        /// path.
        /// </summary>
        private const string NonInterpretedPathPrefix = @"\??\";

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_ALL = 0x7;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        private const uint FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000;
        /// <summary>
        /// Generic reparse header: 4-byte tag, 2-byte data length, 2 reserved bytes.
        /// </summary>
        private const int HeaderSize = 8;
        /// <summary>
        /// Mount-point header: offset and length of the substitute name, then of the print name,
        /// each 16 bits.
        /// </summary>
        private const int MountPointHeaderSize = 8;
        /// <summary>
        /// Read buffer size for GetTarget.
        /// </summary>
        private const int MaxBufferSize = 16 * 1024;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, int dwIoControlCode, byte[] inBuffer,
            int nInBufferSize, byte[] outBuffer, int nOutBufferSize, out int pBytesReturned, IntPtr lpOverlapped);

        /// <summary>Makes <paramref name="junctionPoint"/> a junction to <paramref name="targetDir"/>.</summary>
        public static void Create(string junctionPoint, string targetDir, bool overwrite)
        {
            // A junction stores an absolute target, so relative paths are resolved here against
            // the current folder.
            targetDir = Path.GetFullPath(targetDir);
            if (!Directory.Exists(targetDir))
            {
                throw new IOException("Target path does not exist or is not a directory: " + targetDir);
            }

            // An existing folder is reused only with overwrite: an old junction is removed and its
            // folder recreated, a plain folder must be empty.
            if (Directory.Exists(junctionPoint))
            {
                if (!overwrite) throw new IOException("Directory already exists and overwrite parameter is false.");
                if (Exists(junctionPoint))
                {
                    Delete(junctionPoint);
                    Directory.CreateDirectory(junctionPoint);
                }
                else if (Directory.EnumerateFileSystemEntries(junctionPoint).GetEnumerator().MoveNext())
                    throw new IOException("Directory is not empty: " + junctionPoint);
            }
            else
            {
                Directory.CreateDirectory(junctionPoint);
            }

            // Write access is needed to set the reparse point.
            using (var handle = OpenReparsePoint(junctionPoint, GENERIC_READ | GENERIC_WRITE))
            {
                var substitute = Encoding.Unicode.GetBytes(NonInterpretedPathPrefix + targetDir);
                var print = Encoding.Unicode.GetBytes(targetDir);
                // substitute name, its terminator, print name, its terminator
                var pathBuffer = new byte[substitute.Length + 2 + print.Length + 2];
                Buffer.BlockCopy(substitute, 0, pathBuffer, 0, substitute.Length);
                Buffer.BlockCopy(print, 0, pathBuffer, substitute.Length + 2, print.Length);

                // The data length counts everything after the 8-byte generic header.
                var dataLength = MountPointHeaderSize + pathBuffer.Length;
                var buffer = new byte[HeaderSize + dataLength];
                WriteUInt32(buffer, 0, IO_REPARSE_TAG_MOUNT_POINT);
                WriteUInt16(buffer, 4, (ushort)dataLength);
                WriteUInt16(buffer, 8, 0); // substitute name offset
                WriteUInt16(buffer, 10, (ushort)substitute.Length);
                // The print name starts after the substitute name and its terminator, so the
                // offset is its length plus 2.
                WriteUInt16(buffer, 12, (ushort)(substitute.Length + 2)); // print name offset
                WriteUInt16(buffer, 14, (ushort)print.Length);
                Buffer.BlockCopy(pathBuffer, 0, buffer, HeaderSize + MountPointHeaderSize, pathBuffer.Length);

                int returned;
                // The same buffer serves as input; no output is expected.
                if (!DeviceIoControl(handle, FSCTL_SET_REPARSE_POINT, buffer, buffer.Length, null, 0, out returned, IntPtr.Zero))
                {
                    throw new IOException("Unable to create junction point " + junctionPoint, new Win32Exception());
                }
            }
        }

        /// <summary>True if the path is a junction point.</summary>
        public static bool Exists(string path)
        {
            // GetTarget is only tried on folders, so a file or a missing path gives false instead
            // of an exception.
            if (!Directory.Exists(path)) return false;
            return GetTarget(path) != null;
        }

        /// <summary>Removes the junction point (not the target's content) and its now empty folder.</summary>
        public static void Delete(string junctionPoint)
        {
            if (!Directory.Exists(junctionPoint))
            {
                if (File.Exists(junctionPoint)) throw new IOException("Path is not a junction point: " + junctionPoint);
                return;
            }

            using (var handle = OpenReparsePoint(junctionPoint, GENERIC_READ | GENERIC_WRITE))
            {
                // Removing a reparse point needs only the header with the tag; lengths stay zero.
                var buffer = new byte[HeaderSize];
                WriteUInt32(buffer, 0, IO_REPARSE_TAG_MOUNT_POINT);
                int returned;
                if (!DeviceIoControl(handle, FSCTL_DELETE_REPARSE_POINT, buffer, buffer.Length, null, 0, out returned, IntPtr.Zero))
                {
                    throw new IOException("Unable to delete junction point " + junctionPoint, new Win32Exception());
                }
            }
            // Removing the reparse data leaves an empty folder, which is deleted here; the
            // target's content is untouched.
            Directory.Delete(junctionPoint);
        }

        /// <summary>The folder the junction points to; null if the path is no junction point.</summary>
        public static string GetTarget(string junctionPoint)
        {
            // Read access suffices to query the reparse data.
            using (var handle = OpenReparsePoint(junctionPoint, GENERIC_READ))
            {
                var buffer = new byte[MaxBufferSize];
                int returned;
                if (!DeviceIoControl(handle, FSCTL_GET_REPARSE_POINT, null, 0, buffer, buffer.Length, out returned, IntPtr.Zero))
                {
                    var error = Marshal.GetLastWin32Error();
                    // A plain folder reports this error, which means no junction, not a failure.
                    if (error == ERROR_NOT_A_REPARSE_POINT) return null;
                    throw new IOException("Unable to get information about junction point " + junctionPoint, new Win32Exception(error));
                }

                // Other reparse points, such as symbolic links, have other tags and give null.
                if (BitConverter.ToUInt32(buffer, 0) != IO_REPARSE_TAG_MOUNT_POINT) return null;

                int offset = BitConverter.ToUInt16(buffer, 8);
                int length = BitConverter.ToUInt16(buffer, 10);
                // Name offsets count from the end of both headers, so text starts at byte 16 plus
                // the stored offset, and lengths are in bytes.
                var target = Encoding.Unicode.GetString(buffer, HeaderSize + MountPointHeaderSize + offset, length);
                if (target.StartsWith(NonInterpretedPathPrefix, StringComparison.Ordinal))
                {
                    target = target.Substring(NonInterpretedPathPrefix.Length);
                }
                return target;
            }
        }

        private static SafeFileHandle OpenReparsePoint(string path, uint access)
        {
            // Backup semantics allow opening a folder; the reparse flag opens the junction itself,
            // not the folder it points to.
            var handle = CreateFile(path, access, FILE_SHARE_ALL, IntPtr.Zero, OPEN_EXISTING,
                FILE_FLAG_BACKUP_SEMANTICS | FILE_FLAG_OPEN_REPARSE_POINT, IntPtr.Zero);
            if (handle.IsInvalid)
            {
                // The error is read before Dispose, which could otherwise replace the last Win32
                // error.
                var error = new Win32Exception();
                handle.Dispose();
                throw new IOException("Unable to open reparse point " + path, error);
            }
            return handle;
        }

        /// <summary>
        /// BitConverter uses machine byte order, little-endian on Windows, as the reparse
        /// structures require.
        /// </summary>
        private static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 4);
        }

        private static void WriteUInt16(byte[] buffer, int offset, ushort value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 2);
        }
    }
}
