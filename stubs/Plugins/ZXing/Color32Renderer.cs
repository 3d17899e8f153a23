// Stand-in for the Unity build of ZXing.Net's Color32Renderer: one Color32 per module of the bit matrix,
// bottom row first as a Texture2D holds its pixels.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Unity
{
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32 Foreground { get; set; }
        public Color32 Background { get; set; }

        public Color32Renderer()
        {
            Foreground = new Color32(0, 0, 0, 255);
            Background = new Color32(255, 255, 255, 255);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var result = new Color32[matrix.Width * matrix.Height];
            int offset = matrix.Height - 1;
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    result[matrix.Width * (offset - y) + x] = matrix[x, y] ? Foreground : Background;
            return result;
        }
    }
}
