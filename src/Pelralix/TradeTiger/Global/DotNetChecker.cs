/*
 * Reads the installed .NET Framework 4 version value from the local machine registry and compares
 * it with a required number. GetDotNetversionRegistry picks the key path, opens it through the
 * 32-bit registry view and returns the TargetFramework value as text.
 */
using System;
using Microsoft.Win32;

namespace Pelralix.TradeTiger.Global
{
    public static class DotNetChecker
    {
        private static string NetVersionRpath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";
        private static decimal NetCoreVersionNo45_462_461814 = 461814;
        /// <summary>
        /// Switches to a different key path on a 32-bit OS; the path is static, so the change stays
        /// for all later calls.
        /// </summary>
        private static void CheckNetVersion()
        {
            try
            {
                if (!Environment.Is64BitOperatingSystem)
                {
                    NetVersionRpath = @"Software\Microsoft\ASP.NET\4.0.30319.0\";
                }
            }
            catch (System.Exception ex)
            {
                Logger.Logger.LogError(null, "DotNetChecker : CheckNetVersion : " + ex);
            }
        }
        /// <summary>
        /// Returns null when the key or the value is missing or when reading fails, logging each
        /// case.
        /// </summary>
        public static string GetDotNetversionRegistry()
        {
            try
            {
                CheckNetVersion();
                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(NetVersionRpath))
                {
                    if (key != null && key.GetValue("TargetFramework") != null)
                    {
                        return Convert.ToString(key.GetValue("TargetFramework"));
                    }
                    Logger.Logger.LogError(null, ".Net version is not found in System");
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Logger.LogError(null, "DotNetChecker : GetDotNetversionRegistry : " + ex);
            }
            return null;
        }


        /// <summary>
        /// A missing value gives false; a value that is not a decimal number throws from
        /// Convert.ToDecimal, as nothing here catches it.
        /// </summary>
        public static bool IsMinimumRequirementMet(decimal reqValue)
        {
            string activeValue = GetDotNetversionRegistry();
            if (!string.IsNullOrEmpty(activeValue))
                return (Convert.ToDecimal(activeValue) >= reqValue);
            else
                return false;
        }

    }
}
