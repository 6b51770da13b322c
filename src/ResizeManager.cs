/*
 * Scales this object's starting y by the background's y scale, e.g. y 2 at scale 1.5 becomes 3.
 */
using UnityEngine;

public class ResizeManager : MonoBehaviour 
{
	public GameObject background;

	void Start () 
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y * background.transform.localScale.y, pos.z);
	}
}
