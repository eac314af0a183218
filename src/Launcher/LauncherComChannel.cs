using System;
using System.IO;
using System.Xml.Serialization;

namespace Launcher
{
	/// <summary>
	/// The wire format between a second launcher start and the running one: length-prefixed XML of a <see cref="Msg"/>.
	/// </summary>
	internal static class LauncherComChannel
	{
		public const string PipeName = "bis_dayz3Launcher_com";

		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Msg), new[] { typeof(FocusMsg), typeof(InviteMsg) });

		public static void Write(Stream stream, Msg msg)
		{
			var body = new MemoryStream();
			Serializer.Serialize(body, msg);
			stream.Write(BitConverter.GetBytes((int)body.Length), 0, 4);
			body.WriteTo(stream);
			stream.Flush();
		}

		/// <returns>null when the other side closed the connection</returns>
		public static Msg Read(Stream stream)
		{
			var lengthBytes = ReadExactly(stream, 4);
			if (lengthBytes == null)
				return null;
			var body = ReadExactly(stream, BitConverter.ToInt32(lengthBytes, 0));
			if (body == null)
				return null;
			return (Msg)Serializer.Deserialize(new MemoryStream(body));
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			var buffer = new byte[count];
			var done = 0;
			while (done < count)
			{
				var read = stream.Read(buffer, done, count - done);
				if (read <= 0)
					return null;
				done += read;
			}
			return buffer;
		}
	}
}
