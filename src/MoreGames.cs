/*
 * Fetches a JSON array of other games from a server on Start. Each entry becomes a prefab under
 * container, which gets its logo download started and its name, description, app and webgl fields
 * filled. Once every entry is processed, the show-more button is opened.
 */
using System;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour
{
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;

    [Header("Object - More Game Obj")]
    public GameObject prefab;
    public Transform content;
    public Transform container;//content
    public Button btnShowMore;
    public GameObject panelMoreGames;
    public string url = "http://203.0.113.10:4005/";

    private void Start()
    {
        LoadMoreGames();
    }
    public void OpenMoreGamesPanel()
    {
        panelMoreGames.SetActive(true);
    }
    [Serializable]
    public class GameInfo
    {
        public string logo;
        public string name;
        public string desc;
        public string app;
        public string webgl;
    }

    public void LoadMoreGames()
    {
        HTTPRequest request = new HTTPRequest(new Uri(url + "api/android"), OnRequestFinished);

        request.Send();
    }

    void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        // On a null response the method returns early, so no entries are created and btnShowMore
        // is not opened.
        if (response == null)
            return;

        JSONArray m_JSONArray = new JSONArray(response.DataAsText);

        for (int i = 0; i < m_JSONArray.Count(); i++)
        {
            Debug.Log(m_JSONArray.getJSONObject(i).toString());
            GameInfo gameInfo = JsonUtility.FromJson<GameInfo>(m_JSONArray.getJSONObject(i).toString());
            GameInfoPrefabScript gameInfoScript = Instantiate(prefab, container).GetComponent<GameInfoPrefabScript>();
            // Each logo is fetched from the server's assets/wonga/ path and loaded into that
            // entry's icon image.
            Singleton<Utility>.Instance.DownloadImage(url + "assets/wonga/" + gameInfo.logo, gameInfoScript.gameIconImg, false);
            gameInfoScript.name = gameInfo.name;
            gameInfoScript.desc = gameInfo.desc;
            gameInfoScript.app = gameInfo.app;
            gameInfoScript.webgl = gameInfo.webgl;
        }
        MyExtension.Open(btnShowMore);
    }
    public void OnMoreGamePanelCloseButton()
    {
        SoundManager.Inst.PlayButtonAudio();
        gameObject.SetActive(false);
    }
}
