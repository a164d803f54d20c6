/*
 * Holds one shared range in static fields: a byte flag, start and end bar indices, start and end
 * prices and a name string. Each is exposed through a plain get/set property with no checks, so
 * every reader sees the last values written by any caller.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Chart
{
    public struct ZoomTool
    {        
        static byte isselected;
        static int startindex;
        static int endindex;
        static float startprice;
        static float endprice;
        static string subgraphname;
        /// <summary>
        /// Start and end are stored as given, so Startindex may exceed Endindex and StartPrice may
        /// exceed EndPrice; nothing here orders them.
        /// </summary>
        public static byte IsSelected { get { return ZoomTool.isselected; } set { ZoomTool.isselected = value; } }
        public static int Startindex { get { return ZoomTool.startindex; } set { ZoomTool.startindex = value; } }
        public static int Endindex { get { return ZoomTool.endindex; } set { ZoomTool.endindex = value; } }
        public static float StartPrice { get { return ZoomTool.startprice; } set { ZoomTool.startprice = value; } }
        public static float EndPrice { get { return ZoomTool.endprice; } set { ZoomTool.endprice = value; } }
        public static string SubGraphName { get { return ZoomTool.subgraphname; } set { ZoomTool.subgraphname = value; } }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// No instance fields exist, so this check only rejects null and values of other types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ZoomTool))
                return false;
            else
                return base.Equals(obj);
        }

        public static bool operator ==(ZoomTool ZoomTool1, ZoomTool ZoomTool2)
        {
            return ZoomTool1.Equals(ZoomTool2);
        }

        public static bool operator !=(ZoomTool ZoomTool1, ZoomTool ZoomTool2)
        {
            return !ZoomTool1.Equals(ZoomTool2);
        }
    }
}
