/*
 * Declares a result type that exposes a Status, and a callback that receives such a result.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }

    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
