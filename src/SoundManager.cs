/*
 * Plays music and sound effects by ID from a list set in the inspector. Awake creates a looping
 * music source on a MusicRoot child, and an EffectRoot child that gains effect sources on demand.
 * Play sends music to the single music source and effects to an idle pooled source. The volume and
 * on/off properties write straight into AppData, so they are persisted with it and apply to
 * sources when changed or created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager> {
    [SerializeField]
    List<SoundInfo> soundInfos;

    /// <summary>
    /// The setting is stored in AppData and applied to music and every effect source; sources
    /// made later take it from AppData.
    /// </summary>
    public float volume {
        get { return AppData.Instance.volume; }
        set {
            AppData.Instance.volume = value;
            musicAudio.volume = value;
            foreach (var item in effectAudios) {
                item.volume = value;
            }
        }
    }
    public bool isMusicOn {
        get { return AppData.Instance.isMusicOn; }
        set {
            AppData.Instance.isMusicOn = value;
            if (value)
                musicAudio.Play();
            else
                musicAudio.Stop();
        }
    }
    public bool isEffectOn {
        get { return AppData.Instance.isEffectOn; }
        set { AppData.Instance.isEffectOn = value; }
    }
    List<AudioSource> effectAudios = new List<AudioSource>();

    GameObject musicRoot;
    AudioSource musicAudio;
    GameObject effectRoot;
    
    public override void Awake() {
        base.Awake();

        musicRoot = new GameObject("MusicRoot");
        musicRoot.transform.parent = transform;
        musicRoot.transform.localPosition = Vector3.zero;
        musicAudio = musicRoot.AddComponent<AudioSource>();
        musicAudio.loop = true;
        musicAudio.volume = AppData.Instance.volume;
        
        effectRoot = new GameObject("EffectRoot");
        effectRoot.transform.parent = transform;
        effectRoot.transform.localPosition = Vector3.zero;
    }

    public void Play(Enums.SoundId id, bool isLoop = false, System.Action callback = null) {
        //当播放背景音乐的时候更改,保证背景音乐每次切换（MyItem里）滚动背景音乐
        if (id == Enums.SoundId.BG_1) {
            int track = Random.Range(1, 4);//返回1到3
            if (track == 1) {
                id = Enums.SoundId.BG_1;
            }
            else if (track == 2) {
                id = Enums.SoundId.BG_2;
            }
            else {
                id = Enums.SoundId.BG_3;
            }
        }
        // An unknown ID returns without error.
        SoundInfo item = soundInfos.Find(i => { return i.id == id; });
        if (item == null)
            return;
        // A music sound goes only to the music source, and plays only while music is on.
        if (item.type == Enums.SoundType.SoundMusic) {
            // If the same track is already loaded it keeps playing without restarting. A new clip
            // is loaded even with music off, so setting isMusicOn true later starts it.
            if (musicAudio.clip == null || musicAudio.clip.name != item.clip.name) {
                musicAudio.clip = item.clip;
                if (AppData.Instance.isMusicOn)
                    musicAudio.Play();
            }
            // The callback fires after one clip length whether or not the music actually played.
            if (callback != null)
                StartCoroutine(AudioCallback(item.clip.length, callback));
        }
        else if (AppData.Instance.isEffectOn) {
            // Reuses any idle effect source, else adds one; the pool only grows, so its size
            // equals the most effects ever playing at once.
            AudioSource audio = effectAudios.Find(i => { return !i.isPlaying; });
            if (audio == null) {
                audio = effectRoot.AddComponent<AudioSource>();
                audio.volume = AppData.Instance.volume;
                effectAudios.Add(audio);
            }
            if (audio.clip == null || audio.clip.name != item.clip.name) {
                audio.clip = item.clip;
            }
            audio.loop = isLoop;
            audio.Play();
            // With isLoop set, the callback still fires after a single pass of the clip.
            if (callback != null)
                StartCoroutine(AudioCallback(item.clip.length, callback));
        }
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale, so a paused game delays the callback.
    /// </summary>
    public IEnumerator AudioCallback(float time, System.Action callback) {
        yield return new WaitForSeconds(time);
        callback();
    }
}
