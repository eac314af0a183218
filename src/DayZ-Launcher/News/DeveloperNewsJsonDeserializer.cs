/*
 * Turns developer-news JSON into a sequence of post objects, read either from text or from a
 * stream. The text overload encodes the string into bytes and passes them to the stream overload,
 * which does the actual JSON reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Launcher.News
{
    internal class DeveloperNewsJsonDeserializer : IDeveloperNewsDeserializer
    {
        #region Operations

        public IEnumerable<DeveloperNewsPostDto> Parse(string data, Encoding encoding = null)
        {
            // A null encoding falls back to UTF-8, and the string's bytes are produced in
            // whichever encoding ends up chosen.
            encoding = encoding ?? Encoding.UTF8;

            // Convert to utf8 encoded bytes and pass to utf-8 memory stream
            using (var ms = new MemoryStream(encoding.GetBytes(data)))
                return Parse(ms);
        }

        public IEnumerable<DeveloperNewsPostDto> Parse(Stream data)
        {
            // Validate
            if (data == null)
                throw new ArgumentNullException("data");

            // Deserialize json to object
            var serializer = new DataContractJsonSerializer(typeof(DeveloperNewsContainerDto));
            // The top-level JSON value must be an array, because the container is a list contract.
            // The parsed list itself is returned as the sequence, and it is fully built before the
            // stream is disposed.
            return (DeveloperNewsContainerDto) serializer.ReadObject(data);
        }

        #endregion
    }
}
