/*
 * Tints a spawned particle effect for the selected table and destroys its GameObject after delay
 * seconds.
 */
using UnityEngine;

public class DestroyAfterCreate : MonoBehaviour {

    public float delay = 0.4f;

    /// <summary>
    /// Indexed by the table setting's integer value, so each table value needs an entry here.
    /// </summary>
    private Color[] colors = {
        new Color(255 / 255f, 255 / 255f, 255 / 255f,180/255f),
        new Color(100 / 255f, 100 / 255f, 100/ 255f, 180/255f),
        new Color(161/255f, 157 / 255f, 20 / 255f, 180/255f)};

    void Awake ( ) {
        GetComponent<ParticleSystem>().startColor = colors[(int)Settings.table];
    }

    void Start () {
	    Invoke("DestroyDelay", delay);
    }
	
    private void DestroyDelay()
    {
        Destroy(gameObject);
    }
}
