/*
 * Pairs a SERVICE_TYPE with a place index and holds no logic.
 */
namespace HotFix_Project
{
    public class UpdateSceneData
    {
        public SERVICE_TYPE TYPE;
        public int placeIndex;
    }
}
