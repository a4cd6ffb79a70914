/*
 * Declares the player statistics surface. A Stats service's loadPlayerStats takes a
 * GoogleApiClient and a flag and returns a pending result. A result type carries both a Status and
 * a PlayerStats. PlayerStats exposes average session length, days since last play, purchase and
 * session counts, and session and spend percentiles.
 */
using AndroidJNI = UnityEngine.AndroidJNI;
using AndroidJNIHelper = UnityEngine.AndroidJNIHelper;
using AndroidJavaObject = UnityEngine.AndroidJavaObject;
using AndroidJavaClass = UnityEngine.AndroidJavaClass;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.Events;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }

    public interface PlayerStats
    {
        float getAverageSessionLength();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
    }
}
