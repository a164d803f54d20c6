/*
 * Keeps two static values for the signal tool: a byte selection flag starting at 0 and a sub-graph
 * name. The struct has no instance data, so all SignalTool values share these two values.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
    public struct SignalTool
    {
        private static byte s_IsSelected = 0;

        public static byte IsSelected
        {
            get { return s_IsSelected; }
            set { s_IsSelected = value; }
        }
        private static string s_SubGraphName;

        public static string SubGraphName
        {
            get { return s_SubGraphName; }
            set { s_SubGraphName = value; }
        }

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two SignalTool values compare equal, since ValueType.Equals finds no instance fields to
        /// compare.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SignalTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(SignalTool SignalTool1, SignalTool SignalTool2)
        {
            return SignalTool1.Equals(SignalTool2);
        }

        public static bool operator !=(SignalTool SignalTool1, SignalTool SignalTool2)
        {
            return !SignalTool1.Equals(SignalTool2);
        }
        #endregion
    }
}
