/*
 * Empty subclass of EventKey in the HotFix_Project namespace.
 */
namespace HotFix_Project
{
    public class EventKeyDefine : EventKey
    {
    }
}
