using System;
using System.IO.Pipes;

namespace Launcher
{
	/// <summary>
	/// Used by a second launcher start to hand focus or a Steam invite to the running launcher (<see cref="LauncherComServer"/>).
	/// </summary>
	internal class LauncherComClient : IDisposable
	{
		private const int ConnectTimeoutMs = 3000;

		private readonly string _pipeName;
		private NamedPipeClientStream _pipe;

		public LauncherComClient() : this(LauncherComChannel.PipeName)
		{
		}

		public LauncherComClient(string pipeName)
		{
			_pipeName = pipeName;
		}

		public void Connect(string serverName)
		{
			_pipe = new NamedPipeClientStream(serverName, _pipeName, PipeDirection.Out);
			_pipe.Connect(ConnectTimeoutMs);
		}

		public void SendFocus()
		{
			Send(new FocusMsg());
		}

		public void SendInvite(string connectAddress, string password)
		{
			Send(new InviteMsg(connectAddress, password));
		}

		private void Send(Msg msg)
		{
			if (_pipe == null)
				throw new InvalidOperationException("Not connected.");
			LauncherComChannel.Write(_pipe, msg);
		}

		public void Dispose()
		{
			if (_pipe != null)
				_pipe.Dispose();
		}
	}
}
