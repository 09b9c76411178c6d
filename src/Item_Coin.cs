/*
 * Declares an Item subtype that adds only an empty public constructor.
 */
using UnityEngine;


public class Item_Coin : Item
{
	public Item_Coin()
	{
	}
}
