/*
 * Stand-in for the ad SDK: no ads are shown or fetched. An interstitial shown is a console line and
 * one is always loaded; the banner keeps a disabled flag; the cross-promotion switch and its click
 * event exist. The build parameters (bundle, payment) come from Resources/Config/ad_build.json.
 */
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        public static event Action CrossClicked;

        public static void EnableCross(bool value) { Console.WriteLine("[ad] cross-promotion " + (value ? "on" : "off")); }

        public static class Interstitial
        {
            public static void ShowMandatoryInterstitial() { Console.WriteLine("[ad] interstitial shown"); }
            public static bool IsInterstitialLoaded() { return true; }
        }

        public static class Banner
        {
            private static bool disabled;
            public static bool IsAdDisabled() { return disabled; }
            public static void DisableAd() { disabled = true; }
        }
    }
}

namespace AMConfigsParser
{
    public class AMBuildParams
    {
        public string bundle;
        public string payment;
    }

    public static class AMParseJsonConfig
    {
        private static AMBuildParams loaded;

        /// <summary>The parameters of the build file, read once; null where the file is missing.</summary>
        public static AMBuildParams GetAMBuildParams()
        {
            if (loaded == null)
            {
                string file = Path.Combine(Resources.Folder, "Config", "ad_build.json");
                if (!File.Exists(file)) return null;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    loaded = new AMBuildParams
                    {
                        bundle = doc.RootElement.GetProperty("bundle").GetString(),
                        payment = doc.RootElement.GetProperty("payment").GetString()
                    };
            }
            return loaded;
        }
    }
}

namespace CustomCode
{
    public static class CustomResourcesManager
    {
        public static void isInitPlugin(Action callback)
        {
            AMConfigsParser.AMParseJsonConfig.GetAMBuildParams();
            if (callback != null) callback();
        }
    }
}

namespace AOT
{
    /// <summary>Marks a static method that native code calls back (IL2CPP/AOT); no effect here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
