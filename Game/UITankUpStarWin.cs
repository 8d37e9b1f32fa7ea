/*
 * Shows the result screen after a successful star-up. SetShow plays the level-up sound and loads
 * the tank model at 0.4 scale. Confirm destroys this panel and restores tankGUI with SetShowUI(2)
 * and AccountGUI.
 */
using UnityEngine;

public class UITankUpStarWin : MonoBehaviour {
    private GameObject btConfirm;
    private RaceTank mTank;
    void Awake() {
        mTank = transform.FindChild("ani").FindChild("Tanks").GetComponent<RaceTank>();
        btConfirm = transform.FindChild("ani").FindChild("Button").gameObject;
        UIEventListener.Get(btConfirm).onClick = BtConfirmCallback;
    }

    public void SetShow(TankKind p_tank) {
        AudioManager.Instance.Play(Resources.Load("Audio/level_up") as AudioClip, transform).Play();
        mTank.SetTank(p_tank);
        mTank.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    /// <summary>
    /// Re-shows AccountGUI, which UITankStar hid before creating this panel.
    /// </summary>
    private void BtConfirmCallback(GameObject p_bt) {
        UIMananger.Instance.DestroyUI(gameObject);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
        MenuSceneUIManager.Instance.tankGUI.GetComponent<UITank>().SetShowUI(2);
        MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
    }
}
