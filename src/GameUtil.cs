using System;
using UnityEngine;

/// <summary>
/// 击飞用的路径工具(CommonFunction.FallBack): 两点间的正弦路径, 以及按重力把飞行时间分到路径各段。
/// 两个方法返回的数组一样长(SPLIT_COUNT), 第 i 段时间对应走到第 i 个路径点。
/// </summary>
public static class GameUtil
{
    public const int SPLIT_COUNT = 8;

    /// <summary>
    /// 上抛再落下的物体(高度 h = 4s(1-s), s 为时间比例)依次到达正弦路径各点高度的时间比例, 各段相加为 1。
    /// 越靠近顶点的段用时越长, 和真实的重力一样。
    /// </summary>
    public static float[] simulateGravitySplitTime()
    {
        float[] rates = new float[SPLIT_COUNT];
        double last = 0;
        for (int i = 1; i <= SPLIT_COUNT; i++)
        {
            double t = (double)i / SPLIT_COUNT;
            double h = Math.Min(1, Math.Max(0, Math.Sin(Math.PI * t)));
            double s = (1 - Math.Sqrt(1 - h)) / 2;
            if (t > 0.5)
            {
                s = 1 - s;
            }
            rates[i - 1] = (float)(s - last);
            last = s;
        }
        return rates;
    }

    /// <summary>
    /// from 到 to 之间的路径点(不含起点, 含终点), 在两点连线上加 height * sin 的高度。
    /// isHalf 只走半个弧: 到终点时正好在最高处。
    /// </summary>
    public static Vector3[] getSinPath(Vector3 from, Vector3 to, float height, bool isHalf)
    {
        Vector3[] path = new Vector3[SPLIT_COUNT];
        for (int i = 1; i <= SPLIT_COUNT; i++)
        {
            float t = (float)i / SPLIT_COUNT;
            float up = height * (float)Math.Sin(Math.PI * t * (isHalf ? 0.5 : 1));
            path[i - 1] = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t + up, from.z + (to.z - from.z) * t);
        }
        return path;
    }
}
