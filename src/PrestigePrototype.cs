/*
 * Maps a level to its prestige value from the singleton's table; returns the first match, or 0
 * when no row matches.
 */
using System.Collections.Generic;

public class PrestigePrototype : System.Object
{
    public List<PrestigeData> prestiges;

    public static int getPrestigeByLevel(int pLevel) {
        foreach (PrestigeData data in GameData.singleTon().prestigePrototype.prestiges) {
            if (data.level == pLevel) {
                return data.prestige;
            }
        }
        return 0;
    }
}
