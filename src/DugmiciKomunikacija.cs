/*
 * Outside the editor, passes a button label to a method on the current Android activity and then
 * logs it; in the editor it does nothing.
 */
using UnityEngine;

public class DugmiciKomunikacija : MonoBehaviour {

    public void ButtonClick(string button)
    {
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("callFlurry", button);
                }
            }
            Debug.Log(button);
        }
    }

}
