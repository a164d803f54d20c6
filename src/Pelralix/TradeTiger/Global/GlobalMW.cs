/*
 * A serializable holder for one boolean flag, DtrepatMsgGM, with an empty constructor.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
  [Serializable]
    public class GlobalMW
    {
        public GlobalMW()
        {

        }


        public bool DtrepatMsgGM { get; set; }

    }
}
