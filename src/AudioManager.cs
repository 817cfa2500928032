/*
 * Shared base for the sound managers. A subclass sets the source count, default volume, loop flag
 * and resource folder, then calls Init. Init builds that many AudioSources on this object and
 * indexes every clip in the folder by name. Start copies the saved mute flag and subscribes to its
 * changes, while pitch and the mute/resume helpers act on every source in the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviourWithInit
{
    //音声の再生速度を変えるフィールド
    protected float _pitch = 1.0f;

    protected string _nextAudioName;
    protected List<AudioSource> _audioSourceList = new List<AudioSource>();
    protected Dictionary<string, AudioClip> _audoClipDic = new Dictionary<string, AudioClip>();

    protected bool _isMute;
    protected int _audioSourceNum; //声源中能播放的数量
    protected float _volumeDefult; //声音的音量
    protected bool _isLoop; //是否循环
    protected string _audioDirectoryPath;//音频的目录路径

    /// <summary>
    /// Reads the protected settings, so subclasses must assign them before calling base.Init; with
    /// _audioSourceNum at 0 no sources are made.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        if (!gameObject.GetComponent<AudioListener>()) gameObject.AddComponent<AudioListener>();

        for (var i = 0; i < _audioSourceNum; i++)
        {
            var tmp = gameObject.AddComponent<AudioSource>();
            tmp.playOnAwake = false;
            //tmpにボリュームとループを設定している。
            tmp.volume = _volumeDefult;
            tmp.loop = _isLoop;

            _audioSourceList.Add(tmp);
        }
        //LoadAll以下の音声ファイルを_audioClipDicに入れている。
        object[] audioClips = Resources.LoadAll(_audioDirectoryPath);
        // The foreach casts each loaded object to AudioClip; a clip name that appears twice keeps
        // the last clip loaded.
        foreach (AudioClip audioClip in audioClips)
        {
            _audoClipDic[audioClip.name] = audioClip;
        }
    }

    protected virtual void Start()
    {
        _isMute = UserData.IsMute;
        UserData.OnChangeMuteSetting += SetIsMute;
    }

    //モードをセットする関数
    protected virtual void SetIsMute(bool isMute)
    {
        _isMute = isMute;
    }
    //再生スピードを変えるメソッド
    public virtual void ChangePitch(float pitch)
    {
        // An equal pitch returns early, so repeated calls leave the sources untouched.
        if (_pitch == pitch) return;
        _pitch = pitch;
        foreach (var audioSource in _audioSourceList)
        {
            audioSource.pitch = pitch;
        }
    }

    protected virtual bool IsBGM()
    {
        return true;
    }

    protected virtual void muteAll()
    {
        // Sets AudioSource.mute only; _isMute, which the play methods check, stays as it was.
        foreach (var audioSource in _audioSourceList)
        {
            audioSource.mute = true;
        }
    }

    protected virtual void resumeAll()
    {
        foreach (var audioSource in _audioSourceList)
        {
            audioSource.mute = false;

        }
    }
}
