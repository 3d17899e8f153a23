/*
 * Registers its object as a positioned sound emitter and keeps that position current every frame.
 * It posts a start event when first started and again on each later enable. On disable it may post
 * a closing event and, if needStop is set, stop the start event. The object is unregistered on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 非循环播放的声音
/// </summary>
public class EffectSound : MonoBehaviour
{
    public string startSound;
    public string overSound;
    public bool needStop = false;

    private bool start = false;

    private string _startSound = null;
    private string _overSound = null;

    private AkGameObjPositionData m_posData;

    void Awake()
    {
        m_posData = new AkGameObjPositionData();
        var register_result = AkSoundEngine.RegisterGameObj(gameObject, gameObject.name, 1);
        // Position is sent here only if registration succeeded. Start sends it again regardless.
        if (register_result == AKRESULT.AK_Success)
        {
            Vector3 position = this.transform.position;
            AkSoundEngine.SetObjectPosition(gameObject, position.x, position.y, position.z, transform.forward.x, transform.forward.y, transform.forward.z);
        }
    }

    void Start()
    {
        Vector3 position = this.transform.position;
        AkSoundEngine.SetObjectPosition(gameObject, position.x, position.y, position.z, transform.forward.x, transform.forward.y, transform.forward.z);

        // Empty names become null, so OnDisable skips a blank over sound.
        if (startSound.Length > 0)
        {
            _startSound = startSound;
        }
        else
        {
            _startSound = null;
        }
        if (overSound.Length > 0)
        {
            _overSound = overSound;
        }
        else
        {
            _overSound = null;
        }
        PlaySound(_startSound);
        // OnEnable runs before Start on first activation, so this flag keeps the start sound from
        // posting twice.
        start = true;
    }
    void OnEnable()
    {
        if (start)
        {
            PlaySound(_startSound);
        }
    }


    private void Update()
    {
        Vector3 position = this.transform.position;

        // Skips the engine call when neither position nor forward has changed since the last
        // update.
        if (m_posData == null || (m_posData.position == position && m_posData.forward == transform.forward))
        {
            return;
        }
        m_posData.position = position;
        m_posData.forward = transform.forward;
        AkSoundEngine.SetObjectPosition(gameObject, position.x, position.y, position.z, transform.forward.x, transform.forward.y, transform.forward.z);
    }

    void OnDisable()
    {
        if (start)
        {
            if (_overSound != null)
            {
                PlaySound(_overSound);
            }
            if (needStop)
            {
                // Stops the start event on this object using StopSound's default 300 ms fade.
                PlaySound(_startSound, needStop); //如果发现无法响应的情况可以不停，让事件自己结束
            }
        }
    }

    void OnDestroy()
    {
        AkSoundEngine.UnregisterGameObj(gameObject);
    }
    /// <summary>
    /// This overload never plays anything. It only stops the event, and only when stop is true.
    /// </summary>
    private void PlaySound(string name, bool stop)
    {
        if (stop)
        {
            AudioManager.Instance.StopSound(name, gameObject);
        }
    }
    private void PlaySound(string name)
    {
        AudioManager.Instance.PlaySound(name, gameObject);
    }
}
