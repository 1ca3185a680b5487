/*
 * When the object named char_anim enters this trigger, each listed part gets a gravity rigidbody
 * with the set mass so it falls, and is destroyed seven seconds later; the linked crane then hides
 * its rope.
 */
using UnityEngine;

public class BreakTrigger : MonoBehaviour {
    public GameObject[] Body;
    public int Mass = 1;
    public CraneOperator crane;
    bool broken;
	// Use this for initialization
	void Start () {
	
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.name == "char_anim")
        {
            // The parts break only on the first entry.
            if (!broken)
            {
                broken = true;
                for (int i = 0; i < Body.Length; i++)
                {
                    Rigidbody rb = Body[i].AddComponent<Rigidbody>();
                    rb.useGravity = true;
                    rb.mass = Mass;
                    DestroyBody(Body[i]);
                }
            }

            // Unlike the break, this runs on every entry by char_anim.
            if (crane != null)
            {
                crane.Triggered();
            }


        }
    }



    void DestroyBody(GameObject g)
    {
        Destroy(g, 7);
    }
}
