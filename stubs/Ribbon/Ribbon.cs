// A plain stand-in for the ribbon of RibbonControlsLibrary: each control is the .NET Framework's own ribbon control of the same name.
using System.Windows;

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>The ribbon; SelectedTab is the tab it shows.</summary>
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon
    {
        public System.Windows.Controls.Ribbon.RibbonTab SelectedTab { get => SelectedItem as System.Windows.Controls.Ribbon.RibbonTab; set => SelectedItem = value; }
    }
    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }
    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }
    public class RibbonCheckBox : System.Windows.Controls.Ribbon.RibbonCheckBox { }
    public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton { }
    public class RibbonSplitButton : System.Windows.Controls.Ribbon.RibbonSplitButton { }
    public class RibbonSeparator : System.Windows.Controls.Ribbon.RibbonSeparator { }
    public class RibbonGallery : System.Windows.Controls.Ribbon.RibbonGallery { }
    public class RibbonGalleryCategory : System.Windows.Controls.Ribbon.RibbonGalleryCategory { }
    public class RibbonGalleryItem : System.Windows.Controls.Ribbon.RibbonGalleryItem { }
    public class RibbonApplicationMenu : System.Windows.Controls.Ribbon.RibbonApplicationMenu { }

    /// <summary>The button; its Header is its Label.</summary>
    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton
    {
        public object Header { get => Label; set => Label = value?.ToString(); }
    }

    /// <summary>The menu item, with the subheader text the code gives it.</summary>
    public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem
    {
        public string SubheaderContiner { get; set; }
    }

    /// <summary>The quick access toolbar, with a clone event of this library's own handler type (the framework's event arguments are sealed).</summary>
    public class RibbonQuickAccessToolBar : System.Windows.Controls.Ribbon.RibbonQuickAccessToolBar
    {
        public static new readonly RoutedEvent CloneEvent = EventManager.RegisterRoutedEvent("Clone", RoutingStrategy.Bubble, typeof(RibbonQuickAccessToolBarCloneEventHandler), typeof(RibbonQuickAccessToolBar));
    }

    public delegate void RibbonQuickAccessToolBarCloneEventHandler(object sender, RibbonQuickAccessToolBarCloneEventArgs e);

    public sealed class RibbonQuickAccessToolBarCloneEventArgs : RoutedEventArgs
    {
        public RibbonQuickAccessToolBarCloneEventArgs(UIElement instanceToBeCloned) : base(RibbonQuickAccessToolBar.CloneEvent, instanceToBeCloned) { InstanceToBeCloned = instanceToBeCloned; }
        public UIElement InstanceToBeCloned { get; }
        public UIElement CloneInstance { get; set; }
    }
}
