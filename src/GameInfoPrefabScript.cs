/*
 * Shows one game's name on a list entry and opens that game's app link when the entry is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInfoPrefabScript : MonoBehaviour {

    public Image gameIconImg;
    public Text gameNameTxt;

    public string logo;
    public string name;
    public string desc;
    public string app;
    public string webgl;

	void Start () {
        gameNameTxt.text = name.ToString();

        // Requires a Button on the same GameObject.
        Button BTN_Click = GetComponent<Button>();
        BTN_Click.onClick.AddListener(OnAppClick);
	}

    public void OnAppClick()
    {
        Application.OpenURL(app);
    }
}
