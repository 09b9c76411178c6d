/*
 * Declares an Item subtype whose only member is an empty constructor.
 */
using UnityEngine;


public class Item_Gold : Item
{
	public Item_Gold()
	{
	}
}
