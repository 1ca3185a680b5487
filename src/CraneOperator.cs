/*
 * Swings RotObj back and forth about one local axis. Start first turns the object by
 * +dist_from_center on the chosen axis. It then tweens to the first angle minus twice that
 * distance, ping-ponging forever with rtime per leg. For example, starting at x = 0 with distance
 * 5, it is set to 5 and swings between 5 and -5. Triggered, called by the break trigger, hides the
 * rope.
 */
using UnityEngine;

public class CraneOperator : MonoBehaviour
{
    public RevAxis axis;
    public GameObject RotObj;
    [Header("Breaking Point")]
    public GameObject breaktrigger;
    public GameObject Rope;
    public float dist_from_center = 5;
    public float rtime = 1;
    void Start()
    {
        // Each axis branch does the same steps on its own component; only the one matching axis
        // runs.
        if (axis == RevAxis.X)
        {
            Vector3 t = RotObj.transform.localEulerAngles;
            t.x = t.x + dist_from_center;
            RotObj.transform.localEulerAngles = t;
            float d = t.x - dist_from_center * 2;
            iTween.RotateTo(RotObj, iTween.Hash("x", d, "time", rtime, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong, "islocal", true));
        }
        if (axis == RevAxis.Y)
        {
            Vector3 t = RotObj.transform.localEulerAngles;
            t.y = t.y + dist_from_center;
            RotObj.transform.localEulerAngles = t;
            float d = t.y - dist_from_center * 2;
            iTween.RotateTo(RotObj, iTween.Hash("y", d, "time", rtime, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong, "islocal", true));
        }
        if (axis == RevAxis.Z)
        {
            Vector3 t = RotObj.transform.localEulerAngles;
            t.z = t.z + dist_from_center;
            RotObj.transform.localEulerAngles = t;
            float d = t.z - dist_from_center * 2;
            iTween.RotateTo(RotObj, iTween.Hash("z", d, "time", rtime, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong, "islocal", true));
        }
    }

    public void Triggered()
    {
        Rope.SetActive(false);
    }
}
