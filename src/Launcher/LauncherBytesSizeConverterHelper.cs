/*
 * Byte count conversions that use 1024 per step.
 */
using System;

namespace Launcher
{
    public class LauncherBytesSizeConverterHelper
    {
        public static float BytesToMegabytesSingle(UInt64 bytes)
        {
            return bytes / 1024f / 1024f;
        }

        public static uint BytesToMegabytesUInt32(UInt64 bytes)
        {
            // The cast truncates the float result: 1,572,864 bytes gives 1.5f megabytes, and 1 as
            // uint.
            return (uint)BytesToMegabytesSingle(bytes);
        }

        public static float BytesToKilobytesSingle(UInt64 bytes)
        {
            return bytes / 1024f;
        }

        public static uint BytesToKilobytesUInt32(UInt64 bytes)
        {
            return (uint)BytesToKilobytesSingle(bytes);
        }
    }
}
