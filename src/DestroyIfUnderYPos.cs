/*
 * Destroys its GameObject on the first frame its world y is below -16.
 */
using UnityEngine;

public class DestroyIfUnderYPos : MonoBehaviour
{
	private void Update()
	{
		if (transform.position.y < -16)
		{
			Destroy(gameObject);
		}
	}
}
