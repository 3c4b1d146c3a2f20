// Stand-in for the engine's UI, scene and video modules. No video is decoded.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>
        /// The scene is built at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// Plays from when it is enabled for length seconds of real time, then raises loopPointReached.
    /// </summary>
    public class VideoPlayer : Component
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;
        public double length;
        public double time;
        public bool isPlaying { get; private set; }

        private void OnEnable()
        {
            time = 0;
            isPlaying = true;
        }

        private void Update()
        {
            if (isPlaying && (time += Time.unscaledDeltaTime) >= length)
            {
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
