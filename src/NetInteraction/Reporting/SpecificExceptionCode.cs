/*
 * Maps a fixed set of unsigned codes to symbolic names, returning null for any code not listed.
 */
using System.Collections.Generic;

namespace Launcher.Reporting {
    public class SpecificExceptionCodes {
        private static readonly IDictionary<uint, string> Names = new Dictionary<uint, string> {
            { 0x00000001, "UNABLE_TO_INIT_DXGI"},
            { 0xCFFFFFFF, "STATUS_APPLICATION_HANG" },
            { 0xE06D7363, "STATUS_CPP_EH_EXCEPTION" },
            { 0xE0434F4D, "STATUS_CLR_EXCEPTION" },
            { 0xBADDC0DE, "BAD_CODE" },
            { 0xBADDC0FE, "BAD_COFE" }
                    };

        /// <summary>
        /// Looks the code up with two dictionary reads; callers must handle null, e.g. a code of 0
        /// yields null.
        /// </summary>
        public static string GetErrorCodeName(uint errorCode) {
            return Names.ContainsKey(errorCode) ? Names[errorCode] : null;
        }
    }
}
