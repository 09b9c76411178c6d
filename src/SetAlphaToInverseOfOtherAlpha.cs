/*
 * Each frame sets this CanvasGroup's alpha to one minus another group's alpha, so one fades in as
 * the other fades out.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class SetAlphaToInverseOfOtherAlpha : MonoBehaviour
{
	private CanvasGroup cg;
	[SerializeField]
	private CanvasGroup otherCG;

	void Awake()
	{
		cg = GetComponent<CanvasGroup>();
	}

	void Update()
	{
		if (otherCG != null)
		{
			cg.alpha = 1 - otherCG.alpha;
		}
	}
}
