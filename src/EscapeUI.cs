/*
 * Lets the Escape (Android back) key press this button, unless any object in other is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeUI : MonoBehaviour
{
    public GameObject[] other;
    private Button btn;

    void Start()
    {
        btn = GetComponent<Button>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool invoke = true;
            // An empty array leaves invoke true, so the button always fires.
            foreach (GameObject game in other)
            {
                if (game.activeSelf)
                {
                    invoke = false;
                    break;
                }
            }
            if (invoke)
                btn.onClick.Invoke();
        }
    }
}
