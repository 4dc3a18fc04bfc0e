using UnityEngine;

/// <summary>
/// Clicks, the camera sound and the characters' voices in ScenaPlay. As Sound does in ScenaMain,
/// each plays only while the "sound" pref is 1.
/// </summary>
public class Voice : MonoBehaviour
{
    public AudioSource klik;
    public AudioSource klikShuffle;
    public AudioSource kamera;
    // The voices are the AudioSources on Scena1/Character1 .. Scena4/Character4.
    public AudioSource dinah;
    public AudioSource aria;
    public AudioSource philip;
    public AudioSource character4;

    void Pusti(AudioSource zvuk)
    {
        if (PlayerPrefs.GetInt("sound", 0) == 1)
        {
            zvuk.Play();
        }
    }

    public void PlaySoundKlik() { Pusti(klik); }

    public void PlaySoundKlikShuffle() { Pusti(klikShuffle); }

    public void PlaySoundKamera() { Pusti(kamera); }

    public void DinahPrica() { Pusti(dinah); }

    public void AriaPrica() { Pusti(aria); }

    public void PhilipPrica() { Pusti(philip); }

    public void Character4Prica() { Pusti(character4); }
}
