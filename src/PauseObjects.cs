/*
 * Freezes and restores a rigidbody for pausing, and moves it to reset positions, syncing any
 * CoverMouse or Bot on the same object.
 */
using UnityEngine;

public class PauseObjects : MonoBehaviour 
{
	private Vector2 velocity;
	private Vector2 newPos;
    private Rigidbody2D body;
	private SpriteRenderer sRend;
	private bool paused;
	private float t;

	void Start ()
	{
		body = GetComponent<Rigidbody2D>();
		paused = false;
		sRend = GetComponent<SpriteRenderer>();
	}
	public void DoPause()
	{
		// This guard keeps a second pause from overwriting the saved velocity with zero.
		if (paused)
			return;
		paused = true;
		velocity = body.velocity;
		body.velocity = Vector3.zero;
		body.isKinematic = true;
	}

	public void DoContinue()
	{
		paused = false;
		// Unity's equality reports a destroyed component as null, so calls on an object removed
		// meanwhile stop here.
		if (this == null)
			return;
		body.isKinematic = false;
		body.velocity = velocity;
	}
	/// <summary>
	/// When delayed is true, the move waits; otherwise the object jumps there at once and its cover
	/// script is synced.
	/// </summary>
	public void ResetPos(Vector2 newPos, bool delayed)
	{
		this.newPos = newPos;
		t = 0;
		if (delayed)
		{
			Peremeschai();
		}
		else
		{
			if (this == null)
				return;
			transform.position = newPos;
            rigidbody2D.velocity = Vector2.zero;
			
			CoverMouse cover = GetComponent<CoverMouse>();
			if (cover)
				cover.SetPosition(newPos);
			
			Bot bot = GetComponent<Bot>();
			if (bot)
				bot.SetPosition(newPos);
		}
	}
	/// <summary>
	/// Reschedules itself every frame: waits half a second, then pins the position until one second
	/// has passed, then syncs CoverMouse and Bot. Zeroing the saved velocity makes a later
	/// DoContinue resume at rest.
	/// </summary>
	private void Peremeschai()
	{
		t += Time.deltaTime;
		if (t > .5f)
		{
			velocity = Vector3.zero;
			if (t < 1f)
			{
				transform.position = newPos;
				Invoke("Peremeschai", Time.deltaTime);
			}
			else
			{
				CoverMouse cover = GetComponent<CoverMouse>();
				if (cover)
					cover.SetPosition(newPos);
				
				Bot bot = GetComponent<Bot>();
				if (bot)
					bot.SetPosition(newPos);
			}
		}
		else
			Invoke("Peremeschai", Time.deltaTime);
	}
}
