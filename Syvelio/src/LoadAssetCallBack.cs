/*
 * Callback type that receives a single loaded Unity asset object.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public delegate void LoadAssetCallBack(Object asset);
