/*
 * Declares one Generate method that builds a log archive and returns a string.
 */
namespace Launcher
{
	public interface ILogArchiveGenerator
	{
		string Generate();
	}
}
