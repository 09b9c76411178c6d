/*
 * Per-clip Timeline data: whether to flip a Spine skeleton on X and on Y.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class SpineSkeletonFlipBehaviour : PlayableBehaviour
{
	public bool flipX;      //确定是否进行x轴翻转
	public bool flipY;      //确定是否进行y轴翻转
}
