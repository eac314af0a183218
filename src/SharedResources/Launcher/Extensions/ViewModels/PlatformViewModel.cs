/*
 * Bindable state saying whether game extensions are present, which of 32- and 64-bit is supported
 * and ok, a tooltip, and a list of corrupted library names.
 */
using SharedResources.Mvvm;
using System.Collections.ObjectModel;
namespace Launcher.Extensions.ViewModels
{
	public class PlatformViewModel : ViewModel
	{
		private bool _containsGameExtensions;
		private bool _is32BitSupported;
		private bool _is32BitOk;
		private bool _is64BitSupported;
		private bool _is64BitOk;
		private string _toolTip;
		public bool ContainsGameExtensions
		{
			get { return _containsGameExtensions; }
			set { 
                // Each setter hands SetValue its field, the new value and its own property name as
                // a string, which must be kept in step if a property is renamed.
                SetValue(ref _containsGameExtensions,value,"ContainsGameExtensions");
			}
		}
		public bool Is32BitSupported
		{
			get { return _is32BitSupported; }
			set { 
                SetValue(ref _is32BitSupported,value,"Is32BitSupported");
			}
		}
		public bool Is32BitOk
		{
			get { return _is32BitOk; }
			set { 
                SetValue(ref _is32BitOk,value,"Is32BitOk");
			}
		}
		public bool Is64BitSupported
		{
			get { return _is64BitSupported; }
			set { 
                SetValue(ref _is64BitSupported,value,"Is64BitSupported");
			}
		}
		public bool Is64BitOk
		{
			get { return _is64BitOk; }
			set { 
                SetValue(ref _is64BitOk,value,"Is64BitOk");
			}
		}
		public string ToolTip
		{
			get { return _toolTip; }
			set { 
                SetValue(ref _toolTip,value,"ToolTip");
			}
		}
		public ObservableCollection<string> CorruptedLibraries { get; private set; }


		public  PlatformViewModel()
		{
			// Created once here behind a private setter, so views keep the same instance and only
			// its contents change.
			CorruptedLibraries = new ObservableCollection<string>();
		}

	}
}
