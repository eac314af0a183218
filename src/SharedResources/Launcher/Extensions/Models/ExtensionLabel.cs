/*
 * Abstract base for extension labels, carrying an arbitrary Tag object.
 */
namespace Launcher.Extensions.Models
{
	public abstract class ExtensionLabel
	{
		public object Tag { get; set; }
	}
}
