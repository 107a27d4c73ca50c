using UnityEngine;

/// <summary>
/// Plays and stops the loop sounds by name when AceEvents.playloopsounds and stoploopsounds are
/// raised. Handlers are added in OnEnable and removed in OnDisable in matching pairs.
/// </summary>
public class AceSoundManager : MonoBehaviour
{
    public AudioSource[] loopSounds;

    void OnEnable()
    {
        AceEvents.stoploopsounds += StopLoopSound;
        AceEvents.playloopsounds += PlayLoopSound;
    }

    void OnDisable()
    {
        AceEvents.stoploopsounds -= StopLoopSound;
        AceEvents.playloopsounds -= PlayLoopSound;
    }

    AudioSource LoopSound(object obj)
    {
        return System.Array.Find(loopSounds, source => source.name == obj.ToString());
    }

    void StopLoopSound(object obj, System.EventArgs args)
    {
        LoopSound(obj).Stop();
    }

    void PlayLoopSound(object obj, System.EventArgs args)
    {
        LoopSound(obj).Play();
    }
}
