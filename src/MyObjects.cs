/*
 * Only holds an array of GameObjects assigned in the Inspector and has no behaviour.
 */
using UnityEngine;

public class MyObjects : MonoBehaviour
{
	public GameObject[] objects;
}
