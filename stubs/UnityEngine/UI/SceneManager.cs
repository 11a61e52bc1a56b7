// Part of the Unity engine stand-in (not Unity's code): the scene manager. The game runs in one scene, index 0.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex => 0;
        public string name => "Main";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}
