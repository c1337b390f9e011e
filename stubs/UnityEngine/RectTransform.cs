// Stand-in for the engine's UnityEngine.RectTransform (a plain Transform for UI objects).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
    }
}
