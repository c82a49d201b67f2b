/*
 * Makes GameUtils reachable as GameUtility in the HotFix_Project namespace, adding nothing.
 */
namespace HotFix_Project
{
    public class GameUtility : GameUtils
    {
    }
}
