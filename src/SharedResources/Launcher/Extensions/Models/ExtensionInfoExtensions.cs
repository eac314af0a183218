/*
 * Extensions on ExtensionInfo: one swaps in an already loaded preview image and logs its source,
 * the other tests the mod check result for corruption.
 */
using System.Windows.Media;
using log4net;
using System;
using System.Threading;
using Utils;

namespace Launcher.Extensions.Models
{
	public static class ExtensionInfoExtensions
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		public static void ForcePreviewImage(this ExtensionInfo extension, ImageSource imageSource)
		{
			// Wraps the ready image so it fits the Lazy-typed PreviewImage; Value just returns
			// imageSource.
			var image2 = new Lazy<ImageSource>(() => imageSource, LazyThreadSafetyMode.ExecutionAndPublication);

			extension.PreviewImage = null;
			extension.PreviewImage = image2;

			Logger.DebugFormat("Extension {0} preview image set to: '{1}'.", extension.DisplayName, image2.Value is System.Windows.Media.Imaging.BitmapImage ? ((System.Windows.Media.Imaging.BitmapImage) image2.Value).UriSource : null);
		}

		public static bool IsCorrupted(this ExtensionInfo extension)
		{
			return extension.ModCheckResult is ModCorruptedResult;
		}
	}
}
