using System;
using System.Collections.Generic;
using UnityEngine;

namespace CStructs
{
    /// <summary>
    /// Patrol data and item reactions of one NPC. The path and its flags are scene data; speed,
    /// sight through walls and the reactions are set from ConstPreference by type when the room is
    /// drawn. An NPC's copies share its instance.
    /// </summary>
    [Serializable]
    public class NpcTypeDetailInfo
    {
        public float moveSpeed;                                     //移动速度
        public int CameraId;                                        //不为0时为摄像头放出的NPC
        public List<Vector2> pathGather = new List<Vector2>();      //路径点（本地坐标）
        public bool isCircle;                                       //是否为循环路径
        public bool isPause;                                        //到达路径端点后停顿
        public bool isPause2;                                       //转身后停顿
        public bool isAcrossWall;                                   //能否隔墙看到金钱
        public NpcBase.npcType npcType;                             //npc类型
        public ToolsEffect npcToolsType = new ToolsEffect();        //道具对该npc是否有效

        /// <summary>
        /// Which items work on the NPC.
        /// </summary>
        [Serializable]
        public class ToolsEffect
        {
            public bool isPretendEffective;     //化妆箱
            public bool isMedicineEffective;    //无敌药水
            public bool isBoxEffective;         //纸箱
            public bool isNeedleEffective;      //图钉
            public bool isPoisonEffective;      //毒针
            public bool isMoneyEffective;       //金钱
            public bool isBoneEffective;        //骨头
            public bool isFlowerEffective;      //众生花
        }
    }
}
