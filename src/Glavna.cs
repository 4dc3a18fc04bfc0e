using UnityEngine;

/// <summary>
/// Sits on "GlavnaSkripta" in ScenaPlay and hands ButtonManager the four character objects.
/// </summary>
public class Glavna : MonoBehaviour
{
    public GameObject Scena1;
    public GameObject Scena2;
    public GameObject Scena3;
    public GameObject Scena4;

    public GameObject GetScena1() { return Scena1; }

    public GameObject GetScena2() { return Scena2; }

    public GameObject GetScena3() { return Scena3; }

    public GameObject GetScena4() { return Scena4; }
}
