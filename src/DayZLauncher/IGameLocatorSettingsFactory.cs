/*
 * Creates GameLocatorSettings through a single parameterless Create method.
 */
namespace Launcher
{
	public interface IGameLocatorSettingsFactory
	{
		GameLocatorSettings Create();
	}
}
