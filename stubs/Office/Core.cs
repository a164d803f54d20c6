// Plain stand-in for Office's command bars (Microsoft.Office.Core): there is no Office host here, so these objects only hold what is set on them.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton, msoControlPopup }

    public class CommandBarControls
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        public CommandBarControl Add(MsoControlType type, object id = null, object parameter = null, object before = null, object temporary = null)
        {
            CommandBarControl control = type == MsoControlType.msoControlPopup ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            controls.Add(control);
            return control;
        }
    }

    public class CommandBars
    {
        private readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();

        public CommandBar this[object name]
        {
            get
            {
                if (!bars.TryGetValue(name.ToString(), out CommandBar bar))
                    bars[name.ToString()] = bar = new CommandBar();
                return bar;
            }
        }
    }

    public class CommandBar
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }

    public class CommandBarControl
    {
        public string Caption { get; set; }

        public bool Visible { get; set; }
    }

    public class CommandBarButton : CommandBarControl
    {
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }
}
