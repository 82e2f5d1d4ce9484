/*
 * Holds sampled foothold data for one level: a density value plus an upper and a lower row of
 * footholds, each tagged with its stick index and an offset. Footholds compare by the x of their
 * offset, so sorting a row orders it left to right.
 */
using System;
using UnityEngine;

namespace MainGame
{

    /// <summary>
    ///  样本杆源，有序上下左右排列两组落脚点
    /// </summary>
    [System.Serializable]
    public class SampleStickData : ScriptableObject
    {
        public int level;  // 处于第几层
        public float minX;         // 密度最大的位置
        public SampleStickItemData[] upList = null;  // 上排落脚点
        public SampleStickItemData[] downList = null;  // 下排落脚点
    }

    //这是样本下落点数据
    [System.Serializable]
    public class SampleStickItemData : IComparable<SampleStickItemData>
    {
        public int stickIndex;  // 第几个杆源
        public Vector3 position = Vector3.zero; // 落脚点偏移值

        // 实现IComparable接口.
        public int CompareTo(SampleStickItemData obj)
        {
            // Only x is compared, so two footholds with equal x compare as 0 whatever their y, z
            // or stickIndex. A null argument throws when its position is read.
            return position.x.CompareTo(obj.position.x);
        }

    }
}
