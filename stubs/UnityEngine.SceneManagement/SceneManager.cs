// Stand-in for Unity's SceneManager: the named scene is loaded at the end of the frame, by the
// builder that the start registered (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
