/*
 * Runs a background listener on the launcher's named pipe and turns each received message into an
 * event. Listen loops creating a new pipe instance and waiting for one client, then hands the
 * connected pipe to a thread-pool worker, so several clients can be served at once. Receive reads
 * messages until the client closes, and Dispatch raises the invite or focus event on that worker
 * thread. Dispose sets the stop flag and disposes the pipe currently waiting, which ends the wait
 * and the loop.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using log4net;

namespace Launcher
{
	/// <summary>
	/// Listens in the running launcher for messages of a second start (<see cref="LauncherComClient"/>).
	/// </summary>
	internal class LauncherComServer : IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(LauncherComServer));

		private readonly string _pipeName;
		/// <summary>
		/// Volatile because Dispose writes it on a different thread from the listener that reads
		/// it.
		/// </summary>
		private volatile bool _stopped;
		private NamedPipeServerStream _pipe;

		public event EventHandler<FocusMessageReceievedEventArgs> FocusMessageReceieved;
		public event EventHandler<InviteEventArgs> InviteMessageReceieved;

		public LauncherComServer() : this(LauncherComChannel.PipeName)
		{
		}

		public LauncherComServer(string pipeName)
		{
			_pipeName = pipeName;
		}

		public void Start()
		{
			var thread = new Thread(Listen) { IsBackground = true, Name = "LauncherComServer" };
			thread.Start();
		}

		private void Listen()
		{
			while (!_stopped)
			{
				NamedPipeServerStream pipe = null;
				try
				{
					pipe = _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances,
						PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
					pipe.WaitForConnectionAsync().Wait(); // asynchronous, so that Dispose ends the wait
					var connected = pipe;
					ThreadPool.QueueUserWorkItem(delegate { Receive(connected); });
				}
				catch (Exception ex)
				{
					// After Dispose, the aborted wait lands here and the loop exits quietly; other
					// failures are logged and retried after one second.
					if (pipe != null)
						pipe.Dispose();
					if (_stopped)
						return;
					Logger.Warn(ex);
					Thread.Sleep(1000);
				}
			}
		}

		private void Receive(NamedPipeServerStream pipe)
		{
			try
			{
				using (pipe)
				{
					Msg msg;
					while ((msg = LauncherComChannel.Read(pipe)) != null)
						Dispatch(msg);
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		private void Dispatch(Msg msg)
		{
			var invite = msg as InviteMsg;
			if (invite != null)
			{
				var handler = InviteMessageReceieved;
				if (handler != null)
					handler(this, new InviteEventArgs(invite));
			}
			else if (msg is FocusMsg)
			{
				var handler = FocusMessageReceieved;
				if (handler != null)
					handler(this, new FocusMessageReceievedEventArgs());
			}
		}

		public void Dispose()
		{
			_stopped = true;
			var pipe = _pipe;
			if (pipe != null)
				pipe.Dispose();
		}
	}
}
