/*
 * Holds the types around extension handling. A reorder command and event-argument classes carry
 * extensions, dependency nodes and the choices a handler makes for load and unload prompts.
 * ModSignatureCalculator hashes each PBO in a mod's Addons folder and checks the matching bisign
 * files with RSA, caching both in registries. ListProcessingResult sums up a Steam list pass.
 * InsituUgcModSynchronizationStrategy decides whether a Steam-installed mod needs syncing, then
 * points the extension at a junction under the game root, or straight at the Steam folder when
 * NTFS junctions can't be made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Launcher.Extensions
{
	using Launcher.Extensions.Models;
	using Launcher.Steam;
	using Launcher.ViewModels;

	using Utils;
	using Utils.Collections;
	using Utils.IO;

	using log4net;

	/// <summary>
	/// Pairs the extension being moved with the extension it is placed against; it holds no logic.
	/// </summary>
	internal class ChangeExtensionOrder : LoadedExtensionCommand
	{
		public ExtensionInfo MovedExtension { get; set; }
		public ExtensionInfo TargetExtension { get; set; }

		public ChangeExtensionOrder(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
		{
			MovedExtension = movedExtension;
			TargetExtension = targetExtension;
		}
	}

	public class DependencyChangeByLoadEventArgs : EventArgs
	{
		public IEnumerable<IAddonIdentifier> Originators { get; private set; }
		public IEnumerable<ExtensionInfo> ExtensionsToLoad { get; private set; }
		public IEnumerable<DependencyNode> DependencyNodes { get; private set; }
		/// <summary>
		/// Unlike the other members, this one has a public setter, so a handler can pass a value
		/// back to the raiser.
		/// </summary>
		public int ActionResponse { get; set; }
		/// <summary>
		/// Starts as an empty set in each instance.
		/// </summary>
		public ISet<IAddonIdentifier> SelectedToLoad { get; private set; }

		public DependencyChangeByLoadEventArgs(IEnumerable<ExtensionInfo> extensionsToLoad, IEnumerable<DependencyNode> dependencyNodes, IEnumerable<IAddonIdentifier> originators)
		{
			this.ExtensionsToLoad = extensionsToLoad;
			this.DependencyNodes = dependencyNodes;
			this.Originators = originators;
			this.SelectedToLoad = new HashSet<IAddonIdentifier>();
		}
	}

	public class DependencyChangeByUnloadEventArgs : EventArgs
	{
		public IEnumerable<ExtensionInfo> ExtensionsToUnload { get; private set; }
		public IEnumerable<ExtensionInfo> DependeciesAffected { get; private set; }

		public DependencyChangeByUnloadResolution Resolution { get; set; }

		/// <summary>
		/// Starts as an empty HashSet, but it can be replaced because the setter is public.
		/// </summary>
		public ICollection<ExtensionInfo> SelectedToUnload { get; set; }

		public DependencyChangeByUnloadEventArgs(IEnumerable<ExtensionInfo> extensionsToUnload, IEnumerable<ExtensionInfo> dependeciesAffected)
		{
			this.ExtensionsToUnload = extensionsToUnload;
			this.DependeciesAffected = dependeciesAffected;
			this.SelectedToUnload = new HashSet<ExtensionInfo>();
		}
	}

	public class ExtensionPropertyChangedEventArgs : EventArgs
	{
		public ExtensionInfo Extension { get; set; }
		public string PropertyName { get; set; }

		public ExtensionPropertyChangedEventArgs(ExtensionInfo extension, string propertyName)
		{
			this.Extension = extension;
			this.PropertyName = propertyName;
		}
	}

	internal class ModSignatureCalculator
	{
		private readonly Utils.GameData.PboRegistry _pboRegistry;
		private readonly Utils.GameData.BisignRegistry _bisignRegistry;

		private const string HashFunctionName = "SHA1";
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
		/// <summary>
		/// One RSA provider is reused, and ImportCspBlob swaps its key for each signature checked.
		/// </summary>
		private readonly System.Security.Cryptography.RSACryptoServiceProvider _rsa;

		public ModSignatureCalculator([NotNull] Utils.GameData.PboRegistry pboRegistry, Utils.GameData.BisignRegistry bisignRegistry)
		{
			// Only the PBO registry is checked here; the bisign registry is stored as given.
			if (pboRegistry == null)
			{
				throw new ArgumentNullException("pboRegistry");
			}
			this._pboRegistry = pboRegistry;
			this._bisignRegistry = bisignRegistry;
			this._rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
		}

		/// <summary>
		/// The result starts as "at least one PBO was processed" and is ANDed with each signature
		/// check. For example, one PBO with a valid signature plus one unsigned PBO gives true,
		/// because unsigned PBOs add no checks. A folder with no readable PBO gives false. force
		/// re-reads hashes even when the registry already has them.
		/// </summary>
		public bool RecalculateSignature(ExtensionInfo extension, bool force = false)
		{
			if (extension.FileSystemObject == null) { return false; }

			// A direct cast, so a FileSystemObject that is not a DirectoryInfo throws
			// InvalidCastException here.
			DirectoryInfo fsObject = (DirectoryInfo)extension.FileSystemObject;

			if (fsObject.Exists == false) return false;
			string addonsFolder = Path.Combine(fsObject.FullName, "Addons");
			if (Directory.Exists(addonsFolder) == false) return false;
			DirectoryInfo dir = new DirectoryInfo(addonsFolder);

			// Both .pbo and .ebo files are hashed and checked in the same way.
			var pboList = dir.GetFiles("*.pbo").Concat(dir.GetFiles("*.ebo")).ToHashSet();
			var bisigns = dir.GetFiles("*.bisign").ToHashSet();
			List<Utils.GameData.PboMetaData> processedPbos = new List<Utils.GameData.PboMetaData>();
			bool result = true;

			foreach (var filename in pboList)
			{
				Utils.GameData.PboMetaData pboMetadata = this._pboRegistry.Get(filename);

				if (pboMetadata == null || force)
				{
					try
					{
						Logger.InfoFormat("PBO cache miss {0}", filename);
						byte[] hash = GetHashFromPbo(filename.FullName);
						pboMetadata = new Utils.GameData.PboMetaData(filename.FullName, hash, filename.LastWriteTimeUtc, filename.Length);
						this._pboRegistry.Add(pboMetadata);
					}
					catch (Exception e)
					{
						Logger.Warn(e);
						// A PBO that fails to hash is skipped entirely. It never enters
						// processedPbos, so it has no effect on the result.
						continue;
					}
				}

				processedPbos.Add(pboMetadata);

				// The case-insensitive path match keeps repeated runs from adding the same file
				// twice.
				if (extension.Files.Any(t => String.Equals(t.FileName, filename.FullName, StringComparison.InvariantCultureIgnoreCase)) == false)
				{
					extension.Files.Add(pboMetadata);
				}

				// A bisign belongs to this PBO when its path begins with the PBO path plus a dot;
				// for example, "x.pbo.k.bisign" belongs to "x.pbo".
				foreach (var sign in bisigns.Where(t => t.FullName.StartsWith(filename.FullName + ".", StringComparison.InvariantCultureIgnoreCase)))
				{
					try
					{
						var bisignMeta = this._bisignRegistry.Get(sign.FullName);
						Utils.GameData.BiSignature signature;
						if (bisignMeta != null)
						{
							signature = new Utils.GameData.BiSignature(bisignMeta.KeyName, bisignMeta.KeyData, bisignMeta.SignatureData);
						}
						else
						{
							signature = Utils.GameData.BiSignature.FromFile(sign.FullName);
							this._bisignRegistry.Add(new Utils.GameData.BisignMetadata(sign.FullName, sign.LastWriteTimeUtc, sign.Length, signature.KeyName, signature.PublicKey, signature.Signature2));
						}

						pboMetadata.Signatures.Add(signature);
					}
					catch (Exception e)
					{
						Logger.Warn(e);
					}
				}
			}

			result = processedPbos.Any();
			// Sorted by file name so that verification and key collection run in a fixed order.
			foreach (var pbo in processedPbos.OrderBy(t => t.FileName))
			{
				foreach (var signature in pbo.Signatures)
				{
					try
					{
						this._rsa.ImportCspBlob(signature.PublicKey);

						bool verified = this._rsa.VerifyHash(pbo.Hash, HashFunctionName, signature.Signature2);
					
						if (verified)
						{
							pbo.MatchingKeys.Add(new Utils.GameData.BiKey(signature.KeyName, signature.PublicKey));
						}
						// &= lets one failed signature make the result false while the rest are
						// still checked and their matching keys still collected.
						result &= verified;
					}
					catch (Exception e)
					{
						// A key that can't be imported or a malformed signature counts as a failed
						// verification.
						result = false;
						Logger.Warn(e);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// The file is not hashed here: the value is simply its last 20 bytes. On a file shorter
		/// than 20 bytes, Seek throws, and the caller logs the error and skips that PBO.
		/// </summary>
		private static byte[] GetHashFromPbo(string filename)
		{
			byte[] hash = new byte[20];
			// FileShare.ReadWrite lets other processes keep the file open for writing while it is
			// read.
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				fs.Seek(-20, SeekOrigin.End);
				fs.Read(hash, 0, 20);
			}

			return hash;
		}
	}
	
	public class DependencyDetectionResult
	{
		public List<DependencyNode> MissingNodes { get; private set; }
		public List<IAddonIdentifier> AvailableForLoad { get; private set; }
		public ISet<DependencyNode> AllDependencies { get; private set; }

		public DependencyDetectionResult(List<DependencyNode> missingNodes, List<IAddonIdentifier> availableForLoad, ISet<DependencyNode> allDependencies)
		{
			this.MissingNodes = missingNodes;
			this.AvailableForLoad = availableForLoad;
			this.AllDependencies = allDependencies;
		}
	}

	public class ListProcessingResult
	{
		private IEnumerable<ExtensionInfo> _removedAddons = Enumerable.Empty<ExtensionInfo>();
		public virtual IEnumerable<ExtensionInfo> RemovedAddons
		{
			get { return _removedAddons; }
			set { _removedAddons = value; }
		}

		private IEnumerable<SteamFileInfo> _updatedAddons = Enumerable.Empty<SteamFileInfo>();
		public virtual IEnumerable<SteamFileInfo> UpdatedAddons
		{
			get { return _updatedAddons; }
			set { _updatedAddons = value; }
		}

		private IEnumerable<SteamFileInfo> _addedAddons = Enumerable.Empty<SteamFileInfo>();
		public virtual IEnumerable<SteamFileInfo> AddedAddons
		{
			get { return _addedAddons; }
			set { _addedAddons = value; }
		}

		public bool HasChanges
		{
			// Updated entries count only when there are more of them than unchanged ones. For
			// example, 5 updated with 5 unchanged adds nothing, while 6 updated with 5 unchanged
			// is a change.
			get { return _addedAddons.Any() || _removedAddons.Any() || _updatedAddons.Count() - _unchangedAddons.Count() > 0; }
		}

		private IEnumerable<SteamFileInfo> _unchangedAddons = Enumerable.Empty<SteamFileInfo>();
		public IEnumerable<SteamFileInfo> UnchangedAddons
		{
			get { return _unchangedAddons; }
			set { _unchangedAddons = value; }
		}
	}

	public class InsituUgcModSynchronizationStrategy : IModFolderSynchronizationStrategy
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		private readonly string _appDataFolder;
		private readonly string _gameRootFolder;

		private readonly IFileSystemServicesContainer _fsContainer;
		private readonly string _modFolder;

		public InsituUgcModSynchronizationStrategy(IFileSystemServicesContainer fsContainer, string modFolder, string appDataFolder, string gameRootFolder)
		{
			this._fsContainer = fsContainer;
			this._modFolder = modFolder;
			this._appDataFolder = appDataFolder;
			this._gameRootFolder = gameRootFolder;
		}

		/// <summary>
		/// Uses the extension's existing directory when it has one; otherwise builds a path from
		/// DisplayName under the mod folder.
		/// </summary>
		private string ModDestinationPath(ExtensionInfo extension)
		{
			return extension.FileSystemObject is DirectoryInfo
				? extension.FileSystemObject.As<DirectoryInfo>().FullName
				: Launcher.Steam.SteamDownloadManagerExtensions.CombineDirSteamAddonDownloadPath(extension.DisplayName, _modFolder);
		}

		/// <summary>
		/// Returns true, meaning a sync is needed, when the meta.cpp timestamp differs from the
		/// stored publish timestamp, the extension is not installed or has no file-system object,
		/// there is no game root, or the junction (NTFS) or direct path (other file systems)
		/// doesn't match.
		/// </summary>
		public bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam)
		{
			SteamStorageInfo si = (SteamStorageInfo)extension.StorageInfo;
			string junctionPath;

			try
			{
				var metaCppPath = Path.Combine(installDirectoryBySteam, "meta.cpp");
				// When meta.cpp is missing or can't be read, the timestamp test is skipped and the
				// path checks below decide.
				if (File.Exists(metaCppPath))
				{
					var metacpp = new Utils.GameData.MetaCppReader().Load(metaCppPath);
					if (metacpp.Timestamp != si.PublishTimestamp)
					{
						return true;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}

			if (extension.IsInstalled && extension.FileSystemObject != null)
			{
				// Without a game root no junction can be checked, so a sync is always reported.
				if (_gameRootFolder == null) return true;

				junctionPath = SteamExtensionStorage.InnerSyncHelper.GetModJunctionPath(extension, _gameRootFolder);

				if (FileSystemUtils.IsNtfs(_gameRootFolder))
				{
					if (Junctions.Exists(junctionPath) == false) return true;
					string junctionTarget = Junctions.GetTarget(junctionPath);

					string fsObjectPath = extension.FileSystemObject.FullName.NormalizePath();
					string junctionPath2 = junctionPath.NormalizePath();

					// On NTFS the extension must point at the junction itself, and the junction
					// must target the Steam install directory.
					if (string.Equals(fsObjectPath, junctionPath2, StringComparison.InvariantCultureIgnoreCase) == false || 
						string.Equals(junctionTarget, installDirectoryBySteam, StringComparison.InvariantCultureIgnoreCase) == false)
					{
						return true;
					}
				}
				else
				{
					// Without NTFS the extension is expected to point straight at the Steam
					// directory, which is the same path CreateJunctionOrFallback hands out.
					string fsObjectPath = extension.FileSystemObject.FullName.NormalizePath();
					string dirPath = installDirectoryBySteam.NormalizePath();
					if (string.Equals(fsObjectPath, dirPath, StringComparison.InvariantCultureIgnoreCase) == false)	
					{
						return true;
					}
				}
			}
			else
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Order: remove any old in-game copy, refresh the mod-folder junction, then link under the
		/// game root, store the publish timestamp, mark the mod in-situ, repoint the extension,
		/// recompute its size and read its name. With no game root it stops after the first two
		/// steps and returns false.
		/// </summary>
		public bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam)
		{
			bool copy = false;
			bool inSitu = false;

			SteamStorageInfo ssi = (SteamStorageInfo)extension.StorageInfo;
			copy = ssi.ModCustomizationEnabled;
			inSitu = ssi.InSitu;

			string modDestinationPath = ModDestinationPath(extension);


			// remove legacy in game mod copies
			RemoveLegacyModCopy(extension, installDirectoryBySteam, copy, inSitu, modDestinationPath);



			// update junctions
			bool gameFolderNtfs = FileSystemUtils.IsNtfs(installDirectoryBySteam);
			// The mod-folder junction is made only when both the Steam directory and the mod
			// folder are on NTFS.
			bool modFolderNtfs = FileSystemUtils.IsNtfs(_modFolder);

			bool legacyFolderNtfs = gameFolderNtfs && modFolderNtfs;

			if (legacyFolderNtfs)
			{
				SteamExtensionStorage.InnerSyncHelper.UpdateJunction(extension, installDirectoryBySteam, _modFolder);
			}
			else
			{
				Logger.Info("Target drive or drive with legacy mods is not NTFS. The legacy junction point can't be created.");
			}


			if (_gameRootFolder == null) return false;

			var junctionPath = CreateJunctionOrFallback(extension, installDirectoryBySteam);

			UpdateInfoFromMetaCpp(ssi, installDirectoryBySteam);
			// Once InSitu is true, later calls skip RemoveLegacyModCopy, since that method
			// requires inSitu to be false.
			ssi.InSitu = true;

			extension.SetFileSystemObject(junctionPath);
			// The size is 0 when there is no file-system object or when the size can't be read.
			extension.FileSystemSpaceRequired = extension.FileSystemObject != null ? FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject).GetValueOrDefault() : 0L;

			UpdateInfoFromModCpp(extension, installDirectoryBySteam);

			return true;
		}

		/// <summary>
		/// Returns the junction path from UpdateJunction when both the Steam directory and the game
		/// root are on NTFS; otherwise it returns the Steam directory itself.
		/// </summary>
		private string CreateJunctionOrFallback(ExtensionInfo extension, string installDirectoryBySteam)
		{
			bool gameFolderNtfs = FileSystemUtils.IsNtfs(installDirectoryBySteam);
			bool gameRootFolderNtfs = FileSystemUtils.IsNtfs(this._gameRootFolder);

			string junctionPath;
			if (gameFolderNtfs && gameRootFolderNtfs)
			{
				junctionPath = SteamExtensionStorage.InnerSyncHelper.UpdateJunction(extension, installDirectoryBySteam, this._gameRootFolder);
			}
			else
			{
				Logger.Info("Target drive is not NTFS. Passing the full path to Steam cache instead of junction.");
				junctionPath = installDirectoryBySteam;
			}

			return junctionPath;
		}

		private static void UpdateInfoFromModCpp(ExtensionInfo extension, string destination)
		{
			try
			{
				if (File.Exists(Path.Combine(destination, "mod.cpp")))
				{
					// The name is updated only when mod.cpp exists; any failure is logged and
					// leaves the old name in place.
					extension.ModMetadataName = ExtensionFactory.GetModNameFromPath(destination);
				}	
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}
		}

		private static void UpdateInfoFromMetaCpp(SteamStorageInfo ssi, string destination)
		{
			string metaCppPath = Path.Combine(destination, "meta.cpp");
			if (File.Exists(metaCppPath))
			{
				try
				{
					Utils.GameData.MetaCppV1 metacpp = new Utils.GameData.MetaCppReader().Load(metaCppPath);
					ssi.PublishTimestamp = metacpp.Timestamp;
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			}
		}

		/// <summary>
		/// Acts only for mods with customization off and not yet in-situ, whose separate copy still
		/// exists somewhere other than the Steam directory.
		/// </summary>
		private static void RemoveLegacyModCopy(ExtensionInfo extension, string destination, bool copy, bool inSitu, string modDestinationPath)
		{
			if (copy == false && inSitu == false && Directory.Exists(modDestinationPath) &&
				string.Equals(modDestinationPath, destination, StringComparison.InvariantCultureIgnoreCase) == false)
			{
				var dirInfo = new DirectoryInfo(modDestinationPath);

				Logger.InfoFormat("Deleting in-game mod data, switching to Steam Workshop Cache data. (path: '{0}')",
					modDestinationPath);
				// When the Steam cache folder is missing or empty, the old copy's contents are
				// first moved into it so the mod data survives the delete below.
				if (Directory.Exists(destination) == false || Directory.EnumerateFileSystemEntries(destination).Any() == false)
				{
					Logger.WarnFormat(
						"Steam Workshop Cache data not found for '{0}' in '{1}. Restoring from in game mod data.",
						extension.Identifier, destination);

					try
					{
						Directory.CreateDirectory(destination);

						foreach (var subdir in Directory.GetDirectories(modDestinationPath, "*", SearchOption.AllDirectories))
						{
							// Recreates each subdirectory under the destination by swapping the
							// source folder for the destination in the path text.
							Directory.CreateDirectory(subdir.Replace(modDestinationPath, destination));
						}

						foreach (var file in Directory.GetFiles(modDestinationPath, "*.*", SearchOption.AllDirectories))
						{
							var destFile = file.Replace(modDestinationPath, destination);
							// Files on the same drive root are moved; files on another root are
							// copied and then the source is deleted.
							if (string.Equals(Path.GetPathRoot(file), Path.GetPathRoot(destFile), StringComparison.InvariantCultureIgnoreCase))
							{
								File.Move(file, destFile);
							}
							else
							{
								File.Copy(file, destFile);
								File.Delete(file);
							}
						}
					}
					catch (Exception e)
					{
						Logger.Warn(e);
						// If restoring fails, the method returns before the delete, so the old
						// copy stays in place.
						return;
					}
				}

				// Deletes only a real directory: a reparse point such as a junction, or a path
				// inside the workshop cache, is left alone.
				if (dirInfo.Attributes.HasFlag(FileAttributes.ReparsePoint) == false && WorkshopCacheHelper.IsPathInWorkshopCache(modDestinationPath) == false)
				{
					Directory.Delete(modDestinationPath, true);
				}
			}
		}
	}
}
