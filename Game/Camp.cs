/// <summary>
/// Lists three camps with implicit values: Main 0, Npc 1, PVPNpc 2.
/// </summary>
public enum Camp
{
    Main,
    Npc,
    PVPNpc

}
