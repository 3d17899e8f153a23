/*
 * Callback type that receives the AsyncOperation of a scene load.
 */
using UnityEngine;

public delegate void LoadSceneCallBack(AsyncOperation asyncOperation);
