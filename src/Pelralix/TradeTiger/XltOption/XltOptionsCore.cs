/*
 * Serializable lookup entry with an id, a name, the category it belongs to and an active flag.
 * Collections of these entries supply the strategy, status, outlook and trend choices in the
 * call-entry view model. ToString writes the four instance values on separate lines.
 */
using System;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Linq;
using DevExpress.Mvvm;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.XltOption
{
    #region [Ignite Core] 
    [Serializable]
    public class XltOptionsCore
    {
        public XltOptionsCore()
        {
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public XltOptCoreType TypeId { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Static, so one value is shared by every entry. It is not part of any instance, so
        /// serializing an entry does not store it.
        /// </summary>
        public static int CoreDataVersion { get; set; }

        /// <summary>
        /// Writes Id, Name, the numeric value of TypeId and IsActive, one per line. For example, Id
        /// 3, Name Alpha, a TypeId of 2 and an active entry give four lines: 3, Alpha, 2, True.
        /// </summary>
        public override string ToString()
        {
            var st = new StringBuilder();
            st.Append(this.Id);
            st.AppendLine();
            st.Append(this.Name);
            st.AppendLine();
            st.Append((int)this.TypeId);
            st.AppendLine();
            st.Append(this.IsActive);

            return st.ToString();

        }
    }
    #endregion
}
