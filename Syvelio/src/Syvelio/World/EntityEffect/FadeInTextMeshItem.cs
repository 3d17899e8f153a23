/*
 * Fades the TextMesh on the same GameObject by setting only the alpha of its color; SetAlpha does
 * nothing if Awake found no TextMesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Syvelio.World.EntityEffect
{
    public class FadeInTextMeshItem : FadeInItem
    {
        private TextMesh textMesh;

        void Awake()
        {
            textMesh = GetComponent<TextMesh>();
        }

        public override void SetAlpha(float alpha)
        {
            if (textMesh != null)
            {
                Color color = textMesh.color;
                color.a = alpha;
                textMesh.color = color;
            }
        }
    }

}
