/*
 * Browse-for-file parameter built on FileSystemValueParameter: the template's PART_BrowseForFile
 * button opens an open-file dialog filtered by Filter and writes the chosen file back to
 * ParamValue. The dialog's starting folder comes from GetPathToOpenOn when UseLastBasePath is set
 * and that yields a folder, and otherwise from BasePath when that folder exists. The chosen path
 * is optionally trimmed and made relative to RelativeToPath. It then either replaces the value or
 * is appended to the separated list. Dialog failures are logged rather than thrown.
 */
using System;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Utils;
using Launcher;
using log4net;

using SharedResources;

namespace CustomControls
{
    public class FileValueParameter : FileSystemValueParameter
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(FileValueParameter), new PropertyMetadata(default(string)));

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the parameter allows the value contain multiple files
        /// </summary>
        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public bool AllowsMultipleFiles
        {
            // Public alias for the base AllowMultipleItems, so GetLastValue and GetValues see the
            // same setting as the browse handler.
            get { return AllowMultipleItems; }
            set { AllowMultipleItems = value; }
        }

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public string FileSeparator
        {
            // Alias of ItemSeparator, which GetValues splits on and ButtonOnClick joins with.
            get { return ItemSeparator; }
            set { ItemSeparator = value; }
        }

        /// <summary>
        /// Registered on FileValueParameter itself, separate from FolderValueParameter's property
        /// of the same name.
        /// </summary>
        public static readonly DependencyProperty BasePathProperty = DependencyProperty.Register("BasePath", typeof(string), typeof(FileValueParameter), new PropertyMetadata(default(string)));

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public string BasePath
        {
            get { return (string)GetValue(BasePathProperty); }
            set { SetValue(BasePathProperty, value); }
        }

        public static readonly DependencyProperty RootPathProperty = DependencyProperty.Register("RootPath", typeof(string), typeof(FileValueParameter), new PropertyMetadata(default(string)));

        public string RootPath
        {
            get { return (string)GetValue(RootPathProperty); }
            set { SetValue(RootPathProperty, value); }
        }

        /// <summary>
        /// This will only applied if the directory exists.
        /// If no path is given the last element of the param value will be used. (You can extend '<see cref="CustomControls.FileSystemValueParameter.GetLastValue"/>')
        /// </summary>
        public bool UseLastBasePath
        {
            get;
            set;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The browse button is optional; a template without PART_BrowseForFile simply gets no
            // dialog.
            var btn = GetTemplateChild("PART_BrowseForFile") as Button;

            if (btn != null)
            {
                btn.Click += ButtonOnClick;
            }
        }

        /// <summary>
        /// Returns BasePath, possibly null, when the last value is blank. Otherwise it returns the
        /// folder of that value as an existing file, resolving it against BasePath when relative. A
        /// value naming a folder, a missing file, or a relative value with no BasePath yields null,
        /// which makes ButtonOnClick fall back to BasePath.
        /// </summary>
        public virtual string GetPathToOpenOn()
        {
            var path = GetLastValue();

            if (string.IsNullOrWhiteSpace(path))
            {
                return BasePath;
            }

            if (Path.IsPathRooted(path))
            {
                var combinedCheckFile = new FileInfo(path);
                if (combinedCheckFile.Exists && combinedCheckFile.Directory != null && combinedCheckFile.Directory.Exists)
                {
                    return combinedCheckFile.DirectoryName;
                }
                return null;
            }

            if (BasePath == null)
            {
                return null;
            }

            var combinedFile = new FileInfo(Path.Combine(BasePath, path));
            if (combinedFile.Exists && combinedFile.Directory != null && combinedFile.Directory.Exists)
            {
                return combinedFile.DirectoryName;
            }
            return null;
        }


        private void ButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            try
            {
                // CheckFileExists makes the dialog accept only files that already exist.
                var openfileDialog = new OpenFileDialog { Filter = Filter, CheckFileExists = true };

                // A usable last path wins. Otherwise BasePath is used only when that folder
                // exists; failing both, no InitialDirectory is set.
                if (UseLastBasePath && GetPathToOpenOn() != null)
                {
                    openfileDialog.InitialDirectory = GetPathToOpenOn();
                }
                else if (!string.IsNullOrWhiteSpace(BasePath) && Directory.Exists(BasePath))
                {
                    openfileDialog.InitialDirectory = BasePath;
                }

                if (openfileDialog.ShowDialog() == true)
                {
                    var path = openfileDialog.FileName ?? "";

                    if (TrimWhitespaceAroundSeparator)
                    {
                        path = path.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(RelativeToPath))
                    {
                        // A backslash is appended so MakeRelativePath treats RelativeToPath as a
                        // folder: C:\Game with C:\Game\cfg\a.cfg gives cfg/a.cfg.
                        path = MakeRelativePath(RelativeToPath.TrimEnd('\\') + "\\", path);
                    }

                    if (!AllowsMultipleFiles) {
                        ParamValue = path;
                    } else {
                        // The new path is appended only if no entry equals it exactly, case
                        // included, and the list is rejoined with FileSeparator. For example,
                        // "a.cfg" plus b.cfg with ";" gives "a.cfg;b.cfg".
                        var pathList = GetValues();
                        if (!pathList.Contains(path)) pathList.Add(path);
                        ParamValue = string.Join(FileSeparator, pathList);
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                Logger.Warn(comex);
                // Only this one COM error code also shows the UnableToDisplayCommonDialog system
                // message; other COM errors are only logged as warnings.
                if (comex.ErrorCode == unchecked((int)0x80040111))
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.UnableToDisplayCommonDialog);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged as an error and not rethrown.
                Logger.Error(ex);
            }
        }
    }
}
