using UnityEngine;

/// <summary>
/// Which clothing categories are bought for which character (kept in PlayerPrefs), and the locks
/// over the element buttons of the open category.
/// </summary>
public class ShopItemsScript : MonoBehaviour
{
    public ButtonManager buttonManager;

    string Kljuc(int lik, int komad)
    {
        return "Kupljeno_L" + lik + "K" + komad;
    }

    public bool IsUnlocked(int lik, int komad)
    {
        return PlayerPrefs.GetInt(Kljuc(lik, komad), 0) == 1;
    }

    public void Kupi(int lik, int komad)
    {
        PlayerPrefs.SetInt(Kljuc(lik, komad), 1);
        CheckIsUnlock(lik);
    }

    /// <summary>
    /// Lock i covers element button i, which is item i + 1: it shows when ButtonManager.lockedItems
    /// lists that item of the open category for the character, unless the category is bought.
    /// </summary>
    public void CheckIsUnlock(int lik)
    {
        int komad = ButtonManager.komadOdece;
        Transform katanac = buttonManager.katanac;
        for (int i = 0; i < katanac.childCount; i++)
        {
            string stavka = "*L" + lik + "K" + komad + "E" + (i + 1).ToString("00") + "*";
            katanac.GetChild(i).gameObject.SetActive(!IsUnlocked(lik, komad) && ButtonManager.lockedItems.Contains(stavka));
        }
    }

    public void RemoveLocks()
    {
        foreach (Transform katanac in buttonManager.katanac)
        {
            katanac.gameObject.SetActive(false);
        }
    }
}
