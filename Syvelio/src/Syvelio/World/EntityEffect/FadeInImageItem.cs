/*
 * Fades the UI Image on the same GameObject by replacing only the alpha of its color; if Awake
 * found no Image, SetAlpha does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Syvelio.World.EntityEffect
{
    public class FadeInImageItem : FadeInItem
    {
        private Image image;

        void Awake()
        {
            image = GetComponent<Image>();
        }

        public override void SetAlpha(float alpha)
        {
            if (image != null)
            {
                Color color = image.color;
                color.a = alpha;
                image.color = color;
            }
        }
    }

}
