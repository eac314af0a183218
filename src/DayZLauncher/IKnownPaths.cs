/*
 * Provides the app-data, application and program-data directory paths as strings.
 */
namespace Launcher
{
	internal interface IKnownPathsService
	{
		string AppDataFolderPath { get; }
		string AppDirectory { get; }
		string ProgramDataDirectory { get; }
	}
}
