/*
 * Banner size choices numbered 1 to 5 and marked Serializable; the default value 0 matches none.
 */
using System;
using UnityEngine;

[Serializable]
public enum AdmobBannerSize : int {Banner=1,MediumRectangle,IABBanner,Leaderboard,SmartBanner}
