/*
 * LoopShow alternates, every 5 seconds, between showing timeText and showing timeBarTitleText.
 * Awake and OnEnable are empty and do not start it.
 */
using UnityEngine;
using System.Collections;

public class timeBarGroup : MonoBehaviour
{
    public Transform timeBarTitleText;
    public Transform timeText;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    IEnumerator LoopShow()
    {
        while (true)
        {
            if (transform.gameObject.activeSelf)
            {
                // After 5 s the title replaces the time, and after another 5 s the time returns.
                yield return new WaitForSeconds(5f);
                timeText.gameObject.SetActive(false);
                timeBarTitleText.gameObject.SetActive(true);
                yield return new WaitForSeconds(5f);
                timeBarTitleText.gameObject.SetActive(false);
                timeText.gameObject.SetActive(true);
            } 
        }

    }
}
