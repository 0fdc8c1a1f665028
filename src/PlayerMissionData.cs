/*
 * Keeps the current mission's gold and health as static values. LevelManager resets gold at
 * mission start and health at start and on continue. Health starts at PlayerHealthLevel + 1, so
 * level 2 gives 3 points. PlayerDamaged removes one point, or all of them for an instant kill, and
 * never lets health drop below 0.
 */
using UnityEngine;

public class PlayerMissionData : MonoBehaviour
{
    private static GRRuntimeInt gameGoldCount;
    private static GRRuntimeInt playerHealth;

    public static int Gold
    {
        get { return gameGoldCount.Value; } 
        set { gameGoldCount.Value = value; }
    }

    public static int Health
    {
        get { return playerHealth.Value; }
        set { playerHealth.Value = value; }
    }

    public static void ResetGoldCount()
    {
        gameGoldCount = new GRRuntimeInt(0);
    }

    public static void ResetHealth()
    {
        playerHealth  = new GRRuntimeInt(PlayerStats.PlayerHealthLevel + 1);
    }

    public static void CollectGold(int count)
    {
        gameGoldCount.Value += count;
    }

    public static void PlayerDamaged(bool instantKill)
    {
        if (instantKill)
        {
            playerHealth.Value = 0;
        }
        else
        {
            playerHealth.Value--;
        }

        if (playerHealth.Value <= 0)
        {
            playerHealth.Value = 0;
        }
    }
}
