using UnityEngine;

/// <summary>
/// Has no behaviour of its own yet.
/// </summary>
public class Item_AD : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
