/*
 * Declares a platform client that creates a token client and a platform configuration. It also
 * fetches player stats for a native API client pointer and hands a status code and the stats to a
 * callback.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using System;
using UnityEngine;

namespace GooglePlayGames
{
    interface IClientImpl
    {
        TokenClient CreateTokenClient();

        PlatformConfiguration CreatePlatformConfiguration();

        void GetPlayerStats(IntPtr apiClient,
            Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
    }
}
