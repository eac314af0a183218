/*
 * Loads profiles as strings, holds a settable custom profile folder and raises ProfileListChanged
 * when the profile list changes.
 */
using System;
using System.Collections.Generic;

namespace Launcher
{
	internal interface IProfileLoader
	{
		event EventHandler ProfileListChanged;

		string CustomProfileFolder { get; set; }

		IEnumerable<string> LoadAllProfiles();
		void Initialize();
	}
}
