/*
 * Wraps the ClockStone AudioController. Init sets the "music" and "sound" category volumes from
 * saved on/off flags. Playback looks up a MusicInfo static-data entry by name and applies that
 * entry's file name and volume. Play is for one-shot effects and is silenced by a settings flag.
 * PlayMusic and ChangeBGM handle background music, and ChangeBGM remembers the last track name so
 * that the same track is not restarted.
 */
using ClockStone;
using EasyExcelGenerated;
using UnityEngine;

/// <summary>
/// 音乐管理器
/// </summary>
public class AudioManager : CSingleton<AudioManager>
{
    /// <summary>
    /// 当前播放的BGM
    /// </summary>
    private string nowBGM;

    public void Init()
    {
        // Volume is either 100 or 0 with nothing in between, so each saved flag mutes or unmutes a
        // whole category.
        if (CenterManager.centerData.openBg == true)
        {
            AudioController.GetCategory("music").Volume = 100;
        }
        else
        {
            AudioController.GetCategory("music").Volume = 0;
        }
        if (CenterManager.centerData.openSound == true)
        {
            AudioController.GetCategory("sound").Volume = 100;
        }
        else
        {
            AudioController.GetCategory("sound").Volume = 0;
        }
    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void StopMusic()
    {
        // Only the category volume changes here, and nowBGM is left as it was, so a later
        // ChangeBGM with the same name still returns early.
        AudioController.GetCategory("music").Volume = 0;
    }
    /// <summary>
    /// 根据名字播放对应音乐或者音效
    /// </summary>
    /// <param name="name"></param>
    public void Play(string name)
    {
        // The setting is read on every call, so toggling it takes effect at once without changing
        // category volumes.
        if (SettingsCtro.settingsData.SoundEffect == false)
        {
            return;
        }
        MusicInfo musicInfo = StaticData.Instance.GetInfo<MusicInfo>(name);
        // Names with no MusicInfo entry are ignored without logging.
        if (musicInfo != null)
        {
            AudioObject audio = AudioController.Play(musicInfo.Filename);
            if (audio != null)
            {
                audio.volume = musicInfo.Volume;
            }
        }
    }

    /// <summary>
    /// 关闭音效
    /// </summary>
    public void StopSound(string name)
    {
        AudioController.Stop(name);
    }

    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public void BtClick()
    {
        Play("Tap");
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void PlayMusic(string name)
    {
        MusicInfo musicInfo = StaticData.Instance.GetInfo<MusicInfo>(name);
        if (musicInfo != null)
        {
            AudioObject audio = AudioController.PlayMusic(musicInfo.Filename, 1, 0, 0);
            if (audio != null)
            {
                audio.volume = musicInfo.Volume;
            }
        }
    }

    /// <summary>
    /// 切换到某音乐
    /// </summary>
    /// <param name="name"></param>
    public void ChangeBGM(string name)
    {
        // Repeated requests for the current track stop here; nowBGM is updated even when PlayMusic
        // found no entry for the name.
        if (nowBGM == name)
        {
            return;
        }
        PlayMusic(name);
        nowBGM = name;
    }
}
