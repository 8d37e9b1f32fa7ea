/*
 * A singleton modal prompt shows a message picked by PromptKind and acts when the player confirms.
 * SetPrompt stores the kind, fills the label and activates the object. OnEnable hides the shop's
 * tanks object, and OnDisable shows it again except for four friend-search kinds. Pressing yes
 * deactivates the prompt, then does one of three things: finishes login after registration, tears
 * down the UI and loads the "logout" scene for network, session or version kinds, or stops server
 * coroutines and closes the networking UI.
 */
using UnityEngine;

public class UIFriendlyPrompt : MonoBehaviour {

    public UILabel prompt;
    public GameObject buttonYes;
    public GameObject tanks;
    
    /// <summary>
    /// Set in Awake, so Instance returns null until this component has awoken.
    /// </summary>
    private static UIFriendlyPrompt instance;
    public static UIFriendlyPrompt Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Shared between SetPrompt, OnDisable and OnYesCallback. Before any SetPrompt call it holds 0,
    /// which is ChongWuXiTong.
    /// </summary>
    private PromptKind prompKind;

    private void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
        gameObject.SetActive(true);

        // Assigning onClick replaces any handler already registered on the yes button.
        UIEventListener.Get(buttonYes).onClick = OnYesCallback;
    }

    private void OnEnable()
    {
        // The Unity object check skips this when no shop exists or it has been destroyed.
        if (UIShop.Instance)
        {
            UIShop.Instance.tanks.SetActive(false);
        }
    }

    private void OnDisable()
    {
        if (UIShop.Instance)
        {
            // For these four kinds the tanks stay hidden after the prompt closes. Every other
            // kind, including the default ChongWuXiTong, shows them again.
            if (prompKind != PromptKind.AddFirendRequestOver
                && prompKind != PromptKind.IsFirend
                && prompKind != PromptKind.IsSelf
                && prompKind != PromptKind.UserNone)
            {
                UIShop.Instance.tanks.SetActive(true);
            }
        }
    }

    public void SetPrompt(PromptKind _kind)
    {
        prompKind = _kind;
        // Every declared kind has a case. An undefined cast value leaves the previous text on the
        // label.
        switch (prompKind)
        {
            case PromptKind.UserBan:
                prompt.text = "您的账号已被封停！\n请与官方客服联系！\n官方QQ群：123456789";
                break;
            case PromptKind.UserExitst:
                prompt.text = "用户名已存在。";
                break;
            case PromptKind.UserNull:
                prompt.text = "用户名不能为空。";
                break;
            case PromptKind.KeyNull:
                prompt.text = "密码不能为空。";
                break;
            case PromptKind.KeyError:
                prompt.text = "密码错误或用户名不存在。";
                break;
            case PromptKind.KeyDifferent:
                prompt.text = "两次密码不一致。";
                break;
            case PromptKind.ResgisterSuccess:
                prompt.text = "恭喜您！注册成功！\n立即进入雷霆装甲的世界吧！";
                break;
            case PromptKind.NetworkError:
                prompt.text = "网络开小差啦，请稍候再试！";
                break;
            case PromptKind.NetworkError_Pay:
                prompt.text = "登录过期，请重新登录";
                break;
            case PromptKind.ZhangHaoChongFu:
                prompt.text = "很抱歉，您的账号在其他设备上登录，请重新尝试登录！";
                break;
            case PromptKind.KeyLength:
                prompt.text = "密码长度不够。";
                break;
            case PromptKind.AddCaiLiao:
                prompt.text = "请添加升级经验材料！";
                break;
            case PromptKind.JinJieBuZu:
                prompt.text = "您的材料不满足进阶条件！";
                break;
            case PromptKind.NickRedo:
                prompt.text = "该昵称已被注册，请重新输入！";
                break;
            case PromptKind.UserNone:
                prompt.text = "该用户不存在！请重新输入！";
                break;
            case PromptKind.IsFirend:
                prompt.text = "他已经是您的好友啦！";
                break;
            case PromptKind.IsSelf:
                prompt.text = "不能添加自己为好友！";
                break;
            case PromptKind.AddFirendRequestOver:
                prompt.text = "您的邀请已经发出，请耐心等待！";
                break;
            case PromptKind.Version:
                prompt.text = "游戏内容已更新，为了让您有更好的游戏体验，请您立即更新版本！";
                break;
            case PromptKind.ChongWuXiTong:
                prompt.text = "装甲宠物功能即将开启，敬请期待！";
                break;
        }

        // If the prompt was inactive, this runs OnEnable, which hides the shop's tanks.
        gameObject.SetActive(true);
    }

    private void OnYesCallback(GameObject _button)
    {
        // Deactivating first makes OnDisable run with the current kind, before the branches below
        // read it.
        gameObject.SetActive(false);

        if (prompKind == PromptKind.ResgisterSuccess)
        {
            UILogin.Instance.RegisterSuccessLogin();
        }
        else if (prompKind == PromptKind.NetworkError || prompKind == PromptKind.ZhangHaoChongFu || prompKind == PromptKind.Version || prompKind == PromptKind.NetworkError_Pay)
        { 
            // The return below skips the server cleanup at the end, since the scene is replaced
            // anyway.
            UIMananger.Instance.DestroyAll();

            PublicUIManager.Instance.GameGUI.SetActive(false);
            PublicUIManager.Instance.PauseGUI.SetActive(false);
            PublicUIManager.Instance.OverGUI.SetActive(false);
            PublicUIManager.Instance.TeachSayGUIingame.SetActive(false);
            PublicUIManager.Instance.ReviveGUI.SetActive(false);
            PublicUIManager.Instance.teachGUI.SetActive(false);

            Application.LoadLevel("logout");
            return;
        }

        // Reached both after RegisterSuccessLogin and for every kind not handled by the logout
        // branch.
        ServerData.Instance.StopAllCoroutines();
        ServerData.Instance.database.saveDataCount = 0;
        UINetworking.Instance.Close();
    }

    /// <summary>
    /// Values are explicit, so reordering the members does not change their numbers.
    /// </summary>
    public enum PromptKind
    {
        ChongWuXiTong = 0,
        Version = 1,
        UserExitst = 2,
        UserNull = 3,
        KeyNull = 4,
        UserBan = 5,
        KeyError = 6,
        KeyDifferent = 7,
        ResgisterSuccess = 8,
        NetworkError = 9,
        NetworkError_Pay=10 ,
        KeyLength = 11,
        AddCaiLiao = 12,
        JinJieBuZu = 13,
        NickRedo = 14,
        UserNone = 15,
        IsFirend = 16,
        IsSelf = 17,
        AddFirendRequestOver = 18,
        ZhangHaoChongFu = 19,
    }
}
