/*
 * Plays short one-shot effects from Audio/SE over a pool of 30 non-looping sources. Each request
 * takes the first idle source and applies its own pitch and volume. Delayed requests are validated
 * at once but are checked for mute only when they fire.
 */
using UnityEngine;

/// <summary>
/// SEを管理するクラス
/// </summary>
public class SEManager : AudioManager<SEManager>
{
    protected override void Init()
    {
        _audioDirectoryPath = "Audio/SE";
        _audioSourceNum = 30;
        _volumeDefult = 1.0f;
        _isLoop = false;
        base.Init();
    }

    /// <summary>
    /// 遅延して再生するとき用にメソッドを二つに分けています
    /// </summary>
    public void PlaySE(string seName, float delay = 0.0f, float pitch = 1.0f, float volume = 1.0f)
    {
        if (string.IsNullOrEmpty(seName))
        {
            Debug.Log("SE名空です。");
            return;
        }

        if (!_audoClipDic.ContainsKey(seName))
        {
            Debug.Log(seName + "という名前のSEがありません");
            return;
        }

        // A delay of exactly 0 plays in this frame; any other value defers the same arguments
        // through a coroutine.
        if (delay == 0.0f)
        {
            //引数はそのまま渡している
            PlayDelaySE(seName, pitch, volume);
        }
        else
        {
            //引数はそのまま渡して,ディレイしてるだけ
            StartCoroutine(this.DelayMethod(delay, PlayDelaySE, seName, pitch, volume));
        }
    }

    private void PlayDelaySE(string seName, float pitch, float volume)
    {
        //ミュートの時。SEがならない
        if (_isMute) return;

        //空っぽのAudioSourceを探して引数に送っているだけ
        foreach (var seSource in _audioSourceList)
        {
            // When all 30 sources are busy, the loop ends without a match and the effect is
            // dropped.
            if (seSource.isPlaying) continue;
            Play(seSource, pitch, volume, seName);
            break;
        }
    }

    private void Play(AudioSource seSource, float pitch, float volume, string seName)
    {
        // Overwrites the pitch that ChangePitch set on this source.
        seSource.pitch = pitch;
        //インスペクターにあるオブジェクトをDictionaryから取った音源に変えている
        seSource.clip = _audoClipDic[seName];
        //音の大きさを変えている
        seSource.volume = volume;
        seSource.Play();
    }

    public void StopSE(string seName)
    {
        foreach (var seSource in _audioSourceList)
        {
            // Sources that have never played have no clip and are skipped.
            if (!seSource.clip) continue;
            if (seSource.clip.name == seName)
            {
                seSource.Stop();
            }
        }
    }

    protected override bool IsBGM()
    {
        return false;
    }
    public void muteAll() {
        base.muteAll();
    }

    public void resumeAll() {
        base.resumeAll();
    }
}
