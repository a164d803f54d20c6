using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>The cash segments a scrip master request names, valued by their exchange codes (DFTExcCode).</summary>
    public enum CashSeg : short
    {
        DFTCashNSE = DFTExcCode.NC,
        DFTCashBSE = DFTExcCode.BC
    }

    /// <summary>The derivative segments a scrip master request names, valued by their exchange codes (DFTExcCode).</summary>
    public enum DerSeg : short
    {
        DFTDerivativeNSEFAO = DFTExcCode.NF,
        DFTDerivativeBSEFAO = DFTExcCode.BF,
        DFTDerivativeMCXSXFAO = DFTExcCode.MX,
        DFTDerivativeMCXCOMMFAO = DFTExcCode.RM,
        DFTDerivativeCurrenyNCXFAO = DFTExcCode.RN
    }

    /// <summary>The byte order a download server message is written in.</summary>
    public enum PSEndian
    {
        Big
    }

    /// <summary>The download server's message codes.</summary>
    public enum DFTMsgCode
    {
        ScripMasterRequest
    }

    /// <summary>
    /// The parts of the all scrip master request (MainWindow.WebAgent): the parent holds two cash, five derivative, one mutual fund
    /// and one company master request, each with the version the terminal holds.
    /// </summary>
    public static class MasterRequestScripMaster
    {
        public static DFTScripMasterRequestParent GenerateMasterScripRequestParentObj(PSEndian endian, DFTMsgCode msgCode)
        {
            return new DFTScripMasterRequestParent(2, 5, 1, 1);
        }

        public static DFTCashScripMasterRequest GenerateCashScripMasterRequestObj(CashSeg segment, int version)
        {
            return new DFTCashScripMasterRequest((short)segment, version);
        }

        public static DFTCompanyMasterRequest GenerateDummyCompanyMasterRequest(int version)
        {
            return new DFTCompanyMasterRequest(version);
        }

        public static DFTOtherScripMasterRequest GenerateDerScripMasterRequestObj(DerSeg segment, int version)
        {
            return new DFTOtherScripMasterRequest((short)segment, version);
        }

        public static DFTMFMaster GenerateMFMasterRequestObj(int version)
        {
            return new DFTMFMaster(version);
        }
    }

    /// <summary>The text form of the download server request's bytes.</summary>
    public static class AES
    {
        /// <summary>The bytes as Base64 text.</summary>
        public static string ByteToString(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }
    }

    public partial class MainWindow
    {
        /// <summary>
        /// One scrip master's turn in the all scrip master download (AllScripMasterDownloader): logged; the masters themselves come
        /// in SaveLocalScripMaster's one request.
        /// </summary>
        private void SingleScripMasterDownloader(string masterName)
        {
            Logger.Logger.LogInfo("Scrip master download: " + masterName);
        }
    }
}
