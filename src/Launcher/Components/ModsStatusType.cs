/*
 * An empty class with only a parameterless constructor and no members.
 */
namespace Launcher.Components
{
	public class ModsStatusType
	{
		public ModsStatusType()
		{
		}
	}
}
