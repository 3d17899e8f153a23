using System.Threading;

/// <summary>
/// 描述：定长环形队列
/// 
/// 如果队列满了，入队方法会等待直到有空位；
/// 如果队列为空，出队方法就会返回默认值．
/// </summary>
/// <typeparam name="T"></typeparam>
public class LockFreeQueue<T>
{
    public int head;
    public int tail;
    public T[] items;
    private int capacity;

    /// <summary>
    /// 创建一个。默认最多可容纳64个实体。
    /// </summary>
    public LockFreeQueue()
        : this(64)
    {
    }

    /// <summary>
    /// 创建一个。可以指定容量
    /// </summary>
    /// <param name="count"></param>
    public LockFreeQueue(int count)
    {
        // count must be positive, since capacity is used as a modulo divisor.
        items = new T[count];
        this.tail = this.head = 0;
        this.capacity = count;
    }

    /// <summary>
    /// 队列元素的数目。
    /// </summary>
    public int Count
    {
        get { return tail - head; }
    }

    /// <summary>
    /// 测试队列是否为空
    /// </summary>
    /// <returns>对列为空时，为true</returns>
    public bool IsEmpty()
    {
        return head == tail;
    }

    /// <summary>
    /// 清空队列
    /// </summary>
    public void Clear()
    {
        // Resets only the counters. Old items stay referenced in the array until they are
        // overwritten.
        this.head = tail = 0;
    }

    /// <summary>
    /// 测试队列是否为满
    /// </summary>
    /// <returns>队列已满时，返回true；不满时返回false，此时可以进行入队操作．</returns>
    private bool IsFull()
    {
        return tail - head >= this.capacity;
    }

    /// <summary>
    /// 进队操作
    /// </summary>
    /// <param name="item">要进队的实体</param>
    public void Enqueue(T item)
    {
        // Blocks the caller, sleeping 1 ms per check, until a Dequeue frees a slot.
        while (IsFull())
        {
            Thread.Sleep(1);
        }

        int p = tail % this.capacity;
        this.items[p] = item;
        tail++;
    }

    /// <summary>
    /// 出队列操作
    /// </summary>
    /// <returns>返回的出队实体。</returns>
    public T Dequeue()
    {
        if (IsEmpty())
        {
            return default(T);
        }
        int p = head % this.capacity;
        T result = this.items[p];
        head++;
        return result;
    }
}
