/*
 * Callback type that receives a GameObject, its bundle name and extra caller arguments.
 */
using UnityEngine;

public delegate void LoadGameObjectCallBack3(GameObject gameObject, string bundleName, object[] args);
