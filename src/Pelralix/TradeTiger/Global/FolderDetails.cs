/*
 * Models one node of a file and folder tree for WPF binding, each node holding a path, a
 * file-or-directory flag and its parent. Children are read from disk the first time either child
 * collection is read, and then cached. Setting a check value pushes it down to children already
 * loaded, and each change then walks up through ValidateCheckBoxStatus, so every ancestor shows
 * checked, unchecked or indeterminate. One static search string, shared by all nodes, decides
 * which nodes are visible.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.IO;
    using System.Linq;
    using System.ComponentModel;
    using System.Collections.ObjectModel;

    public class FolderDetails : INotifyPropertyChanged
    {
        public FolderDetails(string dirPath, bool isDirectory, FolderDetails parent = null)
        {
            FolderPath = dirPath;
            Parent = parent;
            IsDirectory = isDirectory;
            _isChecked = false;
        }

        /// <summary>
        /// Shared by every node, so changing it affects the visibility of the whole tree. Nothing
        /// here raises a change notice when it changes.
        /// </summary>
        public static string SearchText = string.Empty;

        public string DisplayName
        {
            // Files drop their extension, so "Quotes.txt" shows as "Quotes", while directory names
            // keep any dot suffix.
            get { return IsDirectory ? Name : Path.GetFileNameWithoutExtension(Name); }
        }
        public string Name
        {
            get { return Path.GetFileName(FolderPath); }
        }
        public string FolderPath { get; set; }
        public bool IsSelected { get; set; }
        public bool IsExpanded { get; set; }
        public System.Windows.Visibility IsVisible
        {
            // A node is visible when there is no search text, when its lowercased display name
            // contains the search text, or when it has no parent, so root nodes never collapse.
            get {return (SearchText == "" || (this.DisplayName.ToLower().Contains(SearchText) || this.Parent == null)) 
                    ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }        
        
        }
        public bool IsDirectory { get; set; }
        public string Description { get; set; }
        public FolderDetails Parent { get; set; }

        private bool? _isChecked;
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                // These are the backing fields, not the properties, so children that were never
                // loaded are not read from disk just to be checked.
                if (_ChildDetails != null)
                {
                    foreach (var child in _ChildDetails)
                    {
                        // Each child's setter calls back into this node's ValidateCheckBoxStatus.
                        // Once the last child is set, this node's stored value again matches the
                        // value given.
                        child.IsChecked = value;
                    }
                }
                if (_childrenDetailsL1 != null)
                {
                    foreach (var child in _childrenDetailsL1)
                    {
                        child.IsChecked = value;
                    }
                }
                // Ancestors are recomputed after the subtree is updated, so they see the final
                // child states.
                if (Parent != null)
                    Parent.ValidateCheckBoxStatus();
            }
        }

        /// <summary>
        /// Recomputes this node's check state from its loaded children and then repeats the step at
        /// each ancestor up to the root. A node with neither collection loaded is left unchanged,
        /// and so are its ancestors.
        /// </summary>
        public void ValidateCheckBoxStatus()
        {
            if (_ChildDetails != null || _childrenDetailsL1 != null)
            {
                var children = (_ChildDetails ?? Enumerable.Empty<FolderDetails>()).Concat(_childrenDetailsL1 ?? Enumerable.Empty<FolderDetails>()).ToList();
                // All children true gives true; else any true or null gives null (indeterminate);
                // else false. Example: two true and one false gives null. A loaded but empty child
                // list gives true, because a count of zero equals zero.
                if (children.Count(x => true == x.IsChecked) == children.Count)
                    _isChecked = true;
                else if (children.Any(x => null == x.IsChecked || true == x.IsChecked))
                    _isChecked = null;
                else
                    _isChecked = false;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));

                if (Parent != null)
                    Parent.ValidateCheckBoxStatus();
            }
        }

        ObservableCollection<FolderDetails> _childrenDetailsL1;
        public ObservableCollection<FolderDetails> ChildrenDetailsL1
        {
            get
            {
                if (null != _childrenDetailsL1)
                    return _childrenDetailsL1;

                _childrenDetailsL1 = new ObservableCollection<FolderDetails>();

                // Only nodes with these two names list first-level children; every other node gets
                // an empty collection.
                if (Name == "USER_LIST" || Name.ToLower() == DirectoryCommon.GetAllUserPathData())
                {

                    DirectoryInfo directoryInfo = new DirectoryInfo(this.FolderPath);
                    foreach (var dir in directoryInfo.GetDirectories())
                    {
                        // A subdirectory is listed only if the Troubleshoot checks accept its name
                        // and it holds at least one file or subdirectory.
                        if (Troubleshoot.FeatureList.Contains(dir.Name))
                        {
                            if (Troubleshoot.HasRights(dir.Name))
                            {
                                if (Directory.GetFiles(dir.FullName).Count() > 0 || Directory.GetDirectories(dir.FullName).Count() > 0)
                                {
                                    var childrenDetailsL1 = new FolderDetails(dir.FullName, true, this);
                                    _childrenDetailsL1.Add(childrenDetailsL1);
                                }
                            }

                        }
                    }
                    return _childrenDetailsL1;
                }

                return _childrenDetailsL1 = new ObservableCollection<FolderDetails>();
            }
        }

        ObservableCollection<FolderDetails> _ChildDetails;
        public ObservableCollection<FolderDetails> ChildrenDetailsL2
        {
            get
            {
                if (null != _ChildDetails)
                    return _ChildDetails;

                _ChildDetails = new ObservableCollection<FolderDetails>();
                // Files get an empty list. The two special names get at most one file child, taken
                // from a fixed location rather than from this folder.
                if (IsDirectory)
                {
                    if (Name == "USER_LIST")
                    {
                        if (File.Exists(Path.Combine(Constants.AllUsersPath, "USER_LIST")))
                        {
                            var selectAppData = new FolderDetails(Path.Combine(Constants.AllUsersPath, "USER_LIST"), false, this);
                            _ChildDetails.Add(selectAppData);
                        }
                    }
                    else if (Name.ToLower() == DirectoryCommon.GetAllUserPathData())
                    {
                        if (File.Exists(Path.Combine(DirectoryCommon.GetLoggedUserPath(), DirectoryCommon.GetAllUserPathData())))
                        {
                            var selectAppData = new FolderDetails(Path.Combine(DirectoryCommon.GetLoggedUserPath(), DirectoryCommon.GetAllUserPathData()), false, this);
                            _ChildDetails.Add(selectAppData);
                        }
                    }
                    else
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(this.FolderPath);

                        // Subdirectories are added before files, so folders come first in the
                        // list.
                        foreach (var dir in directoryInfo.GetDirectories())
                        {
                            var childrenDetailsL1 = new FolderDetails(dir.FullName, true, this);
                            _ChildDetails.Add(childrenDetailsL1);
                        }

                        foreach (var file in directoryInfo.GetFiles())
                        {
                            // These two file names are left out only inside folders with these
                            // exact names, and the comparison is case-sensitive.
                            if (Name == "Config")
                            {
                                if (file.Name == "VoiceCommandInstructions.txt")
                                    continue;
                            }
                            if (Name == "StockView")
                            {
                                if (file.Name == "CommonlyTop20.txt")
                                    continue;
                            }
                            var childrenDetailsL2 = new FolderDetails(file.FullName, false, this);
                            _ChildDetails.Add(childrenDetailsL2);
                        }
                    }

                }
                return _ChildDetails;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
