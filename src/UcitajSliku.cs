using System.IO;
using UnityEngine;

/// <summary>
/// The photo-loading panel (UcitavanjeGame): shows the image that was picked on the device.
/// </summary>
public class UcitajSliku : MonoBehaviour
{
    /// <summary>
    /// Komunikacija.PutanjaSlike sends the picked file's path here.
    /// </summary>
    public void SlikaPutanja_novo(string putanja)
    {
        Texture2D slika = new Texture2D(2, 2);
        slika.LoadImage(File.ReadAllBytes(putanja));
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(slika, new Rect(0, 0, slika.width, slika.height), new Vector2(0.5f, 0.5f));
    }
}
