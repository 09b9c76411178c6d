/*
 * Registers this object as GameInit's login UI root and keeps it across scene loads.
 */
using UnityEngine;

public class UIRootLoginCtrlSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {

        SingleClass<GameInit>.Instance.UIRoot_Login = gameObject;
        DontDestroyOnLoad(gameObject);
    }

    
	
}
