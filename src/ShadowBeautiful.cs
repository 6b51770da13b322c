/*
 * Pulses the sprite's alpha between 0.3 and 1 at one unit per second.
 */
using UnityEngine;

public class ShadowBeautiful : MonoBehaviour {
	private const float SPEED = 1f;

	private SpriteRenderer sRenderer;
	private float speed = SPEED;
	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		Color color = sRenderer.color;
		// A step that would cross a bound only flips direction and leaves alpha unchanged; the
		// fade resumes next frame.
		if (color.a + speed * Time.deltaTime > 1f) {
			speed = -SPEED;
		} else if(color.a + speed * Time.deltaTime < 0.3f) {
			speed = SPEED;
		} else {
			color.a += speed * Time.deltaTime;
		}
		sRenderer.color = color;
	}
}
