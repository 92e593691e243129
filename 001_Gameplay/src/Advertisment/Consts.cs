/*
 * Static advertising settings: a fixed ad type code, the names of ad networks listed as disabled,
 * and a zero banner offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Advertisment {
    public static class Consts {

        public static int AdsType { get { return 131; } }

        public static List<string> DisabledAdNetworks = new List<string>() { "chartboost", "amazon_ads" };

        public static Vector2Int BannerOffset {
            get {
                return Vector2Int.zero;
            }
        }
    }
}
