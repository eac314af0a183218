/*
 * An empty internal marker interface that declares no members.
 */
namespace Launcher.Extensions.ViewModels
{
    internal interface IModDescriptor
    {
    }
}
