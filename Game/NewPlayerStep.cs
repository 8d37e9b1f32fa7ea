/// <summary>
/// Stored teach steps on which a tap in UITeachSay chains to the next hint. ShowTeach shows a step
/// only when the stored step equals it, so each value is that of the NewPlayerTeachStep it leads
/// to (as the same switch in UITeachSayingame uses 3, 6, 7 and 8).
/// </summary>
public enum NewPlayerStep
{
	fisrtInEquip = 3,	// StartGame
	thrid = 6,			// zhanli
	fourth = 7,			// cailiao
	setfour = 8,		// jingyinglv
	xinshoumail = 57,	// infinitylv_userspace_say2
	xinshoumail2 = 58	// infinitylv_userspace_Back
}
