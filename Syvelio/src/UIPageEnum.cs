/// <summary>
/// UIPaginate 的三个页位: 上一页, 当前页, 下一页
/// </summary>
public enum UIPageEnum
{
    Prev,
    Current,
    Next,
}
