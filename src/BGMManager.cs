/*
 * Plays one looping background track from Audio/BGM through the single source the base class
 * creates. PlayBGM swaps the clip and starts it, and FadeOutBGM sets a flag that Update turns into
 * a falling volume. When the volume reaches zero the track stops and any queued name is played.
 * The last requested name is kept so that unmuting can restart it.
 */
using UnityEngine;

/// <summary>
/// BGMを管理するクラス
/// </summary>
public class BGMManager : AudioManager<BGMManager>
{
    private bool _isFadeOut;
    private string _lastBGMName = string.Empty;
    
    /// <summary>
    /// Settings are assigned before base.Init because that call builds the source and loads the
    /// clips from them.
    /// </summary>
    protected override void Init()
    {
        //渡す引数をセットしている
        _audioDirectoryPath = "Audio/BGM";
        _audioSourceNum = 1;
        _volumeDefult = 1.0f;
        _isLoop = true;
        //渡した引数を、AudioManagerのInitに渡している
        base.Init();
        //AutoBGMSwitcherクラスをAddComponentしている
        gameObject.AddComponent<AutoBGMSwitcher>();
    }

    private void Update()
    {
        if (!_isFadeOut) return;

        //一定の値を引き続ける減算をしたい場合はdeltaTimeを掛ける
        _audioSourceList[0].volume -= Time.deltaTime*0.9f;

        if (_audioSourceList[0].volume <= 0.0f)
        {
            //0になったら止めてから、次の音を再生する
            StopBGM();
            
            if (!string.IsNullOrEmpty(_nextAudioName))
                PlayBGM(_nextAudioName);
             
            
        }
        
    }

    public void ChangeLoop(bool isLoop)
    {
        _audioSourceList[0].loop = isLoop;
    }

    public void PlayBGM(string bgmName)
    {
        //音が鳴らないときのエラー
        if (string.IsNullOrEmpty(bgmName))
        {
            Debug.LogWarning("BGM名空です。");
            return;
        }
        //音が鳴らないときのエラー
        if (!_audoClipDic.ContainsKey(bgmName))
        {
            Debug.LogWarning(bgmName + "という名前のBGMがありません");
            return;
        }
        // Stored before the mute check, so a track requested while muted still plays once sound is
        // turned back on.
        _lastBGMName = bgmName;

        //ミュート中は再生しない
        if (_isMute) return;

        //すでに再生している時
        if (_audioSourceList[0].isPlaying && _audioSourceList[0].clip.name == bgmName) return;
        //フェードアウトの状態をやめて
        _isFadeOut = false;
        //もう１度、ボリュームを大きくして
        _audioSourceList[0].volume = _volumeDefult;
        //次の音源をナシにして
        _nextAudioName = string.Empty;
        //インスペクターにある音源をDictionaryに入ってるbgmに変えて
        _audioSourceList[0].clip = _audoClipDic[bgmName];
        //最後にプレイを押す
        _audioSourceList[0].Play();
    }

    public void StopBGM()
    {
        _audioSourceList[0].Stop();
        _audioSourceList[0].volume = _volumeDefult;
        _isFadeOut = false;
    }

    //フェードアウトを開始し、終わったら次のBGMを再生する
    public void FadeOutBGM(string nextBGMName = "")
    {
        _isFadeOut = true;
        // The default empty name means the fade ends in silence with nothing queued.
        _nextAudioName = nextBGMName;
    }

    public void Pause()
    {
        _audioSourceList[0].Pause();
        _audioSourceList[0].volume = _volumeDefult;
        _isFadeOut = false;
    }

    public void Resume()
    {
        _audioSourceList[0].UnPause();
    }

    protected override void SetIsMute(bool isMute)
    {
        // The base sets _isMute first, so on unmute PlayBGM sees false and plays the last track.
        base.SetIsMute(isMute);
        //ミュートなら停止
        if (isMute)
        {
            StopBGM();
        }
        else
        {
            PlayBGM(_lastBGMName);
        }
    }

    protected override bool IsBGM()
    {
        return true;
    }

    /// <summary>
    /// Public wrappers over the protected base helpers, applied to this manager's source.
    /// </summary>
    public void muteAll()
    {
        base.muteAll();
    }
    public void resumeAll()
    {
        base.resumeAll();
    }
}
