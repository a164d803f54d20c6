/*
 * Holds the state of one sell marker in static fields: the selection byte, price, sub-graph name
 * and snap flag. Like the other tools, it is a single shared state, and all SellTool values
 * compare equal.
 */
using System;


namespace Pelralix.TradeTiger.Chart
{
    public struct SellTool
    {
        static bool Snap2Price_ = false;
        static byte IsSelected_;
        static float SellPrice_;
        static string SubGraphName_;

        /// <summary>
        /// An explicit static constructor removes beforefieldinit, so the field initializers run
        /// right before the type is first touched.
        /// </summary>
        static SellTool()
        {
        }

        public static byte IsSelected
        {
            get { return SellTool.IsSelected_; }
            set { SellTool.IsSelected_ = value; }
        }

        public static float SellPrice
        {
            get { return SellTool.SellPrice_; }
            set { SellTool.SellPrice_ = value; }
        }

        public static string SubGraphName
        {
            get { return SellTool.SubGraphName_; }
            set { SellTool.SubGraphName_ = value; }
        }

        public static bool Snap2Price
        {
            get { return SellTool.Snap2Price_; }
            set { SellTool.Snap2Price_ = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Since there are no instance fields, any SellTool equals any other; null or a different
        /// type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SellTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        /// <summary>
        /// Both operators go through Equals(object), which boxes the right operand. That makes ==
        /// always true and != always false.
        /// </summary>
        public static bool operator ==(SellTool SellTool1, SellTool SellTool2)
        {
            return SellTool1.Equals(SellTool2);
        }
        public static bool operator !=(SellTool SellTool1, SellTool SellTool2)
        {
            return !SellTool1.Equals(SellTool2);
        }
    }
}
