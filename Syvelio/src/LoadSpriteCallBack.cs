/*
 * Callback type that receives one Sprite from a load request.
 */
using UnityEngine;

public delegate void LoadSpriteCallBack(Sprite sprite);
