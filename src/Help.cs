/*
 * Fades a help image in and, after one second, counts down for about a second. It then records in
 * PlayerPrefs that help was seen and loads the selected level's scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Help : MonoBehaviour {

    public Image helpimg;
	// Use this for initialization
	void Start () {
        StartCoroutine(FadeIn());
        Invoke("CloseImg", 1);
	}

    void CloseImg()
    {
        StartCoroutine(FadeOut());
    }
	
    IEnumerator FadeIn()
    {
        Color col = helpimg.color;
        float ft = 0;
        // Alpha rises by 0.01 every 0.1 s, so full opacity takes about ten seconds; the level load
        // from FadeOut comes first.
        while (ft <= 10)
        {
            col.a = ft;
            helpimg.color = col;
            yield return new WaitForSeconds(0.1f);
            ft += 0.01f;
        }
    }


    IEnumerator FadeOut()
    {
        float ft = 1;
        while (ft > 0)
        {
            yield return new WaitForSeconds(0.05f);
            ft -= 0.05f;
        }
        PlayerPrefs.SetString("bmxracerhelpkey", "keysetted");
        Application.LoadLevel("Level " + GameManager.selectedlevel);
    }
}
