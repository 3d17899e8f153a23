/*
 * Callback type that receives one Material from a load request.
 */
using UnityEngine;

public delegate void LoadMaterialCallBack(Material material);
