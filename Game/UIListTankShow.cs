/*
 * Shows one chosen entry in each of three parallel GameObject arrays and hides the rest, with
 * negative indices clamped to 0.
 */
using UnityEngine;
using LitJson;

public class UIListTankShow : MonoBehaviour {

    public GameObject[] huJias;
    public GameObject[] lvDais;
    public GameObject[] paoTongs;

    public void SetShow(int _colorOfHuJia, int _colorOfLvDai, int _colorOfPaoTong)
    {
        if (_colorOfHuJia < 0)
        {
            _colorOfHuJia = 0;
        }

        if (_colorOfLvDai < 0)
        {
            _colorOfLvDai = 0;
        }

        if (_colorOfPaoTong < 0)
        {
            _colorOfPaoTong = 0;
        }

        // The loop runs on huJias.Length, so lvDais and paoTongs need at least as many entries; an
        // index at or past an array's length throws after everything has already been hidden.
        for (int a = 0; a < huJias.Length; a++)
        {
            huJias[a].SetActive(false);
            lvDais[a].SetActive(false);
            paoTongs[a].SetActive(false);
        }

        huJias[_colorOfHuJia].SetActive(true);
        lvDais[_colorOfLvDai].SetActive(true);
        paoTongs[_colorOfPaoTong].SetActive(true);
    }
}
