/*
 * Declares an empty class marked serializable, with no members of its own.
 */
using System;

using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public class MFScripMaster 
    { }
}
