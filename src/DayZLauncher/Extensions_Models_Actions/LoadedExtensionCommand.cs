/*
 * Base for the extension commands; a TaskCompletionSource set by the caller lets a handler
 * complete a task the sender can await.
 */
using System.Threading.Tasks;

namespace Launcher.Extensions
{
	public class LoadedExtensionCommand
	{
		public TaskCompletionSource<object> TaskCompletionSource { get; set; }
	}
}
