/*
 * Clips a 2D segment against an axis-aligned Rect using Cohen-Sutherland region codes. An outside
 * endpoint is moved onto a border line until both codes are zero (accepted) or share a bit
 * (rejected). LineClip reports the border points this produced; LineIntersect returns only the
 * verdict.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.World.March
{
    /// <summary>
    /// Cohen-Sutherland 裁剪算法（平面编码）
    /// </summary>
    public class CohenSutherlandLineClip
    {
        /// <summary>
        /// 计算一个点的区域码
        /// </summary>
        /// <param name="point">目标点</param>
        /// <returns></returns>
        static uint ComputeState(Vector2 point, Rect rect)
        {
            uint outCode = PointState.Inside;

            // A code takes at most one bit from each axis: a point left of and above the rect gets
            // Left | Top = 9. Points exactly on an edge count as inside because the comparisons
            // are strict.
            if (point.x < rect.xMin)
                outCode |= PointState.Left;
            else if (point.x > rect.xMax)
                outCode |= PointState.Right;

            if (point.y < rect.yMin)
                outCode |= PointState.Bottom;
            else if (point.y > rect.yMax)
                outCode |= PointState.Top;

            return outCode;
        }

        /// <summary>
        /// 线段裁剪
        /// </summary>
        /// <param name="start">线段起始点</param>
        /// <param name="end">线段终止点</param>
        /// <param name="rect">剪裁矩形</param>
        /// <param name="intersectPoints">存储交点</param>
        /// <returns>线段与矩形相交则返回true</returns>

        public static bool LineClip(Vector2 start, Vector2 end, Rect rect, out List<Vector2> intersectPoints)
        {
            intersectPoints = new List<Vector2>();

            uint startState = ComputeState(start, rect);
            uint endState = ComputeState(end, rect);

            bool accepted = false;

            // Marks an end that needed no clipping; only ends moved onto the border are reported.
            Vector2 defaultValue = new Vector2(-1000, -1000); //不可能的值
            Vector2 interStart = defaultValue;
            Vector2 interEnd = defaultValue;

            while (true)
            {
                if ((startState | endState) == 0) //线段完全在矩形内部，包括端点重合
                {
                    accepted = true;
                    break;
                }
                else if ((startState & endState) != 0) //线段完全在边界外
                {
                    break;
                }
                else
                {
                    float x = 0f;
                    float y = 0f;
                    // The start is clipped first while it is outside, then the end; a point in a
                    // corner region may need two passes.
                    uint current = startState != 0 ? startState : endState; //哪个点在外部，就拿哪个点作为参数
                    if ((current & PointState.Top) != 0) //在上方
                    {
                        y = rect.yMax;
                        // Intersections use the original start and end rather than the clipped
                        // points, so every computed point lies on the original line.
                        x = start.x + (rect.yMax - start.y) * (end.x - start.x) / (end.y - start.y);
                    }
                    else if ((current & PointState.Bottom) != 0) //在下方
                    {
                        y = rect.yMin;
                        x = start.x + (rect.yMin - start.y) * (end.x - start.x) / (end.y - start.y);
                    }
                    else if ((current & PointState.Left) != 0)//在左方
                    {
                        // Example: with a rect from (0,0) to (10,10), start (-5,5) and end (5,5),
                        // the start is Left, so x = 0 and y = 5; the new start (0,5) is inside,
                        // giving one point.
                        x = rect.xMin;
                        y = start.y + (rect.xMin - start.x) * (end.y - start.y) / (end.x - start.x);
                    }
                    else if ((current & PointState.Right) != 0)//在右方
                    {
                        x = rect.xMax;
                        y = start.y + (rect.xMax - start.x) * (end.y - start.y) / (end.x - start.x);
                    }

                    if (current == startState)
                    {
                        interStart = new Vector2(x, y);
                        startState = ComputeState(interStart, rect);
                    }
                    else
                    {
                        interEnd = new Vector2(x, y);
                        endState = ComputeState(interEnd, rect);
                    }

                }
            }

            // A segment fully inside returns true with an empty list, since neither end was moved.
            if (accepted) //相交
            {
                //注意浮点误差
                if (interStart != defaultValue && Mathf.Abs(interStart.x - interEnd.x) < 0.001 && Mathf.Abs(interStart.y - interEnd.y) < 0.001)
                {
                    intersectPoints.Add(interStart);
                }
                else
                {
                    if (interStart != defaultValue)
                    {
                        intersectPoints.Add(interStart);
                    }

                    if (interEnd != defaultValue)
                    {
                        intersectPoints.Add(interEnd);
                    }
                }
            }
            return accepted;
        }

        public static bool LineIntersect(Vector2 start, Vector2 end, Rect rect)
        {
            List<Vector2> intersectPoints = null;
            // The clip points are computed and then discarded.
            return LineClip(start, end, rect, out intersectPoints);
        }

        private struct PointState
        {
            /// <summary>
            /// Single bits, so codes combine with | and are tested with &amp;; a zero code means
            /// the point is within the rect.
            /// </summary>
            public const uint Inside = 0;
            public const uint Left = 1;//001
            public const uint Right = 2;//010
            public const uint Bottom = 4; //0100
            public const uint Top = 8;  //1000

            public const uint LeftBottom = Left | Bottom;  //0101
            public const uint LeftTop = Left | Top;     //1001

            public const uint RightBottom = Right | Bottom; //0110
            public const uint RightTop = Right | Top;    //1010
        }
    }
}
