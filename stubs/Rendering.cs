// Stand-in for Unity, not the engine: no renderer is rebuilt, these hold what the scripts set.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies nothing here; Unity reads pixels from the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public int width;
        public int height;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    // Editor drawing: does nothing here.
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
