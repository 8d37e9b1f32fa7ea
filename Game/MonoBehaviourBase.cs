/*
 * Serves as a base MonoBehaviour giving subclasses Unity Invoke calls addressed by delegate
 * instead of string, int encoding and decoding through Encoders' DES routines with one key
 * constant for both directions, a linear int-array search, and a coroutine loading an image file
 * into a UITexture.
 */
using UnityEngine;
using System.Collections;

public class MonoBehaviourBase : MonoBehaviour {



    private const string encryptKey = "TE888888";
    /// <summary>
    /// Unity looks the method up by name on this component, so p_event must target a parameterless
    /// method of this same object; only Method.Name is used.
    /// </summary>
    protected void InvokeTE(VoidEvent p_event, float p_time)
    {
        Invoke(p_event.Method.Name, p_time);
    }

    protected void CancelInvokeTE(VoidEvent p_event)
    {
        CancelInvoke(p_event.Method.Name);
    }

    protected bool IsInvokingTE(VoidEvent p_event)
    {
        return IsInvoking(p_event.Method.Name);
    }

    /// <summary>
    /// int.Parse throws unless the decrypted text is a whole number, so pass only strings made by
    /// Encrypt.
    /// </summary>
    protected int DeCodeToInt(string p_val)
    {
        return int.Parse(Encoders.DecryptDES(p_val, encryptKey));
    }

    protected string Encrypt(int p_val)
    {
        return Encoders.EncryptDES(p_val.ToString(), encryptKey);
    }

    protected bool InArray(int[] p_Arr, int p_target)
    {
        bool _bol = false;
        for (int i = 0; i < p_Arr.Length; ++i)
        {
            if (p_Arr[i] == p_target)
            {
                _bol = true;
                break;
            }
        }
        return _bol;
    }

    /// <summary>
    /// p_val 增加数, p_maxVal 要加到所考虑到的值
    /// </summary>
    public delegate void EventListeningA(int p_val, int p_maxVal);
    
    /// <summary>
    /// p_val 要消耗的值
    /// </summary>
    public delegate void EventListeningB(int p_val);

    public delegate void VoidEvent();


    /// <summary>
    /// WWW errors are only logged; the texture stays unchanged.
    /// </summary>
    protected IEnumerator LoadLocalImage(string _path, UITexture texture) 
    {
        string filePath = "file:///" + _path;
        Debuger.Log("getting local image:" + filePath);
        #region 异步方式加载本地图片
        WWW www = new WWW(filePath);
        yield return www;
        if (www.error != null) {
            Debuger.Log("LoadLocalImage<<" + www.error);
        } else {
            texture.mainTexture = www.texture;
            texture.MakePixelPerfect();
        }
        #endregion
    }
}
