using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using LuaInterface;
using DrabeNex;

/// <summary>
/// Glyph placement data for a bitmap font character, in pixel units of the font texture.
/// </summary>
[System.Serializable]
public class BMGlyph
{
	public int index;		// Index of this glyph in the bitmap font

	public int x;			// Left edge of the character
	public int y;			// Top edge of the character
	public int width;		// Width of the glyph
	public int height;		// Height of the glyph

	public int offsetX;		// Horizontal offset when drawing the glyph
	public int offsetY;		// Vertical offset when drawing the glyph
	public int advance;		// How much to advance the cursor after drawing this glyph
	public int channel;		// Bitmap channel

	public List<int> kerning;	// First value is the codepoint, second value is the kerning amount

	/// <summary>
	/// Retrieves the kerning adjustment for the specified previous glyph.
	/// </summary>

	public int GetKerning(int previousChar)
	{
		// A previous character of 0 means there is no preceding character, so no kerning applies.
		if (kerning != null && previousChar != 0)
		{
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
			{
				if (kerning[i] == previousChar)
				{
					return kerning[i + 1];
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Sets the kerning value for the specified character.
	/// </summary>

	public void SetKerning (int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();

		// The list is flat pairs [codepoint, amount, ...], so an existing pair is overwritten and
		// a new one is appended as two entries.
		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}

		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trim the glyph by the specified amount.
	/// </summary>

	public void Trim (int xMin, int yMin, int xMax, int yMax)
	{
		// Right and bottom edges are captured before x and y move, so the max clip uses the
		// untrimmed extent. For example, x=2, width=10, xMin=5, xMax=10 gives x=5, offsetX+3, and
		// width 5.
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin)
		{
			int offset = xMin - x;
			x += offset;
			width -= offset;
			offsetX += offset;
		}

		if (y < yMin)
		{
			int offset = yMin - y;
			y += offset;
			height -= offset;
			offsetY += offset;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
