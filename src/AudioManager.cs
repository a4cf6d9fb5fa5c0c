/*
 * Owns one persistent looping background-music source and creates a throwaway GameObject for each
 * sound effect. OnInit has to run before the other members, because IsOpen, SetBgValue and
 * PlayBackgroundMusic all use the source it creates. The static audioMultiple scales both music
 * and effect volume. isOpen decides whether effects are created, and it also enables or disables
 * the music source.
 */
using UnityEngine;

public sealed class AudioManager : BaseManager
{
    public AudioManager(GameFacade facade) : base(facade)
    {
    }

    private AudioSource backgroundMusic = null;
    /// <summary>
    /// Global volume scale shared by music and effects. A change reaches the music only through
    /// SetBgValue or the next start of playback, and reaches only effects started after the change.
    /// </summary>
    public static float audioMultiple = 1.0f;
    /// <summary>
    /// 音效是否开启
    /// </summary>
    private bool isOpen = true;
    /// <summary>
    /// 音效是否开启
    /// </summary>
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
        set
        {
            // Switching off disables the music component straight away, while effects are refused
            // later inside Play.
            isOpen = value;
            backgroundMusic.enabled = isOpen;
        }
    }
    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioSource BackgroundMusic {
        get {
            return backgroundMusic;
        }
    }

    public override void OnInit()
    {
        // The music source sits on its own new GameObject, which OnDestroy removes as a whole.
        GameObject obj = new GameObject("music");
        backgroundMusic = obj.AddComponent<AudioSource>();
    }

    public override void OnDestroy()
    {
        if(backgroundMusic != null) {
            Object.Destroy(backgroundMusic.gameObject);
        }
    }

    public void SetBgValue() {
        backgroundMusic.volume = audioMultiple;
    }

    #region 停止背景音乐
    public void StopBackgroundMusic()
    {
        if (backgroundMusic != null)
        {
            backgroundMusic.Stop();
        }
    }
    #endregion

    #region 播放背景音乐
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="res">音乐资源地址：Resource下的地址</param>
    public AudioSource PlayBackgroundMusic(string res)
    {
        // The path is relative to a Resources folder, and the loaded clip goes to the clip
        // overload.
        AudioClip clip = Resources.Load<AudioClip>(res);
        return PlayBackgroundMusic(clip);
    }
    #endregion
    #region 播放背景音乐
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="clip">音乐资源文件</param>
    public AudioSource PlayBackgroundMusic(AudioClip clip)
    {
        // The clip is assigned only when it differs, so calling again with the current clip
        // neither resets nor restarts it.
        if (backgroundMusic.clip != clip)
        {
            backgroundMusic.clip = clip;
            backgroundMusic.loop = true;
        }
        // Volume and the on/off state are applied only when playback starts here. A call while
        // music is already playing leaves them unchanged.
        if (!backgroundMusic.isPlaying)
        {
            backgroundMusic.Play();
            backgroundMusic.volume = audioMultiple;
            backgroundMusic.enabled = isOpen;
        }
        return backgroundMusic;
    }
    #endregion

    #region 播放音效
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="clip">音效资源文件</param>
    public AudioSource Play(AudioClip clip)
    {
        return Play(clip, false);
    }
    #endregion

    #region 播放音效
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="clip">音效资源文件</param>
    public AudioSource Play(AudioClip clip, bool loop)
    {
        return Play(clip, loop, Vector3.zero);
    }
    #endregion


    #region 播放指定位置音乐
    /// <summary>
    /// 使用UnityEngine播放资源
    /// </summary>
    /// <param name="clip">音效资源文件</param>
    /// <param name="loop">是否循环播放</param>
    public AudioSource Play(AudioClip clip, bool loop, Vector3 position)
    {
        return Play(clip, loop, position, 1.0f);
    }
    #endregion
    #region 播放指定位置音乐
    /// <summary>
    /// 使用UnityEngine播放资源
    /// </summary>
    /// <param name="clip">音效资源文件</param>
    /// <param name="loop">是否循环播放</param>
    public AudioSource Play(AudioClip clip, bool loop, Vector3 position, float volume)
    {
        return Play(clip, loop, position, volume, 1.0f);
    }
    #endregion
    #region 播放指定位置音乐
    /// <summary>
    /// 使用UnityEngine播放资源
    /// </summary>
    /// <param name="clip">音效资源文件</param>
    /// <param name="loop">是否循环播放</param>
    public AudioSource Play(AudioClip clip, bool loop, Vector3 position, float volume, float pitch)
    {
        // With sound off, no object is created and the caller gets null, so callers must check
        // before using the result.
        if (!isOpen)
        {
            return null;
        }
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = position;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        // Effects play at 90% of the requested level times the global scale. For example, volume 1
        // with audioMultiple 0.5 gives 0.45.
        source.volume = volume * audioMultiple * 0.9f;
        source.pitch = pitch;
        source.Play();
        // Looping effects are never destroyed here, so the caller owns the returned source's
        // GameObject. One-shot effects are destroyed after the clip's length in seconds.
        if (loop)
        {
            source.loop = loop;
        }
        else
        {
            Object.Destroy(go, clip.length);
        }
        return source;
    }
    #endregion
}
