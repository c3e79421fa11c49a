using UnityEngine;

/// <summary>
/// Plays its audio each time its object is shown.
/// </summary>
public class PlayAudioOnEnable : MonoBehaviour
{
    public AudioSource Audio;

    private void OnEnable()
    {
        if (Audio != null)
            Audio.Play();
    }
}
