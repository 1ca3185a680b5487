/*
 * On the first entry of char_anim, sets the static completed flag and opens the completion screen.
 */
using UnityEngine;

public class LCCheck : MonoBehaviour
{
    public static bool completed = false;
    bool lc;
    void OnTriggerEnter(Collider other)
    {
        print("got obj:" + other.name);
        if (other.name == "char_anim")
        {
            if (!lc)
            {
                lc = true;
                completed = true;
                UIManager.Instance.ShowComplete();
            }

        }
    }

}
