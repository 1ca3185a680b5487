// The start: does the engine's part for the game's scripts. It builds the scenes (Scenes.cs), runs
// the frames, and takes a player's clicks and touches from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Frame calls this builder for each pending scene, so it must be set before the first
        // Frame.
        Application.sceneBuilder = Scenes.Build;
        Application.LoadLevel("Menu");
        // LoadLevel only records the name; this Frame builds the Menu scene and wakes its objects,
        // and their Start runs on the next Frame.
        Application.Frame();
        Show(null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            // Scenes.Find also finds inactive objects, so enable can reach hidden pages; an
            // unknown name leaves target null and the line ends in the usage message.
            GameObject target = word.Length > 1 ? Scenes.Find(word[1]) : null;
            GameObject rider = Scenes.Find("char_anim");
            int number;
            float seconds;
            // Word counts must match exactly: click with three words sends no argument, a fourth
            // word must parse as an int, and anything else prints the usage line.
            if (word[0] == "click" && target != null && word.Length == 3) target.SendMessage(word[2]);
            else if (word[0] == "click" && target != null && word.Length == 4 && int.TryParse(word[3], out number)) target.SendMessage(word[2], number);
            else if (word[0] == "touch" && target != null && rider != null && word.Length == 2) target.SendMessage("OnTriggerEnter", rider.GetComponent<Collider>());
            else if (word[0] == "enable" && target != null && word.Length == 2) target.SetActive(true);
            else if (word[0] == "show" && (word.Length == 1 || target != null))
            {
                // No frame runs after show, so looking at an object changes nothing.
                Show(target);
                continue;
            }
            else if (word[0] == "wait" && word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                // Run already steps the frames, 1.5 seconds giving 75 of 0.02 s, so the single
                // Frame below is skipped.
                Application.Run(seconds);
                continue;
            }
            else
            {
                Console.WriteLine("? use: click OBJECT METHOD [NUMBER] | touch OBJECT | enable OBJECT | wait SECONDS | show [OBJECT]");
                continue;
            }
            // One frame after each sent message lets Start, Update, due invokes and any level load
            // the message asked for take effect.
            Application.Frame();
        }
    }

    static void Show(GameObject g)
    {
        if (g == null)
        {
            Console.WriteLine("scene " + Application.loadedLevelName + ", coins " + GameManager.SavedCoins);
            return;
        }
        Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " inactive") + " position " + g.transform.position + " angles " + g.transform.localEulerAngles + " scale " + g.transform.localScale);
        if (g.GetComponent<Text>()) Console.WriteLine("  text " + g.GetComponent<Text>().text);
        if (g.GetComponent<Image>()) Console.WriteLine("  fill " + g.GetComponent<Image>().fillAmount + " alpha " + g.GetComponent<Image>().color.a);
        if (g.GetComponent<Button>()) Console.WriteLine("  interactable " + g.GetComponent<Button>().interactable);
    }
}
