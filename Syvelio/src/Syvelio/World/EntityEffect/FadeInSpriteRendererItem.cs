/*
 * Fades the SpriteRenderer on the same GameObject by replacing only the alpha of its color and
 * keeping the RGB tint; if Awake found no SpriteRenderer, SetAlpha does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Syvelio.World.EntityEffect
{
    public class FadeInSpriteRendererItem : FadeInItem
    {
        private SpriteRenderer spriteRenderer;

        void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public override void SetAlpha(float alpha)
        {
            if (spriteRenderer != null)
            {
                Color color = spriteRenderer.color;
                color.a = alpha;
                spriteRenderer.color = color;
            }
        }
    }
}
