// Stand-in for the Unity engine: the UnityEngine.SceneManagement namespace, which a script names
// in a using directive but does not call.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
