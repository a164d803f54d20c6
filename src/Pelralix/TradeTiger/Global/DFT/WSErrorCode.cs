/*
 * Short-backed subset of ErrorCode, with identical values for each of its six names.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum WSErrorCode:short
    {
        None = 0,
        Success = 100,
        InvalidTranscode = 102,
        NoRecordFound = 301,
        [Description("Server Exception")]
        ServerException = 304,
        SocketSucess = 10000
    }
}
