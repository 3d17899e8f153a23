/*
 * Finds the first MeshRenderer on this object or its children in Awake and sets its material's
 * render queue to the shader's queue plus _queue. Later changes to queue or color apply straight
 * to that material once it exists.
 */
using UnityEngine;


/// <summary>
/// Offsets the render queue of the first child MeshRenderer's material from its shader's own queue.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public int queue
    {
        get
        {
            return _queue;
        }
        set
        {
            _queue = value;
            if (_material != null)
                _material.renderQueue = _shaderQueue + _queue;
        }
    }

    public Color color
    {
        get
        {
            return _color;
        }
        set
        {
            _color = value;
            if (_material != null)
                _material.SetColor("_TintColor", _color);
        }
    }

    void Awake()
    {
        MeshRenderer renderer = GetComponentInChildren<MeshRenderer>();
        if (renderer != null)
        {
            // Reading renderer.material gives this renderer its own material instance, so changes
            // here leave other renderers' materials alone.
            _material = renderer.material;
            if (_material != null)
            {
                _shaderQueue = _material.shader.renderQueue;
                // For example, shader queue 3000 with _queue 2 gives 3002.
                _material.renderQueue = _shaderQueue + _queue;
            }
        }
    }

    private Material _material;

    private int _shaderQueue;

    public int _queue;

    private Color _color;
}
