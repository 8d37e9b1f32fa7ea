/*
 * Result window after a successful star-up. SetShow plays the level-up sound and shows the role's
 * icon. Confirm closes the window and goes back to the Driver screen.
 */
using UnityEngine;

public class UIRoleUpStarWin : MonoBehaviour 
{

    private GameObject btConfirm;
    private UISprite imageRoleIco;
	private void Awake() 
	{
        imageRoleIco = transform.FindChild("ani").Find("Panel_ico").FindChild("Ico").GetComponent<UISprite>();
        btConfirm = transform.FindChild("ani").FindChild("Button").gameObject;
        UIEventListener.Get(btConfirm).onClick = BtConfirmCallback;
	}
	
    public void SetShow(RoleIndex p_role)
    {
        AudioClip clip = Resources.Load("Audio/level_up") as AudioClip;
        AudioManager.Instance.Play(clip, transform, false).Play();

        imageRoleIco.spriteName = SystemRole.Instance.GetIco(p_role);
        imageRoleIco.MakePixelPerfect();
    }

	/// <summary>
	/// Shows the account bar again, which UIRoleStar hid before opening this window.
	/// </summary>
	private void BtConfirmCallback(GameObject p_bt)
	{
        UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
        UIMananger.Instance.InstantiateUI(GameUI.Driver);
	}
}
