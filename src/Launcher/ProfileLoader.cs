/*
 * Collects the names of DayZ profiles from profile files on disk, and raises ProfileListChanged
 * when such files appear, disappear or are renamed. LoadAllProfiles uses Settings.Default.Profiles
 * to choose what to scan: the custom folder when that setting is on, otherwise two fixed folders
 * under the user's Documents folder. Two FileSystemWatchers drive the notifications. Initialize
 * sets both up, and assigning CustomProfileFolder retargets the custom-folder watcher. Events are
 * passed through the injected UI context, so subscribers run there rather than on the watcher's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Launcher.Properties;
using Utils;
using Utils.Threading;
using Utils.Web;

namespace Launcher
{
  internal class ProfileLoader : IProfileLoader
  {
    private static readonly ILog Logger = LogManager.GetLogger(typeof (ProfileLoader));
    private readonly IContext _uiContext;
    private FileSystemWatcher _dayzOtherProfileFolderWatcher;
    private FileSystemWatcher _dayzUserProfileFolderWatcher;
    /// <summary>
    /// Null until set. InitializeUserProfilesFolderWatcher treats null like a missing folder,
    /// because Directory.Exists returns false for it.
    /// </summary>
    private string _customProfileFolder;

    public event EventHandler ProfileListChanged;

    public string CustomProfileFolder
    {
      get { return _customProfileFolder; }
      set
      {
        _customProfileFolder = value;
        InitializeUserProfilesFolderWatcher();
      }
    }

    public ProfileLoader([NotNull] IContext uiContext)
    {
      if (uiContext == null) throw new ArgumentNullException("uiContext");
      _uiContext = uiContext;
    }

    protected virtual void OnProfileListChanged()
    {
      // FileSystemWatcher raises its events on a thread-pool thread, and going through _uiContext
      // lets handlers touch UI-bound state. The null check runs inside the invoked delegate, so it
      // sees the subscribers present when the delegate runs.
      _uiContext.Invoke(() => { if (ProfileListChanged != null) ProfileListChanged(this, EventArgs.Empty); });
    }

    public IEnumerable<string> LoadAllProfiles()
    {
      IList<string> profiles = new List<string>();

      if (Settings.Default.Profiles)
      {
        string strLocation = _customProfileFolder;
        if (!string.IsNullOrWhiteSpace(strLocation))
        {
          string customProfilesFolder = Path.GetFullPath(strLocation);

          if (Directory.Exists(customProfilesFolder))
            LoadProfiles(profiles, customProfilesFolder);
        }
      }
      else
      {
        LoadProfiles(profiles,
          Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "DayZ");
        LoadProfiles(profiles,
          Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
          "DayZ - Other Profiles");
      }

      // Sorted with the default string comparer, which is culture-sensitive. Duplicates were
      // already dropped in LoadProfiles.
      return profiles.OrderBy(t => t).ToList();
    }

    private void LoadProfiles(IList<string> profiles, string dir)
    {
      if (!Directory.Exists(dir))
      {
        Logger.WarnFormat("DayZ profiles dir does not exists");
        return;
      }

      try
      {
        // Searches subfolders as well, so a profile file at any depth counts.
        foreach (string file in Directory.EnumerateFiles(dir, "*.DayZProfile",
          SearchOption.AllDirectories))
        {
          string profileName = Path.GetFileNameWithoutExtension(file);

          if (profileName != null)
          {
            // Keeps only the text before the first dot. For Name.vars.DayZProfile,
            // GetFileNameWithoutExtension gives Name.vars and this cut gives Name.
            int index = profileName.IndexOf('.');
            if (index >= 0)
              profileName = profileName.Substring(0, index);

            // Decodes percent-escapes, so a file named A%20B.DayZProfile yields "A B". The
            // Contains check is case-sensitive, so names that differ only in case are both kept.
            profileName = WebUtility.UrlDecode(profileName);
            if (profileName != null && !profiles.Contains(profileName))
              profiles.Add(profileName);
          }
        }
      }
      catch (Exception ex)
      {
        // Names added before the failure stay in the list, so a folder that fails part way through
        // gives a partial result rather than none.
        Logger.WarnFormat("Profile loader can't access profile folder or its files: '{0}'", dir);
        Logger.Warn(ex);
      }
    }

    public void Initialize()
    {
      InitializeOtherProfilesFolderWatcher();
      InitializeUserProfilesFolderWatcher();
    }


    private void InitializeOtherProfilesFolderWatcher()
    {
      // If the folder does not exist yet, no watcher is made. A later call creates one once the
      // folder exists; after that, calls return here at once.
      if (_dayzOtherProfileFolderWatcher != null)
        return;

      string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
        "DayZ - Other Profiles");

      if (!Directory.Exists(folder))
        return;

      _dayzOtherProfileFolderWatcher = new FileSystemWatcher(folder)
      {
        IncludeSubdirectories = true,
        EnableRaisingEvents = true,
        Filter = "*.DayZProfile",
        NotifyFilter = NotifyFilters.FileName
      };
      // NotifyFilters.FileName reports only creations, deletions and renames. Edits to a profile's
      // contents cannot change the name list, so no Changed handler is attached.
      _dayzOtherProfileFolderWatcher.Created += ProfileFileChangedHandle;
      _dayzOtherProfileFolderWatcher.Deleted += ProfileFileChangedHandle;
      _dayzOtherProfileFolderWatcher.Renamed += ProfileFileChangedHandle;
    }

    public void InitializeUserProfilesFolderWatcher()
    {
      if (_dayzUserProfileFolderWatcher == null)
      {
        if (!Directory.Exists(_customProfileFolder))
          return;

        // Events are enabled only when Settings.Default.Profiles is on, the same mode in which
        // LoadAllProfiles reads this folder.
        _dayzUserProfileFolderWatcher = new FileSystemWatcher(_customProfileFolder)
        {
          IncludeSubdirectories = true,
          EnableRaisingEvents = Settings.Default.Profiles,
          Filter = "*.DayZProfile",
          NotifyFilter = NotifyFilters.FileName
        };
        _dayzUserProfileFolderWatcher.Created += ProfileFileChangedHandle;
        _dayzUserProfileFolderWatcher.Deleted += ProfileFileChangedHandle;
        _dayzUserProfileFolderWatcher.Renamed += ProfileFileChangedHandle;
      }
      else
      {
        // When the new folder does not exist, the watcher is kept but silenced, so a later valid
        // folder reuses it.
        if (Directory.Exists(_customProfileFolder))
        {
          _dayzUserProfileFolderWatcher.Path = _customProfileFolder;
          _dayzUserProfileFolderWatcher.EnableRaisingEvents = Settings.Default.Profiles;
        }
        else
          _dayzUserProfileFolderWatcher.EnableRaisingEvents = false;
      }

    }

    private void ProfileFileChangedHandle(object sender, FileSystemEventArgs fileSystemEventArgs)
    {
      OnProfileListChanged();
    }
  }
}
