/*
 * Pairs a string gkid with an integer glod, with no behaviour.
 */
using UnityEngine;
		
public class UnlockGK
{
	public string gkid;
	public int glod;


}
