/*
 * Forwards a click to the wheel set by Initialize, passing its own GameObject, and logs an error
 * if no wheel was set.
 */
using UnityEngine;

public class MoodwheelEmotionButton : MonoBehaviour
{
    private Moodwheel _moodwheel;

    public void Initialize(Moodwheel moodwheel)
    {
        _moodwheel = moodwheel;
    }
    
    public void Clicked()
    {
        if (!_moodwheel)
        {
            Debug.LogError("The button doesn't have a corresponding moodwheel!");
            return;
        }
        
        _moodwheel.ButtonClicked(gameObject);
    }
}
