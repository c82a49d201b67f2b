/*
 * Holds an index together with a flag for whether work is on.
 */
namespace HotFix_Project
{
    public class WorkStateData
    {
        public int index;
        public bool isWork;
    }
}
