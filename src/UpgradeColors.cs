/*
 * Stores itself in static obj during Awake, then on Start writes _color, red by default, into the
 * assigned material.
 */
using UnityEngine;

public class UpgradeColors : MonoBehaviour {

    public static UpgradeColors obj;

    public Material mat;

    public Color _color = Color.red;

    public int currentcolor = -1;

    // Use this for initialization
    void Awake()
    {
        obj = this;

    }
    void Start()
    {
        Debug.Log("Selected Bike" + GameManager.selectedbike);
        mat.color = _color;
    }
}
