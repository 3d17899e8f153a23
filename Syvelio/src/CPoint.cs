/*
 * Integer 2D grid coordinate with value equality, component arithmetic, scaling into a Vector2 and
 * two ways to pack x and y into one 32-bit key.
 */
using System;
using UnityEngine;

public struct CPoint
{
    public int x;
    public int y;

    public CPoint(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Casting truncates toward zero, so (2.9f, -2.9f) becomes (2, -2).
    /// </summary>
    public CPoint(float x, float y)
    {
        this.x = (int)x;
        this.y = (int)y;
    }

    public void set(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static bool operator ==(CPoint lhs, CPoint rhs)
    {
        return lhs.x == rhs.x && lhs.y == rhs.y;
    }

    public static bool operator !=(CPoint lhs, CPoint rhs)
    {
        return lhs.x != rhs.x || lhs.y != rhs.y;
    }

    public override bool Equals(object obj)
    {
        if (obj is CPoint)
        {
            CPoint other = (CPoint)obj;
            return this.x == other.x && this.y == other.y;
        }
        else
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        return x ^ y;
    }

    public static CPoint operator +(CPoint lhs, CPoint rhs)
    {
        return new CPoint(lhs.x + rhs.x, lhs.y + rhs.y);
    }

    public static CPoint operator -(CPoint lhs, CPoint rhs)
    {
        return new CPoint(lhs.x - rhs.x, lhs.y - rhs.y);
    }

    /// <summary>
    /// The result is a float Vector2, e.g. (3,4) * 0.5f gives (1.5, 2).
    /// </summary>
    public static Vector2 operator *(CPoint lhs, float scale)
    {
        return new Vector2(lhs.x * scale, lhs.y * scale);
    }

    public override string ToString()
    {
        return "(" + x + "," + y + ")";
    }

    /// <summary>
    /// Both coordinates are offset by one before packing, so (-1,-1) maps to 0 and (0,0) to 65537;
    /// y must stay below 65535 to keep out of the x bits.
    /// </summary>
    public UInt32 GetMiniCoordHash()
    {
        UInt32 lx = (UInt32)(x + 1);
        UInt32 ly = (UInt32)(y + 1);
        return (lx << 16 | ly);
    }

    /// <summary>
    /// x goes into the high 16 bits and y into the low 16, e.g. (3,5) gives 3 &lt;&lt; 16 | 5 =
    /// 196613; a y above 65535 runs into the x bits.
    /// </summary>
    public UInt32 GetCoordHash()
    {
        UInt32 lx = (UInt32)x;
        UInt32 ly = (UInt32)y;
        return (lx << 16 | ly);
    }

    public static UInt32 GetCoordHash(Int32 x, Int32 y)
    {
        UInt32 lx = (UInt32)x;
        UInt32 ly = (UInt32)y;
        return (lx << 16 | ly);
    }

    public static UInt32 InvalidMiniCoordHash = 10000;
}
