/*
 * Holds project settings in static fields shared across the app: languages, resolutions, banner
 * method and position, orientation, quality presets and a loaded flag.
 */
using UnityEngine;

namespace AMConfigsParser
{
    static class AMProjectInfoInside
    {
        /// <summary>
        /// Groups a RAM value with a quality level and a master texture limit into one preset.
        /// </summary>
        public struct CustomQualitySetting
        {
            public int ram;
            public int qualityLevel;
            public int masterTextureLimit;
        }
        public static string[] availableLanguages;
        public static string[] resolutions;
        public struct banPos
        {
            public string x, y;
        }
        public static string bannerMethod;
        public static banPos bannerPosition;
        public static string orientation;
        public static bool _loaded = false;

        public static CustomQualitySetting[] customQualitySettings;
    };

    public enum TypeJson
    {
        ProjectInfo,
        BuildParams
    };
}
