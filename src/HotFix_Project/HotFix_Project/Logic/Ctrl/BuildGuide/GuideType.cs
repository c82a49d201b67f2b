/*
 * Shapes or modes a guide mask can take. GuideController stores the one passed to Guide.
 */
namespace HotFix_Project
{
    public enum GuideType
    {
        CIRCLE,
        CUSTOM_ELLIPSE,
        CUSTOM_ELLIPSE_IRREGULAR,
        IN_OUT,
        OUT,
        RIGHT,
    }
}
