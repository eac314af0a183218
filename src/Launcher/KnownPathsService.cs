/*
 * Derives the launcher's fixed paths from the application directory: a Launcher subfolder of it,
 * and a DayZ Launcher folder under local application data.
 */
using System;
using System.IO;

namespace Launcher
{
	internal class KnownPathsService : IKnownPathsService
	{
		public KnownPathsService(string appDirectory)
		{
			AppDirectory = appDirectory;
			ProgramDataDirectory = Path.Combine(appDirectory, "Launcher");
			AppDataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DayZ Launcher");
			// Created at construction so later users can write there; CreateDirectory does nothing
			// if the folder already exists.
			Directory.CreateDirectory(AppDataFolderPath);
		}

		public string AppDataFolderPath { get; private set; }
		public string AppDirectory { get; private set; }
		public string ProgramDataDirectory { get; private set; }
	}
}
