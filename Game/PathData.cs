/// <summary>
/// Collects, as string constants, the slash-separated hierarchy paths of scene objects: the UI root
/// and its camera, four camera border markers under the main camera, and the buttons and panels of
/// the game menu, game-over, pause, shop, rank list, level select, tank, upgrade, prop and prompt
/// screens.
/// </summary>
public class PathData 
{
    /// <summary>
    /// Every UI path below begins with this same "UI Root/Camera" prefix, so renaming either object
    /// means editing each string that contains it.
    /// </summary>
    public const string uiCamera = "UI Root/Camera";
    public const string uiM = "UI Root";
    /// <summary>
    /// networkConnect has exactly the same value as uiCamera, so both names refer to one object.
    /// </summary>
    public const string networkConnect = "UI Root/Camera";
    /// <summary>
    /// The four border paths differ only in their last segment and all sit under "Main
    /// Camera/CameraBorder".
    /// </summary>
    public const string cameraBorderLeft = "Main Camera/CameraBorder/Left";
    public const string cameraBorderRight = "Main Camera/CameraBorder/Right";
    public const string cameraBorderUp = "Main Camera/CameraBorder/Up";
    public const string cameraBorderDown = "Main Camera/CameraBorder/Down";

    /// <summary>
    /// The five movement and fire buttons share the parent "Panel_GameMenu/Buttons"; gameGUIPause
    /// and gameGUIStart below sit directly under Panel_GameMenu instead.
    /// </summary>
    public const string buttonLeft = "UI Root/Camera/Panel_GameMenu/Buttons/ButtonLeft";
    public const string buttonRight = "UI Root/Camera/Panel_GameMenu/Buttons/ButtonRight";
    public const string buttonUp = "UI Root/Camera/Panel_GameMenu/Buttons/ButtonUp";
    public const string buttonDown = "UI Root/Camera/Panel_GameMenu/Buttons/ButtonDown";
    public const string buttonOpenFire = "UI Root/Camera/Panel_GameMenu/Buttons/ButtonFire";

    public const string overGUI = "UI Root/Camera/Panel_Over";
    public const string ciBaoTaGUI = "UI Root/Camera/Panel_CiBaoTa";

    public const string friendlyPromptGUIYes = "UI Root/Camera/Panel_FriendlyPrompt/ButtonYes";
    public const string rankListGUIBack = "UI Root/Camera/Panel_RankList/ButtonBack";
    public const string rankListGUIStart = "UI Root/Camera/Panel_RankList/ButtonStart";
    public const string rankListGUILogout = "UI Root/Camera/Panel_RankList/ButtonLogout";
    public const string rankListGUITank = "UI Root/Camera/Panel_RankList/ButtonTank";
    public const string levelSelectGUIGuide01 = "UI Root/Camera/Panel_LevelSelect/Guide/Guide01";
    public const string levelSelectGUIStart = "UI Root/Camera/Panel_LevelSelect/ButtonStart";
    public const string tankGUIGoldAdd = "UI Root/Camera/Panel_Tank/Gold/Button";
    public const string tankGUIDiamondAdd = "UI Root/Camera/Panel_Tank/Diamond/Button";
    public const string upgradeGUIBack = "UI Root/Camera/Panel_Upgrade/ButtonBack";
    public const string upgradeGUIGoldAdd = "UI Root/Camera/Panel_Upgrade/Gold/Button";
    public const string upgradeGUIDiamondAdd = "UI Root/Camera/Panel_Upgrade/Diamond/Button";
    public const string upgradeGUIUpgrade = "UI Root/Camera/Panel_Upgrade/UpgradeInfo/NextInfo/Buy";
    /// <summary>
    /// The prop screen's back and start buttons are under Container_down, while its gold and
    /// diamond buttons are children named Button under Gold and Diamond, the same layout the tank
    /// and upgrade screens use.
    /// </summary>
    public const string propGUIBack = "UI Root/Camera/Panel_Prop/Container_down/ButtonBack";
    public const string propGUIGoldAdd = "UI Root/Camera/Panel_Prop/Gold/Button";
    public const string propGUIDiamondAdd = "UI Root/Camera/Panel_Prop/Diamond/Button";
    public const string propGUIStart = "UI Root/Camera/Panel_Prop/Container_down/ButtonStart";


    public const string gameGUIPause = "UI Root/Camera/Panel_GameMenu/ButtonPause";
    public const string gameGUIStart = "UI Root/Camera/Panel_GameMenu/ButtonStart";
    public const string pauseGUIContinue = "UI Root/Camera/Panel_Pause/ButtonContinue";
    public const string pauseGUIQuit = "UI Root/Camera/Panel_Pause/ButtonQuit";
    public const string pauseGUIMusic = "UI Root/Camera/Panel_Pause/ButtonMusic";
    public const string pauseGUISound = "UI Root/Camera/Panel_Pause/ButtonSound";
    public const string shopGUIBack = "UI Root/Camera/Panel_Shop/Container/ButtonBack";
}
