// Stand-in for Unity's Matrix4x4: a mutable 4x4 float matrix (fields mRowColumn, column-major index) for transform matrices: TRS, inverse, product, MultiplyPoint.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Matrix4x4 also has a * operator for matrices and for Vector4, MultiplyVector,
    /// MultiplyPoint3x4, transpose and determinant; this stub has none of them, so a transform can
    /// be applied here only to a full point, through MultiplyPoint.
    /// </summary>
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00;
        public float m10;
        public float m20;
        public float m30;
        public float m01;
        public float m11;
        public float m21;
        public float m31;
        public float m02;
        public float m12;
        public float m22;
        public float m32;
        public float m03;
        public float m13;
        public float m23;
        public float m33;

        public float this[int row, int column]
        {
            get { return this[row + column * 4]; }
            set { this[row + column * 4] = value; }
        }

        // Column-major: index = row + column * 4.
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m00;
                    case 1: return m10;
                    case 2: return m20;
                    case 3: return m30;
                    case 4: return m01;
                    case 5: return m11;
                    case 6: return m21;
                    case 7: return m31;
                    case 8: return m02;
                    case 9: return m12;
                    case 10: return m22;
                    case 11: return m32;
                    case 12: return m03;
                    case 13: return m13;
                    case 14: return m23;
                    case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m00 = value; break;
                    case 1: m10 = value; break;
                    case 2: m20 = value; break;
                    case 3: m30 = value; break;
                    case 4: m01 = value; break;
                    case 5: m11 = value; break;
                    case 6: m21 = value; break;
                    case 7: m31 = value; break;
                    case 8: m02 = value; break;
                    case 9: m12 = value; break;
                    case 10: m22 = value; break;
                    case 11: m32 = value; break;
                    case 12: m03 = value; break;
                    case 13: m13 = value; break;
                    case 14: m23 = value; break;
                    case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f;
                m.m11 = 1f;
                m.m22 = 1f;
                m.m33 = 1f;
                return m;
            }
        }

        public Vector4 GetColumn(int index)
        {
            return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            Matrix4x4 m = identity;
            m.m00 = 1f - 2f * (yy + zz); m.m01 = 2f * (xy - wz); m.m02 = 2f * (xz + wy);
            m.m10 = 2f * (xy + wz); m.m11 = 1f - 2f * (xx + zz); m.m12 = 2f * (yz - wx);
            m.m20 = 2f * (xz - wy); m.m21 = 2f * (yz + wx); m.m22 = 1f - 2f * (xx + yy);
            return m;
        }

        // Scales first, then rotates, then moves: T * R * S.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = Rotate(q);
            m.m00 *= s.x; m.m10 *= s.x; m.m20 *= s.x;
            m.m01 *= s.y; m.m11 *= s.y; m.m21 *= s.y;
            m.m02 *= s.z; m.m12 *= s.z; m.m22 *= s.z;
            m.m03 = pos.x;
            m.m13 = pos.y;
            m.m23 = pos.z;
            return m;
        }

        public Matrix4x4 inverse { get { return Inverse(this); } }

        // The inverse by 2x2 sub-determinants of the top two and bottom two rows; a singular
        // matrix gives zero.
        public static Matrix4x4 Inverse(Matrix4x4 m)
        {
            float s0 = m.m00 * m.m11 - m.m10 * m.m01;
            float s1 = m.m00 * m.m12 - m.m10 * m.m02;
            float s2 = m.m00 * m.m13 - m.m10 * m.m03;
            float s3 = m.m01 * m.m12 - m.m11 * m.m02;
            float s4 = m.m01 * m.m13 - m.m11 * m.m03;
            float s5 = m.m02 * m.m13 - m.m12 * m.m03;
            float c5 = m.m22 * m.m33 - m.m32 * m.m23;
            float c4 = m.m21 * m.m33 - m.m31 * m.m23;
            float c3 = m.m21 * m.m32 - m.m31 * m.m22;
            float c2 = m.m20 * m.m33 - m.m30 * m.m23;
            float c1 = m.m20 * m.m32 - m.m30 * m.m22;
            float c0 = m.m20 * m.m31 - m.m30 * m.m21;
            float det = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            if (det == 0f)
            {
                return new Matrix4x4();
            }
            float k = 1f / det;
            Matrix4x4 r = new Matrix4x4();
            r.m00 = (m.m11 * c5 - m.m12 * c4 + m.m13 * c3) * k;
            r.m01 = (-m.m01 * c5 + m.m02 * c4 - m.m03 * c3) * k;
            r.m02 = (m.m31 * s5 - m.m32 * s4 + m.m33 * s3) * k;
            r.m03 = (-m.m21 * s5 + m.m22 * s4 - m.m23 * s3) * k;
            r.m10 = (-m.m10 * c5 + m.m12 * c2 - m.m13 * c1) * k;
            r.m11 = (m.m00 * c5 - m.m02 * c2 + m.m03 * c1) * k;
            r.m12 = (-m.m30 * s5 + m.m32 * s2 - m.m33 * s1) * k;
            r.m13 = (m.m20 * s5 - m.m22 * s2 + m.m23 * s1) * k;
            r.m20 = (m.m10 * c4 - m.m11 * c2 + m.m13 * c0) * k;
            r.m21 = (-m.m00 * c4 + m.m01 * c2 - m.m03 * c0) * k;
            r.m22 = (m.m30 * s4 - m.m31 * s2 + m.m33 * s0) * k;
            r.m23 = (-m.m20 * s4 + m.m21 * s2 - m.m23 * s0) * k;
            r.m30 = (-m.m10 * c3 + m.m11 * c1 - m.m12 * c0) * k;
            r.m31 = (m.m00 * c3 - m.m01 * c1 + m.m02 * c0) * k;
            r.m32 = (-m.m30 * s3 + m.m31 * s1 - m.m32 * s0) * k;
            r.m33 = (m.m20 * s3 - m.m21 * s1 + m.m22 * s0) * k;
            return r;
        }

        // A point with the full projective divide by w.
        public Vector3 MultiplyPoint(Vector3 point)
        {
            float x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
            float y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
            float z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
            float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
            w = 1f / w;
            return new Vector3(x * w, y * w, z * w);
        }

        public override bool Equals(object other)
        {
            return other is Matrix4x4 && Equals((Matrix4x4)other);
        }

        public bool Equals(Matrix4x4 other)
        {
            for (int i = 0; i < 16; i++)
            {
                // This compares with !=, so a NaN entry makes a matrix unequal to itself; Unity
                // compares columns with Vector4.Equals, which uses float.Equals per component and
                // counts NaN as equal.
                if (this[i] != other[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2)
                ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return ToString("F5");
        }

        public string ToString(string format)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int r = 0; r < 4; r++)
            {
                sb.Append(this[r, 0].ToString(format, CultureInfo.InvariantCulture)).Append('\t')
                    .Append(this[r, 1].ToString(format, CultureInfo.InvariantCulture)).Append('\t')
                    .Append(this[r, 2].ToString(format, CultureInfo.InvariantCulture)).Append('\t')
                    .Append(this[r, 3].ToString(format, CultureInfo.InvariantCulture)).Append('\n');
            }
            return sb.ToString();
        }
    }
}
