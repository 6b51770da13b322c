using UnityEngine;

/// <summary>
/// A "Settings_Change" button: each press steps its setting to the next value, wrapping, and its
/// LanguageManager text shows the value.
/// </summary>
public class Change : MonoBehaviour
{
    public enum Value { Difficult, Speed, Vibration }

    public Value value;
    public LanguageManager text;

    /// <summary>
    /// Only the place is set here; the LanguageManager's own Start writes the text.
    /// </summary>
    private void Awake()
    {
        SetPlace();
    }

    public void ChangeValue()
    {
        switch (value)
        {
            case Value.Difficult:
                Settings.difficult = (Settings.Difficult)(((int)Settings.difficult + 1) % 3);
                break;
            case Value.Speed:
                Settings.speed = (Settings.Speed)(((int)Settings.speed + 1) % 2);
                break;
            case Value.Vibration:
                Settings.vibration = !Settings.vibration;
                break;
        }
        SetPlace();
        text.UpdateText();
    }

    /// <summary>
    /// Easy, Medium, Hard, then Slow, Fast, and On, Off follow each other in LanguageManager.Places.
    /// </summary>
    private void SetPlace()
    {
        switch (value)
        {
            case Value.Difficult:
                text.place = LanguageManager.Places.Easy + (int)Settings.difficult;
                break;
            case Value.Speed:
                text.place = LanguageManager.Places.Slow + (int)Settings.speed;
                break;
            case Value.Vibration:
                text.place = Settings.vibration ? LanguageManager.Places.On : LanguageManager.Places.Off;
                break;
        }
    }
}
