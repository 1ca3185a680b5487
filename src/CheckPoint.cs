/*
 * Marks a checkpoint as reached the first time char_anim enters it, and reports this checkpoint's
 * index to the checkpoint controller. If the checkpoint has an effect child, the effect's second
 * child rises 5 units over one second, and the whole effect is hidden three seconds later.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    bool activated=false;
    /// <summary>
    /// Set by the checkpoint controller from this object's sibling order; it stays -1 only until
    /// that happens.
    /// </summary>
    public int index=-1;
    GameObject eff;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.name == "char_anim")
        {
            if (!activated)
            {
                activated = true;
                // The transform three parents above the collider is taken as the rider object, and
                // its position and angles are what get passed along.
                CheckPointController.obj.CallTrigger(index, other.transform.parent.parent.parent.position,other.transform.parent.parent.parent.eulerAngles);
                print("CheckPoint Triggered " + index + " name:" + other.transform.parent.parent.parent.name);
                if (this.transform.childCount > 0)
                {
                    eff = this.transform.GetChild(0).gameObject;
                    GameObject top = eff.transform.GetChild(1).gameObject;
                    iTween.MoveTo(top, iTween.Hash("y", top.transform.position.y + 5, "time", 1f));
                    Invoke("HideEff", 3f);
                }
            }

        }
    }

    void HideEff()
    {
        eff.SetActive(false);
    }
}
