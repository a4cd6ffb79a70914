/*
 * Declares a client that returns the account email and an access token. It also returns an
 * authorization code and an ID token, each requested for a given server client id.
 */
using AndroidJNI = UnityEngine.AndroidJNI;
using AndroidJNIHelper = UnityEngine.AndroidJNIHelper;
using AndroidJavaObject = UnityEngine.AndroidJavaObject;
using AndroidJavaClass = UnityEngine.AndroidJavaClass;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        string GetAuthorizationCode(string serverClientId);

        string GetIdToken(string serverClientId);
    }
}
