namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Sources of an EMF or EMF-to-DP line (EMFDetail.EMFType, EMFToDPDetail.EMFType): DPSR marks a
    /// line shared from the DPSR report, which RequestUtilityNew keeps when it clears the others.
    /// The text is its own name.
    /// </summary>
    public static class EMFType
    {
        public const string DPSR = "DPSR";
    }
}
