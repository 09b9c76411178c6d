/*
 * Plays sound effects by putting an AudioSource on a given object, with clips loaded from
 * Resources under "UIPrefab/Music/". It also controls the background music on the main camera's
 * AudioSource. IsPlay gates every effect and toggles the background track.
 */
using UnityEngine;

public class MusicMgr : SingleClass<MusicMgr>
{
    //播放按钮点击音效
    public void AddClickMusic(GameObject obj)
    {
        if (IsPlay == false) return;
        var musicSource = obj.GetComponent<AudioSource>();
        if (musicSource == null)
        {
            // The clip is loaded only when the source is created. An object that already has an
            // AudioSource keeps its old clip, even if a different name is passed.
            musicSource = obj.AddComponent<AudioSource>();
            musicSource.clip = Resources.Load("UIPrefab/Music/hit", typeof(AudioClip)) as AudioClip;
        }
        musicSource.Play();
    }
    public void PlayMusci(GameObject obj, string MusicName)
    {
        if (IsPlay == false) return;
        if (obj == null || obj.activeSelf==false)
        {
            // Each call with a null or inactive object creates a new unnamed GameObject to hold
            // the sound.
            obj = new GameObject();
        }
        var musicSource = obj.GetComponent<AudioSource>();
        if (musicSource == null)
        {
            musicSource = obj.AddComponent<AudioSource>();
            musicSource.clip = Resources.Load("UIPrefab/Music/" + MusicName, typeof(AudioClip)) as AudioClip;
        }
        musicSource.Play();
    }
    //音乐的开与关
    public bool IsPlay = true;

    public void OnOff()
    {
        if (IsPlay)
        {
            IsPlay = false;
            Camera.main.GetComponent<AudioSource>().Stop();
        }
        else
        {
            IsPlay = true;
            Camera.main.GetComponent<AudioSource>().Play();
        }
    }


    int music_ha_type=0;
    public void PlayEffHa()
    {
        // Alternates between the "ha1" and "ha2" clips on successive calls.
        if (music_ha_type==0)
        {
            GameObject Obj = GameObject.Find("ha1");
            // Reuses the object found by name, so its AudioSource and clip from the earlier call
            // are kept.
            if (Obj!=null)
            {
                PlayMusci(Obj, "ha1");
            }
            else
            {
                GameObject haObj = new GameObject("ha1");
                PlayMusci(haObj, "ha1");
            }
            music_ha_type = 1;
        }
        else if(music_ha_type == 1)
        {
            GameObject Obj = GameObject.Find("ha2");
            if (Obj != null)
            {
                PlayMusci(Obj, "ha2");
            }
            else
            {
                GameObject haObj = new GameObject("ha2");
                PlayMusci(haObj, "ha2");
            }
            music_ha_type = 0;
        }
    }

    public void ChangeMainMusic(int type)
    {

        Camera.main.GetComponent<AudioSource>().Stop();
        string MusicName = "UIPrefab/Music/bg";
        // Every type value loads the same clip path.
        if (type == 1)
        {           
            MusicName = "UIPrefab/Music/bg";
        }
        Camera.main.GetComponent<AudioSource>().clip = Resources.Load(MusicName, typeof(AudioClip)) as AudioClip;
        // The clip is swapped even while muted, so a later OnOff plays the new track.
        if (IsPlay)
        {
            Camera.main.GetComponent<AudioSource>().Play();
        }
    }
}
