/*
 * Controls background, click and character-introduction audio from the PlayerPrefs key "sound",
 * where only 1 means on. Start enables or disables the two AudioSources once. The introduction
 * methods find a character button by hierarchy path, swap in its clip and play it only when sound
 * is on, and the Stop methods halt that button's source.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    /// <summary>
    /// Cached setting; PlayClickSound refreshes it, while the introduction methods read their own
    /// local copy.
    /// </summary>
    private int sound;
    public AudioSource homeScena;
    public AudioSource click;

    public AudioClip introduceDinah;
    public AudioClip introduceAria;
    public AudioClip introducePhilip;
    public AudioClip introduceCharacter4;

    void Start()
    {
        // A missing key counts as 0, so sound starts off until set to 1.
        sound = PlayerPrefs.GetInt("sound", 0);
      

        if (sound == 1)
        {
            click.enabled = true;
            homeScena.enabled = true;
        }
        else
        {
            homeScena.enabled = false;
            click.enabled = false;
        }
    }
    void Update()
    {
        
    }
    public void soundChooseGame()
    {
        
    }

    public void PlayIntroduceDinah()
    {
		// GameObject.Find skips inactive objects, so the button must be active or the lookup
		// returns null.
		int sound = PlayerPrefs.GetInt("sound",0);
        string path = "Characters/Holder/ScrollRect/Holder/Button1";
        GameObject go = GameObject.Find(path);
        // The clip is assigned even when sound is off, so a later Play uses it.
        go.GetComponent<AudioSource>().clip = introduceDinah;
         if (sound == 1)
         {
            go.GetComponent<AudioSource>().Play();
            // Set after Play starts; PlayIntroduceCharacter4 leaves the volume as it was.
            go.GetComponent<AudioSource>().volume=1.2f;
         }
    }

    public void PlayIntroduceAria()
    {
	 int sound = PlayerPrefs.GetInt("sound",0);
        string path = "Characters/Holder/ScrollRect/Holder/Button2";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().clip = introduceAria;
        if (sound == 1)
        {
            go.GetComponent<AudioSource>().Play();
            go.GetComponent<AudioSource>().volume=1.2f;
          
           }
    }

    public void PlayIntroducePhilip()
    {
		int sound = PlayerPrefs.GetInt("sound",0);
        string path = "Characters/Holder/ScrollRect/Holder/Button3";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().clip = introducePhilip;
        if (sound == 1)
        {
            go.GetComponent<AudioSource>().Play();
            go.GetComponent<AudioSource>().volume=1.2f;
          }
    }

    public void PlayIntroduceCharacter4()
    {
		int sound = PlayerPrefs.GetInt("sound",0);
        string path = "Characters/Holder/ScrollRect/Holder/Button4";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().clip = introduceCharacter4;
		  if (sound == 1)
		  {
            go.GetComponent<AudioSource>().Play();

		  }   
    }

    /// <summary>
    /// The Stop methods likewise need the button active to find it.
    /// </summary>
    public void StopIntroduceCharacter1()
    {
        string path = "Characters/Holder/ScrollRect/Holder/Button1";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().Stop();
    }
    public void StopIntroduceCharacter2()
    {
        string path = "Characters/Holder/ScrollRect/Holder/Button2";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().Stop();
    }
    public void StopIntroduceCharacter3()
    {
        string path = "Characters/Holder/ScrollRect/Holder/Button3";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().Stop();
    }
    public void StopIntroduceCharacter4()
    {
        string path = "Characters/Holder/ScrollRect/Holder/Button4";
        GameObject go = GameObject.Find(path);
        go.GetComponent<AudioSource>().Stop();       
    }
    public void PlayClickSound()
    {
        // Without the key, the value from Start stays, which is 0 if the key was missing then too;
        // e.g. a pref set to 1 after Start takes effect on the next click.
        if (PlayerPrefs.HasKey("sound"))
        {
            sound = PlayerPrefs.GetInt("sound");
        }
        if (sound == 1)
        {
            // Keeping enabled in step lets a source turned off in Start play once sound is
            // switched on.
            click.enabled = true;
        }
        else
        {
            click.enabled = false;
        }
        if (sound == 1)
        {
            click.Play();
        }
    }

}
