using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dresses one character: each category has its part on the character, and hair goes through
/// the character's KosaAnimSkripta. Also marks the element buttons as active or normal.
/// </summary>
public class MenjajTeksturu : MonoBehaviour
{
    // One part per category index, as ButtonManager.GetIconPath orders them; the "-----" slots
    // and Kosa have none.
    public SpriteRenderer[] delovi;
    public KosaAnimSkripta kosa;
    public Image[] dugmici;
    public Sprite imgActive;
    public Sprite imgNormal;

    string[] likovi = new string[] { "Dinah", "Aria", "Philip", "Character4" };
    string[] nizFolder = new string[] { "Haljine", "Majice", "Suknje", "Pantalone", "Rukavice", "Carape", "Cipele", "Dodaci", "-----", "Kosa", "-----", "Naocare", "-----", "Ogrlice" };

    /// <summary>
    /// Puts item brOdece of category komad on character lik, from
    /// Resources "Odeca/&lt;character&gt;/&lt;category folder&gt;/&lt;brOdece&gt;".
    /// </summary>
    public void PromeniOdecu(int lik, int komad, int brOdece, bool shuffle)
    {
        string putanja = "Odeca/" + likovi[lik] + "/" + nizFolder[komad] + "/" + brOdece;
        if (nizFolder[komad] == "Kosa")
        {
            kosa.ChangeHair(putanja);
        }
        else
        {
            delovi[komad].sprite = Resources.Load<Sprite>(putanja);
        }
    }

    /// <summary>
    /// Shows element button n as active and the others as normal; a number past the end resets all.
    /// </summary>
    public void ResetButtons(int n)
    {
        for (int i = 0; i < dugmici.Length; i++)
        {
            dugmici[i].sprite = i == n ? imgActive : imgNormal;
        }
    }

    public void SetBtnElemBackground(int index)
    {
        ResetButtons(index);
    }
}
