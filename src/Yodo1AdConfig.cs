/*
 * Declares four serializable plain data classes with no logic. Each holds a name, a numeric index,
 * one or more URL strings and, for each URL, an enable flag and a separate selected flag.
 * AdvertItem groups three such URL slots, while InterstitialItem and VideoItem each hold one.
 */
using System;
using UnityEngine;

namespace IxteZa
{
    #region Parse From JsonFile    
    /// <summary>
    /// Because these fields are public and the class is marked Serializable, Unity's serializer can
    /// fill them.
    /// </summary>
    [Serializable]
    public class BasicItem
    {
        public string Name;
        public long Index;

        public string Url;

        public Boolean Enable;
        public Boolean EnableSelected;
    }

    [Serializable]
    public class AdvertItem
    {
        public string Name;
        public long AdIndex;

        public string BannerUrl;
        public string IntersUrl;
        public string VideoUrl;

        public Boolean EnableBanner;
        public Boolean EnableInters;
        public Boolean EnableVideo;

        public Boolean EnableBannerSelected;
        public Boolean EnableIntersSelected;
        public Boolean EnableVideoSelected;
    }

    [Serializable]
    public class InterstitialItem
    {
        public string Name;
        public long AdIndex;

        public string IntersUrl;

        public Boolean EnableInters;
        public Boolean EnableIntersSelected;
    }

    [Serializable]
    public class VideoItem
    {
        public string Name;
        public long AdIndex;

        public string VideoUrl;

        public Boolean EnableVideo;
        public Boolean EnableVideoSelected;
    }
    #endregion
}
