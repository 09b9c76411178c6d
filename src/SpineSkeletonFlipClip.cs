/*
 * A Timeline clip asset whose playable carries the template's flip settings.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// 针对Spine的Skeleton类的ScaleX 和 ScaleY 属性
/// </summary>
[Serializable]
public class SpineSkeletonFlipClip : PlayableAsset, UnityEngine.Timeline.ITimelineClipAsset
{
	public UnityEngine.Timeline.ClipCaps clipCaps {
		// ClipCaps.None means the clip supports no blending, looping, extrapolation or speed
		// changes.
		get { return UnityEngine.Timeline.ClipCaps.None; }
	}

	public SpineSkeletonFlipBehaviour template = new SpineSkeletonFlipBehaviour();		//这里面定义的是SpineSkeletonFlipBehaviour需要使用的数据

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		// Creating from a template gives each playable its own copy of the template's flip values.
		return ScriptPlayable<SpineSkeletonFlipBehaviour>.Create(graph, template);
	}
}
