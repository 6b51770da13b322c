/*
 * Controls the puck: caps its speed, times how long it stays on each half and moves it across
 * after seven seconds, and resets it when collisions pile up. After collisions and on a one-second
 * timer it predicts its path with circle casts, following one bounce; when the path ends on "goal
 * top" it hands the hit to the bot and puts BotFSM into its goalkeeper state. Static time, start,
 * latency and hit are shared with other classes.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Assets.Scripts;

public class Puck : MonoBehaviour
{
    /// <summary>
    /// Signed seconds on the current half: growing positive above y = 0, negative below, zeroed on
    /// crossing.
    /// </summary>
    public static float time;
    /// <summary>
    /// Stays true until the first collision, and Update skips all timing while it is set.
    /// </summary>
    public static bool start;
    /// <summary>
    /// Set for 0.2 s after a bot-tagged club hit, during which club hits give no sound or
    /// experience.
    /// </summary>
    public static bool latency;
    public static bool hit = true;
	public Bot bot;

    /// <summary>
    /// A reset happens when 100 collisions land within one 0.5 s check window.
    /// </summary>
    private const int maxValueOfHits = 100;
    private const int numberOfSeconds = 7;

    private int numberOfHits;
    private float angle;
    private bool temp;
    private CircleCollider2D circle;
    private RaycastHit2D nextPoint;
    /// <summary>
    /// Kept so CheckPoint can stop the pending one-second prediction and start a fresh one.
    /// </summary>
    private IEnumerator coroutine;

	void Start () 
    {
        circle = GetComponent<CircleCollider2D>();
        coroutine = LatencyRaycast(1f);
        StartCoroutine(coroutine);
        StartCoroutine(HitsPerTime(0.5f));
	}
    void Awake()
    {
        time = 0f;
        start = true;
        latency = false;
    }
	void OnCollisionEnter2D(Collision2D coll)
	{
        start = false;
        // Matches any name starting with "clu", since the * applies only to the final b.
        Regex regex = new Regex(@"^club*");
        if (regex.IsMatch(coll.transform.name) && !latency)
        {
			UnitySingleton<GameMusicManager>.Instance.Play(GameMusicManager.ClipType.HitSound);
			if (coll.gameObject.tag == "club_bot")
            {	
                Experience.touchPuck();
                StartCoroutine(Latency(0.2f));
			}
		}		
		// Prediction reruns 0.1 s after every collision, whatever was hit.
		Invoke("Raycasting", 0.1f);
        numberOfHits++;
    }
	float AngleBetweenVectors(Vector3 vec1, Vector3 vec2)
		{
			Vector3 v = vec2 - vec1;
			// Signed angle from the +x axis, e.g. from (0,0) to (0,-1) gives -90.
			float b = vec2.y - vec1.y < 0 ? -1 : 1;
			return Vector3.Angle(Vector2.right, v) * b;
		}
    IEnumerator LatencyRaycast(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Raycasting();
    }
    IEnumerator Latency(float waitTime)
    {
        latency = true;
        yield return new WaitForSeconds(waitTime);
        latency = false;
    }
    IEnumerator HitsPerTime(float timeToCheck = 0.5f)
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToCheck);
            if (numberOfHits >= maxValueOfHits)
                ResetPosition();
            // Cleared every tick, so the counter only measures hits inside one window.
            numberOfHits = 0;
        }
    }
    void ResetPosition()
    {  
        // The puck goes to the other half: after time 7.2 on top it lands at (0,-1.6); with time
        // zero or negative it goes to (0,1.6).
        transform.position = new Vector3(0, time > 0 ? -1.6f : 1.6f, 0);
		if (time < 0)
		{
            BotFSM.CurrentState.ToCenterHitState();
            Debug.Log("time: " + time);
		}
		
		rigidbody2D.velocity = Vector2.zero;
        time = 0f;
    }
	void Raycasting()
	{
		List<RaycastHit2D> hitsList = new List<RaycastHit2D>();
		var RaycastHits = Physics2D.CircleCastAll(transform.position, circle.radius, rigidbody2D.velocity);
		GetNeededRaycastHit(RaycastHits, ref hitsList);
        GetPathToCollision(hitsList);
	}
    private void GetNeededRaycastHit(RaycastHit2D[] hits, ref List<RaycastHit2D> list)
    {
        // Keeps only hits whose object name starts with one of the listed prefixes.
        Regex regex = new Regex(@"^wall|^club bot|^club top|^goal|^angle");
        foreach (var hit in hits)
        {
            if (hit.collider != null && regex.IsMatch(hit.transform.name))
            {
                list.Add(hit);
            }
        }
    }
    private void GetPathToCollision(List<RaycastHit2D> list)
    {
        RaycastHit2D[] newHits = list.ToArray();        
        if (newHits.Length > 0)
        {
            RaycastHit2D hit = newHits[0];
            // Picks the nearest hit by distance, with the earliest one winning ties.
            for (int i = 1; i < newHits.Length; i++)
                if (hit.distance > newHits[i].distance)
                    hit = newHits[i];
            nextPoint = hit;

            // If the first segment doesn't end at the top goal, one reflected bounce is tested
            // too.
            if (!CheckPoint(nextPoint))
                DrawCollisionPoint(nextPoint);
        }
    }
    private void DrawCollisionPoint(RaycastHit2D hit)
    {
        Debug.DrawLine(transform.position, hit.point, Color.green, 2f);
        GetNextCollisionPoint(rigidbody2D.velocity, nextPoint);
    }
    private void GetNextCollisionPoint(Vector2 direction, RaycastHit2D point)
    {
        List<RaycastHit2D> hitsList = new List<RaycastHit2D>();
        // Reflects the velocity about the surface normal and casts again from the first contact
        // point.
        var secondHit = Vector3.Reflect(direction, point.normal);
        var RaycastHits = Physics2D.CircleCastAll(nextPoint.point, circle.radius, secondHit);

        Regex regex = new Regex(@"^wall|^club bot|^club top|^goal|^angle");
        foreach (var hit in RaycastHits)
        {
            if (hit.collider != null && regex.IsMatch(hit.transform.name))
            {
                hitsList.Add(hit);
            }
        }
        RaycastHits = hitsList.ToArray();
        if(RaycastHits.Length > 0)
        {
            RaycastHit2D hit = RaycastHits[0];
            for(int i = 1; i < RaycastHits.Length; i++)
                if(hit.distance > RaycastHits[i].distance)
                    hit = RaycastHits[i];
            nextPoint = hit;
            
            Debug.DrawRay(nextPoint.point, secondHit * 2, nextPoint.collider.name == "goal" ? Color.red : Color.blue, 2f);
        }
        CheckPoint(nextPoint);
    }
    private bool CheckPoint(RaycastHit2D point)
    {
        // Exact name match; on success the one-second re-prediction is stopped and not
        // rescheduled.
        if (point.collider.name == "goal top")
        {
            bot.point = point;
            StopCoroutine(coroutine);
            BotFSM.CurrentState.ToGoalkeeperState(point.point);
			return true;
        }
        // Otherwise the timer restarts, so prediction keeps running while the puck is moving.
        StopCoroutine(coroutine);
        coroutine = LatencyRaycast(1f);
        StartCoroutine(coroutine);
		return false;
    }
	void Update () 
    {                
		if (Pause.pause || start)
        {
            return;
        }

        if (Mathf.Abs(time) > numberOfSeconds)
        {            
            ResetPosition();
        }
        if (transform.position.y > 0)
        {
            if (time < 0)
                time = 0;
            else
                time += Time.deltaTime;
        }
        if (transform.position.y < 0)
        {
            if (time > 0)
                time = 0;
            else
                time -= Time.deltaTime;
        }            

        // hit is true while the puck's y lies strictly inside the band centred on
        // BotFSM.bot.center.y with height size.y.
        if (rigidbody2D.position.y > (BotFSM.bot.center.y - BotFSM.bot.size.y / 2)
          && rigidbody2D.position.y < (BotFSM.bot.center.y + BotFSM.bot.size.y / 2))
        {
            hit = true;
        }
        else
        {
            hit = false;
        }
    }

    void FixedUpdate()
    {
        // Speed is capped at the entry for the chosen speed, keeping direction: with a cap of 10,
        // (12,16) of length 20 becomes (6,8).
        float magnitude = Vector2.Distance(Vector2.zero, rigidbody2D.velocity);
        if (magnitude > Constants.PUCK_SPEEDS[(int)Settings.speed])
        {
            rigidbody2D.velocity = rigidbody2D.velocity * Constants.PUCK_SPEEDS[(int)Settings.speed] / magnitude;
        }
    }
}
