/*
 * Holds the state of one buy marker on a chart in static fields: its selection byte, price,
 * sub-graph name, snap flag, date, time and graph data type. Every member is static, so there is
 * one buy state for the whole process, and all callers read and write it through the type name.
 * BuyTool values themselves carry no data.
 */
using System;
using static Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.Chart
{
    public struct BuyTool
    {
        #region Variables
        static bool Snap2Price_ = false;
        static byte IsSelected_;
        static float BuyPrice_;
        static string SubGraphName_;
        static long date_;
        static string time_;
       static GraphDataType eGraphType_;
        #endregion

        /// <summary>
        /// An explicit static constructor, even an empty one, stops the type from being marked
        /// beforefieldinit, so the static field initializers run just before the first use of the
        /// type.
        /// </summary>
        static BuyTool()
        {
        }

        #region Properties

         public static byte IsSelected
        {
            get { return BuyTool.IsSelected_; }
            set { BuyTool.IsSelected_ = value; }
        }

        public static float  BuyPrice
        {
            get { return BuyTool.BuyPrice_; }
            set { BuyTool.BuyPrice_ = value; }
        }

        public static string SubGraphName
        {
            get { return BuyTool.SubGraphName_; }
            set { BuyTool.SubGraphName_ = value; }
        }

        public static bool Snap2Price
        {
            get { return BuyTool.Snap2Price_; }
            set { BuyTool.Snap2Price_ = value; }
        }

        public static long date
        {
            get { return BuyTool.date_; }
            set { BuyTool.date_ = value; }
        }

        public static string time
        {
            get { return BuyTool.time_; }
            set { BuyTool.time_ = value; }
        }

        public static GraphDataType eGraphType
        {
            get { return BuyTool.eGraphType_; }
            set { BuyTool.eGraphType_ = value; }
        }

       
        #endregion

        #region Methodes
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// The struct has no instance fields, so base.Equals (ValueType.Equals) has nothing to
        /// compare. Any two BuyTool values are therefore equal, and only null or an object of
        /// another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is BuyTool))
            {
                return false;
            }
            return base.Equals(obj);

        }
        /// <summary>
        /// The right operand is boxed when it is passed to Equals(object), so both operators follow
        /// the rule above: == is always true and != is always false.
        /// </summary>
        public static bool operator ==(BuyTool BuyTool1, BuyTool BuyTool2)
        {
            return BuyTool1.Equals(BuyTool2);
        }
        public static bool operator !=(BuyTool BuyTool1, BuyTool BuyTool2)
        {
            return !BuyTool1.Equals(BuyTool2);
        }
        #endregion

    }
}
