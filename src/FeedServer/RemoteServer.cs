/*
 * Remotable server type whose SetClientData method takes its arguments and ignores them.
 */
using System;
using System.Collections.Generic;

namespace FeedServer
{
    public class RemoteServer : MarshalByRefObject
    {
        public void SetClientData(string trancode, Dictionary<string,string> version)
        {
        }
    }
}
