/// <summary>
/// Questions about the four chest slots kept in PlayerStats.
/// </summary>
public static class ChestManager
{
	public static bool ChestSlotAvailable()
	{
		for (int i = 0; i < 4; i++)
		{
			if (PlayerStats.GetChestData(i).ChestType == ChestAwardType.CHEST_EMPTY)
			{
				return true;
			}
		}
		return false;
	}
}
