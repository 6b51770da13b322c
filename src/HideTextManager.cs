/*
 * Fades a TextMesh label as its shifted height leaves the band between -2.7 and 1.8, and appends
 * its number to the label.
 */
using UnityEngine;

public class HideTextManager : MonoBehaviour 
{
	private const float topHide = 1.8f;
	private const float bottomHide = -2.7f;

	public float number;

	private TextMesh mesh;

	private void Start () 
	{
		mesh = GetComponent<TextMesh>();
		mesh.text += " " + number + " ";

		SetNewPos(transform.parent.position.y);
	}
	public void SetNewPos(float y)
	{	
		// Each step of number lowers the point by a quarter unit; alpha falls linearly over 0.3
		// beyond either limit, e.g. y -2.85 gives (-2.85+2.7+0.3)/0.3 = 0.5.
		y -= number * (1f / 4f);
		if (y < bottomHide)
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, Mathf.Max((y - bottomHide + .3f) / .3f, 0));
		else if (y > topHide)
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, Mathf.Max((topHide + .3f - y) / .3f, 0));
		else
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, 1);
	}
}
