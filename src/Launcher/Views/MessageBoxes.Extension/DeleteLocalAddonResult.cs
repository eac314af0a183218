/*
 * Lists the delete choices; the zero default is Remove, not Cancel.
 */
namespace Launcher.Views
{
    public enum DeleteLocalAddonResult
    {
        Remove, RemoveAndDeleteFile, Cancel
    }
}
