using UnityEngine;

public class WaitSpriteSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<TweenAlpha>().PlayForward();
	}
	
	// Update is called once per frame
	void Update () {
        // PlayForward is called every frame, so the alpha tween restarts or continues for as long
        // as the sprite lives.
        gameObject.GetComponent<TweenAlpha>().PlayForward();
    }
}
