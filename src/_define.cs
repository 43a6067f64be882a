/*
 * Provides a small integer point type and a wrapping index counter over a fixed length.
 */
using UnityEngine;
public class _define
{
}

public class Point
{
    public int x;
    public int y;
    public Point()
    {
    }
    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    public Vector2 ToVector2()
    {
        return new Vector2(x, y);
    }
    public override string ToString()
    {
        return "("+x.ToString()+":"+y.ToString()+")";
    }
}

public class Iterator
{
    private int length = 0;
    private int current = 0;

    public Iterator(int len)
    {
        length = len;
        current = 0;
    }
    /// <summary>
    /// Wraps past the end, e.g. with length 3 going 0, 1, 2, 0; with length 0 it stays at 0.
    /// </summary>
    public int Inc()
    {
        current++;
        if (current >= length)
        {
            current = 0;
        }
        return current;
    }
    /// <summary>
    /// Stepping below zero jumps to the last index, or to 0 when length is 0.
    /// </summary>
    public int Dec()
    {
        current--;
        if (current < 0)
        {
            current = length > 0 ? length - 1 : 0;
        }
        return current;
    }
    public int Value
    {
        get
        {
            return current;
        }
    }

    public int Length
    {
        get
        {
            return length;
        }
    }
    /// <summary>
    /// Lets an Iterator be used directly as an int index.
    /// </summary>
    public static implicit operator int(Iterator v)
    {
        return v.Value;
    }

}
