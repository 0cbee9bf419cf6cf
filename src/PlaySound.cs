using UnityEngine;

public class PlaySound : MonoBehaviour
{
    //class that handles sound buttons
    [SerializeField]
    private AudioSource soundSource = null;
    [SerializeField]
    private bool playOnAwake = true;

    private void Start()
    {
        // When false, nothing plays until Play is called.
        if (playOnAwake)
        {
            soundSource.volume = Defines.GetSoundVolume();
            //won't repeat the sounds
            soundSource.loop = false;
            soundSource.Play();
        }
    }

    /// <summary>
    /// The saved volume is read again on each play so that settings changes apply.
    /// </summary>
    private void Play()
    {
        soundSource.volume = Defines.GetSoundVolume();
        //won't repeat the sounds
        soundSource.loop = false;
        soundSource.Play();
    }

}
