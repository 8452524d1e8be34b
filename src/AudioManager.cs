using System.Collections.Generic;

/// <summary>
/// Keeps track of what is playing (there are no clips to play here). AudioData's LoopMode says whether
/// a sound loops: a looping sound plays until it is stopped, a one-shot is over once played. Music
/// plays until stopped.
/// </summary>
public class AudioManager : SingletonBase<AudioManager>
{
    private readonly Dictionary<string, bool> loopModeDict = new Dictionary<string, bool>();
    private readonly HashSet<SoundName> playingSounds = new HashSet<SoundName>();

    public MusicName? CurMusic { get; private set; }

    public AudioManager()
    {
        foreach (string id in AudioData.Instance.GetIDList())
        {
            loopModeDict[AudioData.Instance.GetName(int.Parse(id))] = AudioData.Instance.GetLoopMode(int.Parse(id));
        }
    }

    public void PlaySound(SoundName sound)
    {
        if (loopModeDict.TryGetValue(sound.ToString(), out bool loop) && loop)
        {
            playingSounds.Add(sound);
        }
    }

    public bool IsPlayingSound(SoundName sound)
    {
        return playingSounds.Contains(sound);
    }

    public void StopSound(SoundName sound)
    {
        playingSounds.Remove(sound);
    }

    public void StopAll()
    {
        playingSounds.Clear();
        StopMusic();
    }

    public void PlayMusic(MusicName music)
    {
        CurMusic = music;
    }

    public void StopMusic()
    {
        CurMusic = null;
    }
}
