namespace Pelralix.TradeTiger.Global
{
    public class DFTCustInfo
    {
        public string ClientCode;
        public string Gender;
        public string MaritalStatus;
        public string DOB;
    }

    public class NpsSurveyCust
    {
        public string CustomerId;
    }

    public class NPSSegment
    {
        public string SegmentGroupName;
        public string SegmentId;
    }

    public class NPSGuid
    {
        public string guid;
    }

    public class NPSGuidNew
    {
        public string Url { get; set; }
    }
}
