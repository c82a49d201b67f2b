/*
 * Where the guide hole starts: in place, 300 units lower, or at the canvas origin.
 */
namespace HotFix_Project
{
    public enum TranslateType
    {
        NONE,
        MOVE_UP,
        TRANS_TO_ZERO,
    }
}
