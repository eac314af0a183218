/*
 * Event data carrying the new game-running state as a read-only flag.
 */
using System;

namespace Launcher
{
	public class GameStateChangedArgs : EventArgs
	{
		public GameStateChangedArgs(bool state)
		{
			State = state;
		}

		public bool State { get; private set; }
	}
}
