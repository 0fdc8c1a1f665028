/*
 * Builds a scrolling row of buttons, one per shuriken in ShurikenManager's list, the first time it
 * is used, and keeps their lock state in sync. InitList runs once, guarded by listAvailable, and
 * sizes the content rect from a fixed 33-unit width per button plus the layout padding. Selecting
 * a button deselects the previous one and makes its shuriken current. CenterOnShuriken waits one
 * frame before reading button positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class LoadShurikenButtons : MonoBehaviour {
	
	public GameObject shurikenButtonPrefab;
	public UnityEngine.UI.HorizontalLayoutGroup horizLayoutGroup;
	
	private ShurikenButton selectedButton;
	private List<ShurikenButton> buttonList;
	
	private bool listAvailable = false;

	public RectTransform parentRectTransform;
	
	private void InitList()
	{
		if (listAvailable){
			return;
		}
		
		buttonList = new List<ShurikenButton>();
		
		int buttonCount = ShurikenManager.shurikenList.shurikens.Count;
		for ( int i = 0; i < buttonCount; i++ )
		{
			ShurikenData shurikenData = ShurikenManager.shurikenList.shurikens[i];

			GameObject shurikenButton = Instantiate(shurikenButtonPrefab);
			shurikenButton.transform.SetParent(this.gameObject.transform);
			ShurikenButton button = shurikenButton.GetComponent<ShurikenButton>();
			button.InitShurikenButton(shurikenData);
			
			RectTransform rt = shurikenButton.GetComponent<RectTransform>();
			rt.localScale = Vector3.one;
			
			button.SetLocked(!shurikenData.unlocked);
			
			// The first button is selected by default, and a later button matching the current
			// shuriken takes over; for example, if the current one is the third entry, button 0 is
			// selected and then deselected when button 2 is reached.
			if (shurikenData.id == ShurikenManager.GetShuriken().id || selectedButton == null){
				if (selectedButton != null){
					selectedButton.SetSelected(false);
				}
				selectedButton = button;
				button.SetSelected(true);
			}
			else {
				button.SetSelected(false);
			}

			// The button variable is declared inside the loop, so each listener captures and
			// selects its own button.
			button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener( () => { this.SelectShurikenButton(button); } );
			
			buttonList.Add(button);
		}
		
		//set scrollview size
		
		int shurikenWidth = 33;
		
		var pix = shurikenWidth * buttonCount;
		
		// For example, 10 buttons with left and right padding of 5 give 5 + 330 + 5 = 340.
		var width = (horizLayoutGroup.padding.left) +  (pix) + (horizLayoutGroup.padding.right);
		
		var contentRT = this.gameObject.GetComponent<RectTransform>();
		
		var sizeDelta = contentRT.sizeDelta;
		sizeDelta.x = width;
		contentRT.sizeDelta = sizeDelta;
		
		listAvailable = true;
	}
	
	public void UpdateShurikenList()
	{
		if (!listAvailable){
			InitList();
		}
		
		if (listAvailable){
			for (int i = 0; i < buttonList.Count; i++){
				// Lock state comes from fresh data looked up by id, not from the data stored on
				// the button.
				ShurikenData updatedData = ShurikenManager.GetShuriken(buttonList[i].m_shurikenData.id);
				
				buttonList[i].SetLocked(!updatedData.unlocked);
			}
		}
	}
	
	public void CenterOnShuriken(int shurikenID, bool isNew)
	{
		if (!listAvailable){
			InitList();
		}
		
		if (listAvailable){
			StartCoroutine(DoCenter(shurikenID, isNew));
		}
	}

	private IEnumerator DoCenter(int shurikenID, bool isNew)
	{
		yield return 0;
		for (int i = 0; i < buttonList.Count; i++){
			// Every new marker is cleared first, so only the target button can show one
			// afterwards.
			buttonList[i].newImage.enabled = false;
			
			ShurikenData buttonData = ShurikenManager.GetShuriken(buttonList[i].m_shurikenData.id);
			
			if (shurikenID == buttonData.id){		
				var scrollRectTransform = this.gameObject.GetComponent<RectTransform>();
				var localPos = scrollRectTransform.localPosition;
				// Content x becomes the negative of the button's x plus half the viewport width; a
				// button at x 200 in a 300-wide viewport gives -200 + 150 = -50.
				localPos.x = -buttonList[i].GetComponent<RectTransform>().localPosition.x;
				localPos.x += parentRectTransform.rect.width / 2.0f; 
				scrollRectTransform.localPosition = localPos;
				
				if (isNew){			
					buttonList[i].newImage.enabled = true;
				}
			}
		}
	}
	
	public void SelectShurikenButton(ShurikenButton shurikenButton)
	{
		// Uses Unity's object truth test, so a destroyed button counts as no selection.
		if (selectedButton){
			selectedButton.SetSelected(false);
		}
		
		shurikenButton.SetSelected(true);
		selectedButton = shurikenButton;
		ShurikenManager.SetCurrentShuriken(selectedButton.m_shurikenData);
	}
}
