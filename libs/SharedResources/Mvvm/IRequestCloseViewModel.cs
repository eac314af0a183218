using System;

namespace SharedResources.Mvvm
{
    /// <summary>A view model that asks its view to close.</summary>
    public interface IRequestCloseViewModel
    {
        event EventHandler RequestClose;
    }
}
