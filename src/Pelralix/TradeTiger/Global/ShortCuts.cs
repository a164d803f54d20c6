using System;
using System.Windows.Input;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One keyboard shortcut binding. Every setter raises PropertyChanged so that grids bound to it
    /// refresh.
    /// </summary>
    [Serializable]
    public class ShortCuts : INotifyPropertyChanged
    {
        /// <summary>
        /// Event caption name of this short cut
        /// </summary>
        private string eventCaption;
        /// <summary>
        /// Event name of the short cut for which hot keys are defined.
        /// </summary>
        private Constants.ActionName eventName;
        /// <summary>
        /// Name of the control name 
        /// </summary>
        private ModifierKeys controlName;
        /// <summary>
        /// Hot key for the event defined.
        /// </summary>
        private Key hotKey;
        /// <summary>
        /// Key caption 
        /// </summary>
        private string keyCaption;
        /// <summary>
        /// Gets or sets combination key of this short cut
        /// </summary>
        public Key CombinationKey
        {
            get;
            set;
        }
        /// <summary>
        /// Modifier name of this short cut
        /// </summary>
        private string modifierName;
        /// <summary>
        /// Module to which this short cut is applicable to.
        /// </summary>
        private Constants.TTModules module;

        public ShortCuts()
        { }

        /// <summary>
        /// Gets and stes Event caption name of this short cut
        /// </summary>
        public string EventCaption
        {
            get
            {
                return eventCaption;
            }
            set
            {
                eventCaption = value;
                OnPropertyChanged(Constants.STR_EVENT_CAPTION);
            }
        }
        /// <summary>
        /// Gets and sets Event name of the short cut for which hot keys are defined.
        /// </summary>
        public Constants.ActionName EventName
        {
            get
            {
                return eventName;
            }
            set
            {
                eventName = value;
                OnPropertyChanged(Constants.STR_EVENT_NAME);
            }
        }
        /// <summary>
        /// Gets and sets Name of the control name 
        /// </summary>
        public ModifierKeys ControlName
        {
            get
            {
                return controlName;
            }
            // Setting ControlName also sets ModifierName, so both raise change notices. The
            // caption always follows the modifier; setting ModifierName directly is overwritten on
            // the next ControlName change.
            set
            {
                controlName = value;
                ModifierName = GetModifierByControlName(value);
                OnPropertyChanged(Constants.STR_CONTROLNAME);
                ValidateHotkey();
            }
        }
        /// <summary>
        /// Gets and sets Hot key for the event defined.
        /// </summary>
        public Key HotKey
        {
            get
            {
                return hotKey;
            }
            set
            {
                hotKey = value;
                OnPropertyChanged(Constants.STR_HOTKEY);
                ValidateHotkey();
            }
        }
        /// <summary>
        /// Gets and sets Key caption 
        /// </summary>
        public string KeyCaption
        {
            get
            {
                return keyCaption;
            }
            set
            {
                keyCaption = value;
                OnPropertyChanged(Constants.STR_KEYCAPTION);
                ValidateHotkey();
            }
        }
        /// <summary>
        /// Gets and Sets Modifier name of this short cut
        /// </summary>
        public string ModifierName
        {
            get
            {
                return modifierName;
            }
            set
            {
                modifierName = value;
                OnPropertyChanged(Constants.STR_MODIFIERNAME);
            }
        }
        /// <summary>
        /// Gets and sets Module to which this short cut is applicable to.
        /// </summary>
        public Constants.TTModules Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
                OnPropertyChanged(Constants.STR_MODULE);
            }
        }
        /// <summary>
        /// Called after each key or modifier change. It is kept as a single hook for those changes.
        /// </summary>
        private static void ValidateHotkey()
        {
        }
        /// <summary>
        /// Method to get modifier name corresponding to control name.
        /// </summary>
        /// <param name="control">Control to get modifier for</param>
        /// <returns>modifier of the corresponding control</returns>
        private static string GetModifierByControlName(ModifierKeys control)
        {
            switch (control)
            {
                case ModifierKeys.Alt:
                    return Constants.STR_ALT;
                case ModifierKeys.Control:
                    return Constants.STR_CTRL;
                case ModifierKeys.None:
                    return Constants.STR_EMPTY;
                case ModifierKeys.Shift:
                    return Constants.STR_SHIFT;
                case ModifierKeys.Alt | ModifierKeys.Shift:
                    return Constants.STR_ALT_SHIFT;
                case ModifierKeys.Alt | ModifierKeys.Control:
                    return Constants.STR_ALT_CTRL;
                case ModifierKeys.Control | ModifierKeys.Shift:
                    return Constants.STR_CTRL_SHIFT;
                case ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift:
                    return Constants.STR_ALT_CTRL_SHIFT;
                default:
                    return Constants.STR_EMPTY;
            }
        }
        /// <summary>
        /// PropertyChanged to notify the changes to the subscribers
        /// </summary>
        /// <summary>
        /// The names the settings screens use for the same binding: the action, its caption, the
        /// modifier and the key with its text.
        /// </summary>
        public Constants.ActionName ActionName { get { return EventName; } set { EventName = value; } }
        public string ActionDescription { get { return EventCaption; } set { EventCaption = value; } }
        public ModifierKeys ModifierKeys { get { return ControlName; } set { ControlName = value; } }
        public ModifierKeys ModifierKey { get { return ControlName; } set { ControlName = value; } }
        public ModifierKeys KeyModifier { get { return ControlName; } set { ControlName = value; } }
        public Key Key { get { return HotKey; } set { HotKey = value; } }
        public Key KeyboardKey1 { get { return HotKey; } set { HotKey = value; } }
        public string KeyValue { get { return KeyCaption; } set { KeyCaption = value; } }
        public string KeyboardKey2 { get { return KeyCaption; } set { KeyCaption = value; } }
        public string KeyString { get { return KeyCaption; } set { KeyCaption = value; } }

        /// <summary>
        /// The market-watch type the shortcut list is for ("Normal", "Normal with Pin" ...), the
        /// menu the shortcut belongs to and the item chosen for it; the settings screen reads and
        /// sets them.
        /// </summary>
        public string MarketType { get; set; }
        public string MenuType { get; set; }
        public string SelectedItem { get; set; }
        public string Shortcut { get { return KeyCaption; } set { KeyCaption = value; } }
        public Constants.TTModules ModuleName { get { return Module; } set { Module = value; } }
        public string Action { get; set; }
        public string GUID { get; set; }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to notify the changes to subscribers
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// A shallow copy. The copy shares the current PropertyChanged subscribers, so editing the
        /// copy also notifies the original's listeners.
        /// </summary>
        public ShortCuts Clone()
        {
            return (ShortCuts)this.MemberwiseClone();
        }
    }
}
