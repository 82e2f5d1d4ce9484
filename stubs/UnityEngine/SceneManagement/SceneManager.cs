// Stand-in for UnityEngine.SceneManagement's SceneManager (written from its callers, not Unity's code). The game only imports the namespace; there is one scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
