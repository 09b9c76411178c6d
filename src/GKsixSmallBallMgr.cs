using UnityEngine;

/// <summary>
/// Colour and state of a small ball, read by the big ball on collision; state 1 means it can score.
/// </summary>
public class GKsixSmallBallMgr : MonoBehaviour {

    public BallColorType SmallBallColor { get; set; }
    public int SmallBallState { get; set; }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
