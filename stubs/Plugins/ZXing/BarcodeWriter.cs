// Stand-in for the Unity build of ZXing.Net's non-generic ZXing.BarcodeWriter (the served ZXing.Net package
// has only BarcodeWriter<T>): a BarcodeWriter<Color32[]> whose renderer gives the pixels for a Texture2D.
using UnityEngine;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Unity.Color32Renderer();
        }
    }
}
