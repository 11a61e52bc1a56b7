/*
 * Plays sound effects and music from AudioSource components added to this object. One-shot effects
 * borrow a pooled source and return it after the clip's length; looping effects keep theirs until
 * StopSND is called with the id that Play returned. The button sound and the music each use their
 * own dedicated source outside the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
    [SerializeField] AudioClip buttonSound;
    [SerializeField] List<SoundData> soundDatas;
    [SerializeField] List<BGMData> bgmDatas;
    /// <summary>
    /// Idle, disabled sources; taken from the front and returned to the back.
    /// </summary>
    List<AudioSource> playerList = new List<AudioSource>();
    /// <summary>
    /// Looping sources keyed by the id that PlayerSND returned.
    /// </summary>
    Dictionary<int, AudioSource> playerLoopList = new Dictionary<int, AudioSource>();
    int playIndex;
    AudioSource buttonPlayer;
    AudioSource bgmPlayer;

    public override void Awake()
    {
        // base.Awake runs first so a duplicate's singleton check happens before any sources are
        // added.
        base.Awake();
        DontDestroyOnLoad(this);

        buttonPlayer = gameObject.AddComponent<AudioSource>();
        bgmPlayer = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Called at boot: puts a few idle sources in the pool up front.
    /// </summary>
    public new void Init()
    {
        // Fills up to 4 idle sources from the current count, e.g. 1 already pooled adds 3.
        for (int i = playerList.Count; i < 4; i++)
            ReleaseAudioSource(gameObject.AddComponent<AudioSource>());
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlayButton()
    {
        if (buttonSound == null)
            return;

        buttonPlayer.clip = buttonSound;
        buttonPlayer.loop = false;
        buttonPlayer.Play();
    }

    AudioSource GetAudioSource()
    {
        AudioSource player;

        // An empty pool grows by one new source rather than failing.
        if (playerList.Count <= 0)
            player = gameObject.AddComponent<AudioSource>();
        else
        {
            player = playerList[0];
            playerList.RemoveAt(0);
        }

        if (player.isPlaying)
            player.Stop();

        player.enabled = true;

        return player;
    }

    private void ReleaseAudioSource(AudioSource source)
    {
        source.clip = null;

        if (source.isPlaying)
            source.Stop();
        source.loop = false;
        // Disabled while idle; GetAudioSource enables it again.
        source.enabled = false;
        playerList.Add(source);
    }

    SoundData GetSoundData(SoundType soundType)
    {
        // Several entries can share a type; one of them is picked at random.
        var tmp = soundDatas.Where(_ => _.soundType == soundType);

        if (tmp.ToList().Count <= 0)
            return null;

        var idx = UnityEngine.Random.Range(0, tmp.ToList().Count);

        return tmp.ToList()[idx];
    }

    public int Play(SoundType soundType)
    {
        SoundData soundData = GetSoundData(soundType);
        if (soundData == null)
            return -1;

        // Returns a loop id, or -1 for one-shots and for a type with no data.
        return PlayerSND(soundData.audioClip, soundData.loop, soundData.volume);
    }
    /// <summary>
    /// Replaces the music with a random clip of that kind, looping except DAMAGE; returns the clip's
    /// length, or 0 (music unchanged) when the kind has no clip.
    /// </summary>
    public float PlayBGMSound(BGM_SOUND_TYPE type)
    {
        var clips = bgmDatas.Where(_ => _.bgmType == type).ToList();
        if (clips.Count <= 0)
            return 0;

        AudioClip clip = clips[UnityEngine.Random.Range(0, clips.Count)].audioClip;
        bgmPlayer.clip = clip;
        // Every type loops except DAMAGE.
        bgmPlayer.loop = type != BGM_SOUND_TYPE.DAMAGE;
        bgmPlayer.Play();
        return clip.length;
    }

    public int PlayerSND(AudioClip clip, bool loop, float volume = 1)
    {
        AudioSource player = GetAudioSource();
        player.clip = clip;

        player.volume = volume;

        player.loop = false;

        if (player.isPlaying)
            player.Stop();

        player.Play();

        if (loop)
        {
            // Looping is switched on after Play, and the source gets a new id; ids count up from
            // 1.
            player.loop = true;

            ++playIndex;

            if(playerLoopList.ContainsKey(playIndex))
                playerLoopList[playIndex] = player;
            else
                playerLoopList.Add(playIndex, player);

            return playIndex;
        }
        else
        {
            // Released after the clip's length in scaled time, so a lower Time.timeScale delays
            // the return to the pool.
            Delay(clip.length, () => {
                player.Stop();
                player.clip = null;
                ReleaseAudioSource(player);
            });
        }

        return -1;
    }
    public void StopSND(int index)
    {
        // Unknown or already stopped ids are ignored.
        if (playerLoopList.ContainsKey(index))
        {
            playerLoopList[index].Stop();
            ReleaseAudioSource(playerLoopList[index]);

            playerLoopList.Remove(index);
        }
    }
    Coroutine Delay(float time, Action action)
    {
        return StartCoroutine(delay(time, action));
    }
    IEnumerator delay(float time, Action action)
    {
        yield return new WaitForSeconds(time);

        if (action != null)
            action();
    }
}
