/*
 * Flips cards on click and pairs them through SlotsCollection's statics: ClickedCount counts
 * face-up picks, ActiveSlot1 and ActiveSlot2 hold them, and the second pick runs CheckPair.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SlotClick : MonoBehaviour 
{
	Image MeImage;
	SlotData sd;
	Transform MeSlot;

	void Start()
	{
		sd = GetComponent<SlotData>();

		MeImage = GetComponent<Image> (); 

		MeSlot = GetComponent<Transform> ();
	}

	public void Click()
	{

		// Clicks are ignored on removed cards or once time runs out.
		if (sd.SlotActive & SlotsCollection.time>0)
		{
			SlotsCollection.ClickedCount++;

		if (SlotsCollection.ClickedCount <= 2) 
		{

			if (SlotsCollection.ClickedCount == 1) 
			{

				SlotsCollection.ActiveSlot1 = MeSlot;

				SlotsCollection.audio.PlayOneShot (SlotsCollection.ClkSound);
			}


			else if (SlotsCollection.ClickedCount == 2) 
			{
				SlotsCollection.ActiveSlot2 = MeSlot;

				SlotsCollection.audio.PlayOneShot (SlotsCollection.ClkSound);
				CheckPair ();
				
			}

			MeImage.sprite = SlotsCollection.SlotSprite [sd.SlotIndex];
		} 

			else if (MeSlot != SlotsCollection.ActiveSlot1 & MeSlot != SlotsCollection.ActiveSlot2)
			{
			    // Third pick while a mismatch is shown: after A then B, clicking C turns A and B
			    // face down and makes C the first pick, while re-clicking A or B does nothing.
			    SlotsCollection.ClickedCount=1;


				Image ActiveSpriteSlot1= SlotsCollection.ActiveSlot1.GetComponent<Image>();
				 
				Image ActiveSpriteSlot2= SlotsCollection.ActiveSlot2.GetComponent<Image>();

				ActiveSpriteSlot1.sprite=SlotsCollection.DefaultSlotSprite;

				ActiveSpriteSlot2.sprite=SlotsCollection.DefaultSlotSprite;


			SlotsCollection.ActiveSlot1=MeSlot;
			SlotsCollection.ActiveSlot2=null;



			MeImage.sprite = SlotsCollection.SlotSprite [sd.SlotIndex];

				SlotsCollection.audio.PlayOneShot (SlotsCollection.ClkSound);
		}
	}
	}

	bool CheckPair()
	{
		// Same card picked twice: the second pick is undone and the count returns to 1.
		if (SlotsCollection.ActiveSlot1==SlotsCollection.ActiveSlot2)
		{
			SlotsCollection.ActiveSlot2=null;
			SlotsCollection.ClickedCount--;
			return false;

		}

		SlotData ActiveSlot1Data = SlotsCollection.ActiveSlot1.GetComponent<SlotData> ();
		 
		SlotData ActiveSlot2Data = SlotsCollection.ActiveSlot2.GetComponent<SlotData> ();

		if (ActiveSlot1Data.SlotIndex == ActiveSlot2Data.SlotIndex) 
		{
			// A match removes both cards and adds 2 points, so 20 pairs reach the 40-point win
			// that TimeBar checks.
			SlotsCollection.ClickedCount = 0;

			Image ActiveSprite1 = SlotsCollection.ActiveSlot1.GetComponent<Image> ();

			Image ActiveSprite2 = SlotsCollection.ActiveSlot2.GetComponent<Image> ();

			ActiveSprite1.sprite = SlotsCollection.DefaultSlotSprite;

			ActiveSprite2.sprite = SlotsCollection.DefaultSlotSprite;

			ActiveSlot1Data.SlotActive = false;

			ActiveSlot2Data.SlotActive = false;

			SlotsCollection.ActiveSlot1.gameObject.SetActive(false);

			SlotsCollection.ActiveSlot2.gameObject.SetActive(false);

			SlotsCollection.audio.PlayOneShot (SlotsCollection.SovpSound);

			SlotsCollection.Score += 2;

			SlotsCollection.ScrText.text = "S c o r e : " + SlotsCollection.Score;

			
			// The mission's bonus is capped at maxtime: mission 0 adds 6, so time 97 with maxtime
			// 100 becomes 100, not 103.
			SlotsCollection.time+= SlotsCollection.BonusTime[SlotsCollection.CurrentMission];
			if (SlotsCollection.time > SlotsCollection.maxtime)
			{
				SlotsCollection.time = SlotsCollection.maxtime;
			}

		}
			
		// A mismatch leaves both faces up with the count at 2 until the next click.
		return true;
	}
}
