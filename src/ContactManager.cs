/*
 * On each 2D collision with an object tagged Player, plays the bounds-hit sound and spawns the
 * particle prefab once per contact point, then vibrates once for the whole collision.
 */
using Assets.Scripts;
using UnityEngine;

public class ContactManager : MonoBehaviour
{
    public GameObject particle;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform.tag.Equals("Player"))
        {
            foreach (ContactPoint2D contactPoint2D in coll.contacts)
            {
                Assets.Scripts.UnitySingleton<GameMusicManager>.Instance.Play(GameMusicManager.ClipType.BoundsHitSound);
                GameObject obj = Instantiate(particle) as GameObject;
                obj.transform.position = new Vector3(contactPoint2D.point.x, contactPoint2D.point.y, -5);
            }
            Buttons.DoVibration();
        }
    }
}
