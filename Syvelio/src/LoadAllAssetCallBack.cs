/*
 * Callback type that receives the loaded assets as one array.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public delegate void LoadAllAssetCallBack(Object[] assets);
