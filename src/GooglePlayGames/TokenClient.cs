/*
 * Internal interface returning email and access token directly, with callback-based email and
 * ID-token lookups and a rationale setter.
 */
using System;
using UnityEngine;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        void GetEmail(Action<GooglePlayGames.BasicApi.CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string>  idTokenCallback);

        void SetRationale(string rationale);
    }
}
