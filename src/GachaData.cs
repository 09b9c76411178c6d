/*
 * Holds one weighted gacha reward row; the constructor parses the columns type, weight, amount and
 * buff time.
 */
using System;
using UnityEngine;

public class GachaData {
	public string Type;
	public int Weight;
	public float RewardAmount;
	public float BuffTime;

	public GachaData(string[] data) {
		Type = data[0];
		Weight = int.Parse(data[1]);
		RewardAmount = float.Parse(data[2]);
		BuffTime = float.Parse(data[3]);
	}
}
