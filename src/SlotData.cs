/*
 * Holds a card's pair value and whether it can still be clicked.
 */
using UnityEngine;

public class SlotData : MonoBehaviour 
{
	public int SlotIndex;

	public bool SlotActive = true;
}
