/*
 * Presents the extensions affected by unloading a set of root extensions and records how the user
 * chose to proceed. Each of the four commands stores one DependencyChangeByUnloadResolution and
 * raises RequestClose. The caller reads Resolution after the close.
 */
using Launcher.Extensions;
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Utils;
using System.Linq;
using System.Windows.Input;

namespace Launcher.ViewModels
{
	public class DependencyUnloadViewModel : ViewModel, IRequestCloseViewModel
	{
		public event EventHandler RequestClose;

		public ICommand UnloadAll { get; private set; }
		public ICommand UnloadSelected { get; private set; }
		public ICommand UnloadSourceExtensionsOnly { get; private set; }
		public ICommand Cancel { get; private set; }

		public string ViewName { get; set; }

		public DependencyChangeByUnloadResolution Resolution { get; set; }

		public ObservableCollection<DependencyUnloadAffectedDependencyItemViewModel> AffectedDependencies { get; private set; }

		public DependencyUnloadViewModel(IEnumerable<ExtensionInfo> unloadRootExtensions, IEnumerable<ExtensionInfo> affectedDependencies)
		{
			
			_unloadRootExtensions = unloadRootExtensions;
			_affectedDependencies = affectedDependencies;
			ViewName = "Items";
			// Wraps each affected extension once, at construction; later changes to the source
			// sequence are not reflected.
			AffectedDependencies = new ObservableCollection<DependencyUnloadAffectedDependencyItemViewModel>(_affectedDependencies.Select(a => new DependencyUnloadAffectedDependencyItemViewModel(a)));

			UnloadAll = new RelayCommand(() =>
			{
				Resolution = DependencyChangeByUnloadResolution.UnloadAll;
				FireRequestClose();
			});

			UnloadSelected = new RelayCommand(() =>
			{
				Resolution = DependencyChangeByUnloadResolution.UnloadSelected;
				FireRequestClose();
			});

			UnloadSourceExtensionsOnly = new RelayCommand(() =>
			{
				Resolution = DependencyChangeByUnloadResolution.Unload;
				FireRequestClose();
			});

			Cancel = new RelayCommand(() =>
			{
				Resolution = DependencyChangeByUnloadResolution.Cancel;
				FireRequestClose();
			});
		}

		/// <summary>
		/// Every command calls this only after setting Resolution, so Resolution holds the choice
		/// by the time the event fires.
		/// </summary>
		private void FireRequestClose()
		{
			RequestClose.Raise(this);
		}
		readonly IEnumerable<ExtensionInfo> _unloadRootExtensions;
		readonly IEnumerable<ExtensionInfo> _affectedDependencies;
	}
}
