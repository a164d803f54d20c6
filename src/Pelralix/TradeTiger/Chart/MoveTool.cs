/*
 * Exposes four static points for moving a drawn chart object: moveToolPt, PS, PE and PT. They are
 * raw public fields, so any code can read or overwrite them directly and nothing is notified.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
    public struct MoveTool
    {
        #region FIELDS

        public static System.Drawing.Point moveToolPt;
        public static System.Drawing.Point PS;
        public static System.Drawing.Point PE;
        public static System.Drawing.Point PT;
        #endregion

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// With no instance fields, two MoveTool values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is MoveTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(MoveTool MoveTool1, MoveTool MoveTool2)
        {
            return MoveTool1.Equals(MoveTool2);
        }

        public static bool operator !=(MoveTool MoveTool1, MoveTool MoveTool2)
        {
            return !MoveTool1.Equals(MoveTool2);
        }
        #endregion
    }
}
