/*
 * Holds the Ignite alert preferences as public serializable fields: how long and how opaque an
 * alert shows, which pop-ups are turned off, many on/off flags, and whether to beep. One shared
 * instance is fetched from the settings repository when the type's statics are first initialized,
 * and Reference and Instance both return that same object.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class IgniteSettings
    {
        #region Ignite Alerts

            public int IgAlertDuration;
            public double IgAlertOpacity;
            public bool isDisabledAllPopUp;
            public bool isDisabledXltPopUp;
            public bool isDisabledXltOptionPopUp;
            public bool isDisabledTradeHunterPopUp;
            public bool isIgniteCall,isIcIntraday,isIcInNse,isIcInBse,isIcInNsefo,isIcInMcxfo,isIcInNcdxfo,isIcInNseCurr,isIcInMcxCurr,isIcSwing,isIcSwNse,isIcSwBse,isIcSwNsefo,isIcSwMcxfo,isIcSwNcdxfo,isIcSwNseCurr,isIcSwMcxCurr,isIpPos,isIpNse,isIpBse,isIpNsefo,isIpMcxfo,isIpNcdxfo,isIpNseCurr,isIpMcxCurr,isIcMonthly,isMoNse,isMoBse,isMoNsefo,isMoNcdxfo,isMoMcxfo,isMoNseCurr,isMoMcxCurr,isIgniteLevel,isIlIntraday,isIlInNse,isIlInBse,isIlInNsefo,isIlInMcxfo,isIlInNcdxfo,isIlInNseCurr,isIlInMcxCurr,isIlSwing,isIlSwNse,isIlSwBse,isIlSwNsefo,isIlSwMcxfo,isIlSwNcdxfo,isIlSwNseCurr,isIlSwMcxCurr,isIpPos1,isIpNse1,isIpBse1,isIpNsefo1,isIpMcxfo1,isIpNcdxfo1,isIpNseCurr1,isIpMcxCurr1;
            /// <summary>
            /// Starts true for instances made by a constructor, while every other flag starts
            /// false.
            /// </summary>
            public bool IsBeepOnIgAlert = true;

        #endregion

        private static IgniteSettings igniteRef = TradeTiger.Pool.AppSettingsRepo.GIgniteSettings();
        public static IgniteSettings Reference { get { return igniteRef; } }
        public static IgniteSettings Instance { get { return igniteRef; } }

        /// <summary>The user's hierarchy the Ignite business objects are made for; set by the login.</summary>
        public string UserHierarchy { get; set; }

    }
}
