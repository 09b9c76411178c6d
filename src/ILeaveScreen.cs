/*
 * Destroys its GameObject two seconds after it drops below world y -10.8. Each frame spent below
 * that line starts another timer, and the first timer to finish destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ILeaveScreen : MonoBehaviour
{
	void Update()
	{
		if (gameObject.activeSelf&&gameObject.transform.position.y< -10.8f)
		{
            StartCoroutine(Remove());
		}
	}
    IEnumerator Remove()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }
}
