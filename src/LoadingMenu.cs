/*
 * Plays open and close triggers on two loading-curtain animators, one under MenuChoose and one
 * under MainScena, finding each object by hierarchy path on every call; GameObject.Find skips
 * inactive objects, so the curtain must be active.
 */
using UnityEngine;

public class LoadingMenu
{
    public void MainZatvoriZavesu()
    {
        GameObject zavesa = GameObject.Find("MenuChoose/LoadingMain");//Zavesa
        zavesa.GetComponent<Animator>().SetTrigger("zatvori");
    }

    public void MainOtvoriiZavesu()
    {
        GameObject zavesa = GameObject.Find("MenuChoose/LoadingMain");//Zavesa
        zavesa.GetComponent<Animator>().SetTrigger("otvori");
    }

    public void ScenaOtvoriZavesu()
    {
        GameObject zavesa = GameObject.Find("MainScena/Loading");//Zavesa
        zavesa.GetComponent<Animator>().SetTrigger("otvori");
    }

    public void ScenaZatvoriZavesu()
    {
  
        GameObject zavesa = GameObject.Find("MainScena/Loading");
        zavesa.GetComponent<Animator>().SetTrigger("zatvori");
    }
}
