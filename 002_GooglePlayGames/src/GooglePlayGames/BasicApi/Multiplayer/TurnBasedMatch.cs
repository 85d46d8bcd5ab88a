/*
 * Delegate that delivers a turn-based match and whether it should launch automatically.
 */
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
