/*
 * Supplies the current application as an IApp instance.
 */
namespace Launcher
{
	public interface IApplicationLocator
	{
		IApp Current { get; }
	}
}
