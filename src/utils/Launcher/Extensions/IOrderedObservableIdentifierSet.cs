/*
 * Ordered collection of addon identifiers that raises collection and property change
 * notifications, with index lookup, bulk add, bulk replace and moving an item from one index to
 * another.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using log4net;
using log4net.Repository.Hierarchy;
using Utils;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public interface IOrderedObservableIdentifierSet : INotifyCollectionChanged, INotifyPropertyChanged, ICollection<IAddonIdentifier>
    {
        int IndexOf([NotNull] IAddonIdentifier identifier);
        void AddRange([NotNull] IEnumerable<IAddonIdentifier> identifiers);
        void SetRange([NotNull] IEnumerable<IAddonIdentifier> identifiers);
        void Move(int oldIndex, int newIndex);
    }
}
