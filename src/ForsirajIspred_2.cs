/*
 * At start, puts the assigned object's renderer on the "dugmici" sorting layer.
 */
using UnityEngine;

public class ForsirajIspred_2 : MonoBehaviour
{

    public GameObject obj;

    void Start()
    {
        obj.GetComponent<Renderer>().sortingLayerName = "dugmici";
    }


}
