using System.ComponentModel;
namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// This class will use to Create the instance of the SS_ToolsModel class.
    /// </summary>
    public class SS_ToolsModel : INotifyPropertyChanged, ISearchResult
    {
        /// <summary>
        /// Property Changed event occures whenever the property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To get the tools's name.
        /// </summary>
        private string toolsName;

        /// <summary>
        /// To get the tools's name.
        /// </summary>
        public string ToolsName
        {
            // ToolsName notifies only on a real change; a null-to-null or same-text set raises
            // nothing.
            get { return toolsName; }
            set
            {
                if (toolsName != value)
                {
                    toolsName = value;
                    OnPropertyChanged("ToolsName");
                }
            }
        }

        /// <summary>
        /// To get or set SmartSearch Module Type.
        /// </summary>
        private SS_Modules module;

        /// <summary>
        /// To get or set SmartSearch Module Type.
        /// </summary>
        public SS_Modules Module
        {
            get { return module; }
            set
            {
                // Enum comparison so re-setting the same module raises no notification.
                if (module != value)
                {
                    module = value;
                    OnPropertyChanged("Module");
                }
            }
        }

        /// <summary>
        /// Selection flag
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// To get or set the Flag whether the record is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Raises IsSelected on every set, including repeats of the same value.
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// To get or set Index Manage
        /// </summary>
        private int actionIndex;

        /// <summary>
        /// To get or set Index Manage
        /// </summary>
        public int ActionIndex
        {
            get { return actionIndex; }
            set
            {
                // This setter stores the index without raising PropertyChanged, so a binding on
                // ActionIndex keeps its first value.
                actionIndex = value;
            }
        }

        /// <summary>
        /// This function is used to raise the propery changed event.
        /// </summary>
        /// <param name="PName"></param>
        public void OnPropertyChanged(string PName)
        {
            // Passes this model as the sender so listeners can tell which row changed.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }
    }
}
