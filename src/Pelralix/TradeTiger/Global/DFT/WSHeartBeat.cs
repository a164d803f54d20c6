/*
 * Heartbeat payload whose pingMessage is always a single newline character.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    internal class WSHeartBeat
    {
        //ping to connection
        public string pingMessage { get; private set; }

        public WSHeartBeat()
        {
            pingMessage = "\n";
        }
    }
}
