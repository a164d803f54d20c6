/*
 * Markup extension that yields its Str text, passed through string.Format with no arguments, or
 * null when Str is unset.
 */
using System;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OptionChain
{    
    public class HideColumnsFilter : MarkupExtension
    {
        string str;

        public string Str
        {
            get { return str; }
            set { str = value; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Str != null)
            {
                // With no arguments, a placeholder such as "{0}" throws FormatException, and "{{"
                // comes out as "{".
                return string.Format(Str);
            }
            return null;
        }
    }
}
