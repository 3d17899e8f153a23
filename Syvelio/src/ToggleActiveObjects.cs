/*
 * Mirrors a Toggle's state onto two lists: actives are shown while the toggle is on, and inactives
 * while it is off. The state is applied in Start and again on every value change.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 切换开关执行列表功能
/// </summary>
public class ToggleActiveObjects : MonoBehaviour
{
	public GameObject[] actives;
	public GameObject[] inactives;
	private Toggle mToggle;

	private void Awake()
	{
		mToggle = GetComponent<Toggle>();
		mToggle.onValueChanged.AddListener(OnClick);
	}

	private void Start()
	{
		ActiveObject(mToggle.isOn);
	}

	private void OnClick(bool isOn)
	{
		ActiveObject(isOn);
	}

	private void ActiveObject(bool toggle)
	{
		foreach (var active in actives) { active.SetActive(toggle); }

		foreach (var inactive in inactives) { inactive.SetActive(!toggle); }
	}
}
