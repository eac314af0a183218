/*
 * Declares showing a window as an awaitable dialog with an afterShow callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Launcher.ViewModels
{
    public interface IDialogService
    {
        Task ShowDialog(Window window, Action afterShow);
    }
}
