/*
 * Each time it is enabled, applies the Inspector's sorting layer name and order to the assigned
 * object's Renderer.
 */
using UnityEngine;

public class ispredText : MonoBehaviour
{

    public  GameObject gameObject;

    public string sortingLayerName;
    public int sortingOrder;
    void OnEnable()
    {

        gameObject.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
}
