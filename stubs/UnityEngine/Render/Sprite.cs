// Stand-in for Unity's Sprite: a rectangle of a texture with a pivot; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        // pivot is given relative to the rect (0..1), kept in pixels as the engine reports it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }
}
