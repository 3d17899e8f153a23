/*
 * Names four corner positions, numbered clockwise from left-top, 0 through 3.
 */
using UnityEngine;
using World;

namespace World
{
    //仅仅用于数据描述，工具方法不写这里
    public enum eGridPos
    {
        eLeftTop = 0,
        eRightTop = 1,
        eRightBtm = 2,
        eLeftBtm = 3
    }
}
