/*
 * Defines the delegate for reporting progress on an item identified by a string id. The progress
 * is a double, and the outcome comes back through a bool callback.
 */
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Common.Api;
using AndroidJNI = UnityEngine.AndroidJNI;
using AndroidJNIHelper = UnityEngine.AndroidJNIHelper;
using AndroidJavaObject = UnityEngine.AndroidJavaObject;
using AndroidJavaClass = UnityEngine.AndroidJavaClass;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
