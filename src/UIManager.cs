using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    /// <summary>
    /// Set before loading the menu to choose the page it opens on.
    /// </summary>
    public enum DefaultPage { none, showLevels }
    public static DefaultPage Externalload = DefaultPage.none;
    public static string clickvidbtn;

    public GameObject levelselection;
    public GameObject shop;
    public GameObject loading;
    public GameObject complete;
    /// <summary>
    /// The page that the shop goes back to.
    /// </summary>
    public GameObject PrevPage;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (Externalload == DefaultPage.showLevels)
        {
            Externalload = DefaultPage.none;
            ShowLevelSelection();
        }
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void ShowComplete()
    {
        complete.SetActive(true);
    }

    public void ShowLevelSelection()
    {
        levelselection.SetActive(true);
    }

    public void ShowShop()
    {
        shop.SetActive(true);
    }
}
