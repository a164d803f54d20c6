using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// One exchange leg sent for a two-leg order: the parent order's SheruID, the leg's own
    /// OrderSheruID, its message type, GUID and leg tag (Z).
    /// </summary>
    public class DFS
    {
        public int SheruID;
        public int OrderSheruID;
        public int MessageType;
        public string StrGUID;
        public int Z;

        public DFS(Order2Leg objOrder)
        {
            SheruID = objOrder.SheruID;
        }
    }

    /// <summary>
    /// The legs sent for one two-leg order (by its SheruID): their GUIDs and how many were sent.
    /// </summary>
    public class EFS
    {
        public int Tt_SheruID;
        public string L2_GUID;
        public string L2_SGUID1;
        public string L2_SGUID2;
        public int L1_RecLevel;
        public int L2_RecLevel;
    }

    /// <summary>
    /// The custom entry/exit parameter sets of one paired strategy, by their C_ID.
    /// </summary>
    public class CustomPairs
    {
        public Dictionary<int, CustomPairParameters> objCustomPairs = new Dictionary<int, CustomPairParameters>();
    }

    /// <summary>
    /// The single-leg orders raised for one strategy, by their User_Ref_Id.
    /// </summary>
    public class OrderMaster1L
    {
        public Dictionary<int, Order1Leg> dicOrder1LStgywise = new Dictionary<int, Order1Leg>();
    }

    /// <summary>
    /// The two-leg orders raised for one paired strategy, by their User_Ref_Id.
    /// </summary>
    public class OrderMaster2L
    {
        public Dictionary<int, Order2Leg> dicOrder2LStgywise = new Dictionary<int, Order2Leg>();
    }
}
