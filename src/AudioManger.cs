/*
 * Plays background music and sound effects through AudioController, naming each audio item after
 * an enum member. The first access to Instance instantiates the Audio/AudioContainer prefab, keeps
 * it across scenes and attaches this component to it. Every sound and track is then played under
 * that container's transform. A music request is skipped when that track is already current. Each
 * effect id is capped at three simultaneous copies, and coin pickups step through numbered
 * variants.
 */
using UnityEngine;
using CustomET;

public class AudioManger : MonoBehaviour
{
    /// <summary>
    /// Member names must match the music audio ids exactly, because PlayMusic passes the value's
    /// ToString.
    /// </summary>
    public enum MusicName
    {
        BG_Null = 0,            //null
        BG_UI = 1,              //开始界面
        BG_UI_Start = 2,        //开始动画界面
        BG_Game = 3,            //跑图界面
        BG_Game_Water = 4,      //水下
        BG_Game_Boss = 5,       //Boss
        BG_Game_Enlarge = 6,    //升级
    }

    public enum SoundName
    {
        G_Jump,
        G_SecondJump,
        G_SecondJump_Exert,
        G_Attack1,
        G_Attack2,
        G_Attack3,
        G_Attack3_Exert,
        G_Perfect,
        G_CountDown,
        G_GetCoin,
        G_GetGold,
        G_GetScore,
        G_GetHightScore,
        G_HightJump,
        G_GetProp,
        G_ShieldBreak,
        G_MoneyLash,
        G_EnterSpace,
        G_Roll,
        G_Drowning,
        G_UnderWater,
        Mons_Slm_Die,
        Mons_Xrz_Die,
        Mons_Boss_BeHurt,
        Role_Bacon_Show,
        Role_Bacon_StartGame,
        Role_Box_Show,
        Role_Box_StartGame,
        Role_Spider_Show,
        Role_Spider_StartGame,
        Role_Dive_Show,
        Role_Dive_StartGame,
        Role_Armor_Show,
        Role_Armor_StartGame,
        Role_Dub_HighJump,
        Role_Dub_BeHurt,
        Role_Dub_Storm,
        Role_Dub_Skill,
        Role_Dub_Hole,
        Role_Dub_Miss,
        Fairy_Laud1,
        Fairy_Laud2,
        Fairy_Laud3,
        Fairy_Laud4,
        Fairy_RoleDie,
		HB_DD_Fashion,
		HB_DD_Mate,
		HB_DD_Target,
		HB_DD_Activity,
        /// <summary>
        /// Values from 101 on are explicit; lookups use the member name, so the numbers matter only
        /// where a SoundName is converted to int.
        /// </summary>
        UI_Bt_Click = 101,
        UI_Bt_Close,
        UI_Bt_Start,
        UI_GetReward,
        UI_LuckLoop,
        UI_Gamble,
        UI_ListUpdate,
        UI_PassLast,
        UI_Task_Suc,
        UI_Task_Unsuc,
        UI_Task_End,
        UI_Win,
        UI_Lose,
        UI_LuckStart,
        UI_LuckEnd,
    }

    private static AudioManger instance;
    public static AudioManger Instance
    {
        get
        {
            if (instance == null)
            {
                // AudioPool is set before instance, so it already exists when any play call
                // parents audio to it.
                AudioPool = (GameObject)Instantiate(Resources.Load("Audio/AudioContainer"));
                AudioPool.name = "AudioContainer";
                AudioPool.SetActive(true);
                DontDestroyOnLoad(AudioPool);
                instance = AudioPool.AddComponent<AudioManger>();
            }
            return instance;
        }
    }

    public static GameObject AudioPool = null;      //创建一个用于存储将要播放器声音的容器

    /// <summary>
    /// Per-id limit on simultaneous copies, checked in PlaySound.
    /// </summary>
    private int MaxSoundNum = 3;

    /// <summary>
    /// Both volume properties need audio categories named Music and Sound in the container's setup.
    /// </summary>
    public float MusicVolume                        //音量
    {
        get { return AudioController.GetCategory("Music").Volume; }
        set { AudioController.GetCategory("Music").Volume = value; }
    }

    public float SoundVolume
    {
        get { return AudioController.GetCategory("Sound").Volume; }
        set { AudioController.GetCategory("Sound").Volume = value; }
    }

    int GetPlayingAudioNum(string audioId)
    {
        return AudioController.GetPlayingAudioObjectsCount(audioId, false);
    }

    void PlaySound(string audioId, float volumn = 1, float delay = 0)
    {
        // Once three copies of an id are counted as playing, AudioController.StopSound is called
        // for that id before the new copy starts.
        if (GetPlayingAudioNum(audioId) >= MaxSoundNum) { AudioController.StopSound(audioId); }
        AudioController.Play(audioId, AudioPool.transform, volumn, delay);
    }

    void StopSound(string audioId)
    {
        AudioController.Stop(audioId);
    }

    void PlayMusic(string audioId)
    {
        AudioController.PlayMusic(audioId, AudioPool.transform);
    }

    public void PauseSound()                        //停止音效
    {
        AudioController.PauseCategory("Sound");
    }

    public void UnpauseSound()                      //取消停止音效
    {
        AudioController.UnpauseCategory("Sound");
    }

    public void StopMusic()                         //停止背景音乐                
    {
        AudioController.StopMusic();
        curMusicName = MusicName.BG_Null;
    }

    public void PauseMusic()                        //停止背景音乐
    {
        AudioController.PauseMusic();
    }

    public void UnpauseMusic()                      //取消停止背景音乐
    {
        AudioController.UnpauseMusic();
    }

    public void StopAll()                           //一句话直接停止所有音效
    {
        AudioController.StopAll();
    }

    public void PauseAll()                          //一句话直接暂停
    {
        AudioController.PauseAll();
    }

    public void UnpauseAll()                        //一句话直接恢复
    {
        AudioController.UnpauseAll();
    }

    /// <summary>
    /// Reports the length of the first sub-item's clip only; an item with several variants reports
    /// that first one.
    /// </summary>
    float GetAudioLength(string audioId)
    {
        return AudioController.GetAudioItem(audioId).subItems[0].Clip.length;
    }

    public float GetAudioLength(MusicName audioID)
    {
        return GetAudioLength(audioID.ToString());
    }

    public float GetAudioLength(SoundName audioID)
    {
        return GetAudioLength(audioID.ToString());
    }

    public MusicName curMusicName = MusicName.BG_Null;

    public void PlayMusic(MusicName musicName)      //播放背景音乐
    {
        // A request for the current track returns without restarting it.
        if (curMusicName == musicName)
        {
            return;
        }
        curMusicName = musicName;

        switch (musicName)
        {
            default:
                {
                    PlayMusic(musicName.ToString());
                    break;
                }
        }
    }

    /// <summary>
    /// The string must name a SoundName member. Going through the enum also gives G_GetCoin its
    /// numbered-variant handling, whereas StopSoundByName passes the string straight through.
    /// </summary>
    public void PlaySoundByName(string soundName)
    {
        PlaySound(soundName.ToEnum<SoundName>());
    }

    public void StopSoundByName(string soundName)
    {
        StopSound(soundName);
    }

    /// <summary>
    /// Suffix for the next coin sound, from 0 to 7.
    /// </summary>
    int getCoinIndex = new int();
    public void PlaySound(SoundName soundName)      //播放音效
    {
        switch (soundName)
        {
            case SoundName.G_GetCoin:
                {
                    // Plays G_GetCoin_0 up to G_GetCoin_7, so those eight ids must exist; the
                    // index rises by one per coin and then stays at 7.
                    PlaySound(soundName + "_" + getCoinIndex);
                    getCoinIndex += getCoinIndex < 7 ? 1 : 0;
                    // Each coin pushes the reset 0.3 s further out, so coins less than 0.3 s apart
                    // keep stepping up. For example, five coins 0.1 s apart play _0 to _4, and
                    // after a 0.3 s gap the next coin plays _0. Invoke finds the method by name
                    // and runs on scaled time.
                    CancelInvoke("ResetGetCoinIndex");
                    Invoke("ResetGetCoinIndex", 0.3f);
                    break;
                }
            default:
                {
                    PlaySound(soundName.ToString());
                    break;
                }
        }
    }

    public void StopSound(SoundName soundName)
    {
        StopSound(soundName.ToString());
    }

    void ResetGetCoinIndex()
    {
        getCoinIndex = 0;
    }
}
