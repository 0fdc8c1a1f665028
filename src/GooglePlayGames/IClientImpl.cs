/*
 * Declares the internal contract that a platform-specific client implementation fulfils. It builds
 * the native PInvoke platform configuration and produces a TokenClient for a given player id. The
 * reset flag is passed through when the token client is created.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine;
using Stats = GooglePlayGames.BasicApi.Stats;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration();

        /// <summary>
        /// Creates the token client.
        /// </summary>
        /// <returns>The token client.</returns>
        TokenClient CreateTokenClient(string playerId, bool reset);
    }
}
