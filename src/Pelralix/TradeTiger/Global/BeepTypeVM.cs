/*
 * Holds the list of selectable beep types for the sound settings, which the constructor fills and
 * exposes through a notifying property and a getter method.
 */
using System;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class BeepTypeVM : Notifier
    {
        ObservableCollection<SoundBeepType> beeptype;

        /// <summary>
        /// Fills three entries, all unchecked, in the order Normal, Critical, Not_Critical; each
        /// ModuleName is the enum member's name as given by ToString.
        /// </summary>
        public BeepTypeVM()
        {
            BeepType = new ObservableCollection<SoundBeepType>();
            BeepType.Add(new SoundBeepType() { IsChecked = false, ModuleName = Operations.BeepType.Normal.ToString() });
            BeepType.Add(new SoundBeepType() { IsChecked = false, ModuleName = Operations.BeepType.Critical.ToString() });
            BeepType.Add(new SoundBeepType() { IsChecked = false, ModuleName = Operations.BeepType.Not_Critical.ToString() });
        }

        /// <summary>
        /// The beep type choices filled by the constructor.
        /// </summary>
        public ObservableCollection<SoundBeepType> GetBeepTypeInitialized()
        {
            // Returns the same collection object held by BeepType, so a caller's changes to it
            // also show through BeepType.
            return BeepType;
        }

        public ObservableCollection<SoundBeepType> BeepType
        {
            get
            {
                return beeptype;
            }
            set
            {
                NotifyPropertyChanged("BeepType", ref beeptype, value);
            }
        }
    }
}
