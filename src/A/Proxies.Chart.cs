using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace A
{
    // The call each proxy of the chart part stands for; its callers are the study window and the chart
    // book's designer.

    // Text of a control, set and read (captions, line styles in combo boxes, parameters as text).
    internal static class RMG { internal static void A(Control control, string text) { control.Text = text; } }
    internal static class UNG { internal static string A(Control control) { return control.Text; } }

    // String equality (the chains of else-if on a study or segment name).
    internal static class QNG { internal static bool A(string left, string right) { return left == right; } }

    // A colour swatch: its back colour, set and read.
    internal static class MQG { internal static void A(Control control, Color color) { control.BackColor = color; } }
    internal static class XRG { internal static Color A(Control control) { return control.BackColor; } }

    // Check boxes: Checked, set and read.
    internal static class ISG { internal static void A(CheckBox box, bool value) { box.Checked = value; } }
    internal static class JSG { internal static bool A(CheckBox box) { return box.Checked; } }

    // Numeric boxes: Value, set and read, and the decimal read as a float.
    internal static class VDH { internal static void A(NumericUpDown box, decimal value) { box.Value = value; } }
    internal static class STG { internal static decimal A(NumericUpDown box) { return box.Value; } }
    internal static class RTG { internal static float A(decimal value) { return Convert.ToSingle(value); } }

    // Panels and options shown or hidden ("shows only the pivot panel, hides the others").
    internal static class VQG { internal static void A(Control control, bool visible) { control.Visible = visible; } }

    // Pens of a study line: the colour made opaque, then a pen of that colour (and width).
    internal static class TTG { internal static Color A(int alpha, Color color) { return Color.FromArgb(alpha, color); } }
    internal static class QTG { internal static Pen A(Color color, float width) { return new Pen(color, width); } }
    internal static class NMG { internal static Pen A(Color color) { return new Pen(color); } }

    // The study-parameter text built piece by piece.
    internal static class VOG { internal static StringBuilder A(StringBuilder builder, string text) { return builder.Append(text); } }

    // The study window's colour dialog: colour set, full-open set, shown, colour read back.
    internal static class RMH { internal static void A(ColorDialog dialog, Color color) { dialog.Color = color; } }
    internal static class QMH { internal static void A(ColorDialog dialog, bool fullOpen) { dialog.FullOpen = fullOpen; } }
    internal static class PMH { internal static DialogResult A(ColorDialog dialog) { return dialog.ShowDialog(); } }
    internal static class OMH { internal static Color A(ColorDialog dialog) { return dialog.Color; } }
}
namespace A
{
    // The study window's constructor: the window takes the chart's colours, and the settings page's
    // handler is hooked to the page being entered.
    internal static class YSG
    {
        internal static void A(Form form)
        {
            form.BackColor = Pelralix.TradeTiger.Global.ChartConstants.GraphBackColor;
            form.ForeColor = Pelralix.TradeTiger.Global.ChartConstants.DataWindowTextColor;
        }
    }
    internal static class XSG { internal static void A(Control control, EventHandler handler) { control.Enter += handler; } }
}
