/*
 * Callback type that receives one GameObject from a load request.
 */
using UnityEngine;

public delegate void LoadGameObjectCallBack(GameObject gameObject);
