using UnityEngine;

/// <summary>
/// Shows one of the backgrounds of ScenaPlay on its SpriteRenderer.
/// </summary>
public class PromeniPozadinu : MonoBehaviour
{
    public SpriteRenderer pozadina;
    public Sprite[] pozadine;
    public ParticleSystem efekat;
    int trenutna = -1;

    /// <summary>
    /// Shows the next background, after the last one the first again; true also plays the effect.
    /// </summary>
    public void Promeni(bool efekti)
    {
        SetBackground((trenutna + 1) % pozadine.Length);
        if (efekti)
        {
            efekat.Play();
        }
    }

    public void SetBackground(int broj)
    {
        trenutna = broj;
        pozadina.sprite = pozadine[broj];
    }
}
