/*
 * Numbers its child checkpoints and records the index of the last one reached in a static field.
 * That field survives a scene reload. When the level loads again, the bike named rigid_bike is
 * moved to the recorded checkpoint's position and rotation. Reset sets the index back to -1, so
 * the next load starts from the scene's own bike placement.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour
{
    public static CheckPointController obj;
    GameObject[] checkpoints;
    static GameObject main;
    static int lasttriggered = -1;
    Vector3 savedposition;
    Vector3 savedrotation;
    GameObject bike;

    /// <summary>
    /// This runs before any Start, so obj and main are set before checkpoints can report or TrigPos
    /// is read.
    /// </summary>
    void Awake()
    {
        obj = this;
        main = this.transform.gameObject;
    }
    void Start()
    {
        Init();
        bike = GameObject.Find("rigid_bike");
        if (bike != null)
        {
            if (TrigPos() != null && lasttriggered >= 0)
            {
                bike.transform.position = TrigPos().position;
                bike.transform.eulerAngles = TrigPos().eulerAngles;
            }
        }

    }

    public int TriggeredIndex()
    {
        return lasttriggered;
    }


    void Init()
    {
        checkpoints = new GameObject[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++)
        {
            checkpoints[i] = this.transform.GetChild(i).gameObject;
            // Every child must carry a CheckPoint; its index becomes its child order, 0 first.
            checkpoints[i].GetComponent<CheckPoint>().index = i;
        }
    }


    public void CallTrigger(int indx, Vector3 pos, Vector3 rot)
    {
        lasttriggered = indx;
    }



    public static void Reset()
    {
        lasttriggered = -1;

    }

    public static Transform TrigPos()
    {
        Transform t =null;
        // With -1 there is no checkpoint and null is returned; otherwise the child at that index
        // is returned, so a stored index needs the same child order on reload.
        if (lasttriggered != -1)
        {
             t = main.transform.GetChild(lasttriggered);
               
        }
        return t;
    }

}
