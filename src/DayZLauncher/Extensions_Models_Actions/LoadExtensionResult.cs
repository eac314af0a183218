/*
 * Holds the extensions that could not be loaded. The constructor rejects null and copies the input
 * into a list, so later changes to the source sequence do not affect it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Launcher.Extensions.Models;

using Utils;

namespace Launcher.Extensions
{
	public class LoadExtensionResult
	{
		public IEnumerable<ExtensionInfo> UnableToLoad { get; private set; }

		public LoadExtensionResult([NotNull] IEnumerable<ExtensionInfo> unableToLoad)
		{
			if (unableToLoad == null)
			{
				throw new ArgumentNullException("unableToLoad");
			}

			UnableToLoad = unableToLoad.ToList();
		}
	}
}
