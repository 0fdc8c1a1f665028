/*
 * Shows the player's gold and gem totals and refreshes them on PlayerStats.OnCoinGemChanged, but
 * only while enabled; the first instance to wake is kept in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : UIPanel {

	private static InfoPanel instance;
	
	//amount
	public Text goldAmountText;
	public Text gemAmountText;
	
	private void Awake()
	{
		if (instance == null){
			instance = this;
		}
	}
	
	private void OnEnable()
	{
		PlayerStats.OnCoinGemChanged += SetInfo;
	}
	
	private void OnDisable()
	{
		PlayerStats.OnCoinGemChanged -= SetInfo;
	}
	
	public void SetInfo()
	{
		goldAmountText.text = PlayerStats.PlayerGold.ToString();
		gemAmountText.text = PlayerStats.PlayerGems.ToString();
	}
}
