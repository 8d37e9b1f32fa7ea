/*
 * Fills a ranking list from a JSON reply. ListUpdate shows the loading panel, hides the list, then
 * starts a coroutine that walks data.ranks. For each row the coroutine writes rank, score, name,
 * level and tank sprite into the parallel UI arrays at the same index, and downloads that row's
 * picture before moving on. Only after every row is filled does the list reappear and the loading
 * panel hide.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UIListInfoLoad : MonoBehaviour {

    public GameObject list;
    public GameObject loadGUI;
    public UILabel[] listRank;
    public UITexture[] listIco;
    public UILabel[] listScore;
    public UILabel[] listName;
    public UISprite[] listBg;
    public UISprite[] tankIco;
    public UILabel[] tankLevel;
    public GameObject[] buttonChallenge;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ListUpdate(JsonData _info)
    {
        NGUITools.SetActive(loadGUI, true);
        NGUITools.SetActive(list, false);

        // Starting a coroutine by name allows a single argument, which here is the whole JSON
        // reply.
        StartCoroutine("ListInfoUpdate", _info);
    }

    IEnumerator ListInfoUpdate(JsonData _info)
    {
        JsonData listData = _info["data"]["ranks"];

        // Every UI array needs at least as many entries as data.ranks has rows, or indexing throws
        // and the coroutine stops with the list still hidden.
        for (int i = 0; i < listData.Count; i++)
        {
            // When the user's own ranking is above 4, numbering starts four places above it; e.g.
            // UserRanking 10 labels rows 6, 7, 8 and so on. Otherwise rows are numbered from 1.
            if (Global.Instance.UserRanking > 4)
            {
                listRank[i].text = (Global.Instance.UserRanking - 4 + i).ToString();
            }
            else
            {
                listRank[i].text = (i + 1).ToString();
            }

            WWW wwwIco = new WWW(Encoders.TheTurn(listData[i]["pic_url"].ToString()));
            // Waits for each download, so pictures load one row at a time; a failed download is
            // only logged and leaves that row's previous texture.
            yield return wwwIco;

            if (wwwIco.error != null)
            {
                Debug.Log(wwwIco.error);
            }
            else
            {
                listIco[i].mainTexture = wwwIco.texture;
            }


            listScore[i].text = listData[i]["score"].ToString();
            listName[i].text = Encoders.DecryptDES(Encoders.TheTurn(listData[i]["name"].ToString()), "CHANGEME");
            tankLevel[i].text = listData[i]["level"].ToString();
            // Tank values other than 1, 2 or 3 leave the sprite unchanged.
            switch (int.Parse(listData[i]["tank"].ToString()))
            {
                case 1:
                    tankIco[i].spriteName = "tank_small";
                    break;

                case 2:
                    tankIco[i].spriteName = "hz";
                    break;
                case 3:
                    tankIco[i].spriteName = "sjtz";
                    break;
            }
        }

        NGUITools.SetActive(list, true);
        NGUITools.SetActive(loadGUI, false);
    }
}
