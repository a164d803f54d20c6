namespace Pelralix.TradeTiger.TradeTigerLayer
{
    // The record kinds of a received scrip master list. Each is read with the common layout of
    // ScripMasterBase (6-byte scrip code, 60-byte name, reserved).
    public class ScripMasterIndexInfo : ScripMasterBase { public ScripMasterIndexInfo(byte[] data) : base(data) { } }
    public class ScripMasterFutureInfo : ScripMasterBase { public ScripMasterFutureInfo(byte[] data) : base(data) { } }
    public class ScripMasterOptionInfo : ScripMasterBase { public ScripMasterOptionInfo(byte[] data) : base(data) { } }
    public class ScripMasterSecurityInfo : ScripMasterBase { public ScripMasterSecurityInfo(byte[] data) : base(data) { } }
    public class McxScripMasterFutureInfo : ScripMasterBase { public McxScripMasterFutureInfo(byte[] data) : base(data) { } }
    public class McxScripMasterOptionInfo : ScripMasterBase { public McxScripMasterOptionInfo(byte[] data) : base(data) { } }
}
