/*
 * Fakes an outline around a TextMesh by creating eight child TextMesh copies placed around it. At
 * most every 0.2 seconds, LateUpdate copies the parent's text and font settings onto them and
 * colours them with outlineColor. The copies sit 0.1 behind on z and share the parent's sorting
 * layer. outlineDistance is read only once in Start, so changing it later does not move the
 * copies.
 */
using System;
using UnityEngine;

public class TextMeshOutline : MonoBehaviour
{
    private const float updateInterVal = 0.2f;

    private string text;
    private TextMesh textMesh;
    private MeshRenderer meshRenderer;
    private TextMesh[] outlineTMs;
    private float lastUpdateTime;

    public Color outlineColor = Color.black;
    public float outlineDistance = 0.2f;

    // Use this for initialization
    void Start ()
    {
        textMesh = GetComponent<TextMesh>();
        meshRenderer = GetComponent<MeshRenderer>();

        // Eight copies, one for each direction returned by GetOffset.
        outlineTMs = new TextMesh[8];
        for(int i = 0; i < outlineTMs.Length; i++)
        {
            GameObject obj = new GameObject("outline", new Type[] { typeof(TextMesh) });
            obj.transform.parent = transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = GetOffset(i, outlineDistance);
            obj.transform.localRotation = Quaternion.identity;
            MeshRenderer mr = obj.GetComponent<MeshRenderer>();
            // Each copy gets its own material, cloned from the parent's material.
            mr.material = new Material(meshRenderer.material);
            mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            mr.receiveShadows = false;
            mr.sortingLayerID = meshRenderer.sortingLayerID;
            mr.sortingLayerName = meshRenderer.sortingLayerName;

            outlineTMs[i] = obj.GetComponent<TextMesh>();
        }
    }
	
    void LateUpdate()
    {
        // lastUpdateTime starts at 0, so the first refresh happens once Time.time reaches 0.2.
        if (Time.time - lastUpdateTime < updateInterVal)
            return;

        lastUpdateTime = Time.time;

        var lastText = text;
        text = textMesh.text;

        // Because of the OR, the copies are refreshed on every throttled tick while the text is
        // non-empty, not only when the text changes.
        if(!string.IsNullOrEmpty(text) || !text.Equals(lastText))
        {
            // The outline alpha is the square of the text alpha, so text at alpha 0.5 gets an
            // outline at 0.25. This also overwrites the alpha stored in the public field.
            outlineColor.a = textMesh.color.a * textMesh.color.a;
            for (int i = 0; i < outlineTMs.Length; i++)
            {
                TextMesh t = outlineTMs[i];
                t.color = outlineColor;
                t.text = text;
                t.alignment = textMesh.alignment;
                t.anchor = textMesh.anchor;
                t.characterSize = textMesh.characterSize;
                t.font = textMesh.font;
                t.fontSize = textMesh.fontSize;
                t.fontStyle = textMesh.fontStyle;
                t.richText = textMesh.richText;
                t.tabSize = textMesh.tabSize;
                t.lineSpacing = textMesh.lineSpacing;
                t.offsetZ = textMesh.offsetZ;
            }
        }
        
    }

    Vector3 GetOffset(int i, float distance)
    {
        // Index 0 points straight up, and each next index steps clockwise by 45 degrees. With a
        // distance of 0.2, index 3 gives (0.2, -0.2, 0.1), which is down-right.
        switch(i % 8)
        {
            case 0:
                return new Vector3(0, distance, 0.1f);
            case 1:
                return new Vector3(distance, distance, 0.1f);
            case 2:
                return new Vector3(distance, 0, 0.1f);
            case 3:
                return new Vector3(distance, -distance, 0.1f);
            case 4:
                return new Vector3(0, -distance, 0.1f);
            case 5:
                return new Vector3(-distance, -distance, 0.1f);
            case 6:
                return new Vector3(-distance, 0, 0.1f);
            case 7:
                return new Vector3(-distance, distance, 0.1f);
            default:
                return Vector3.zero;
        }
    }
}
