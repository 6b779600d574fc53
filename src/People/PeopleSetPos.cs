/*
 * Chain step that moves each target object so the source point lands on a reference transform, on
 * the selected axes only. Each object keeps its offset from the source, and the reference is
 * picked at random from a list when targetPosRandom is set. It can also set each object's rotation
 * to the reference's plus fixed Euler offsets, then passes control on.
 */
using System;
using UnityEngine;
namespace People
{
    public class PeopleSetPos : PeopleBase
    {
        /// <summary>
        /// 生成目标位置和偏移坐标就可以了
        /// </summary>

        [ArrayEx]
        public GameObject[] targetObjs_SelfIfNull = new GameObject[1];
        /// <summary>
        /// 如果为空就把本身位置推进到目标，否则，推进载点的中心到目标
        /// </summary>
        public Transform sourcePos_SelfIfNull;
        /// <summary>
        /// 参考目标
        /// </summary>
        public Transform targetPos;
        public bool targetPosRandom;
        [ArrayEx]
        public Transform[] targetPoss;
        
        /// <summary>
        /// 驱动哪些坐标改变
        /// </summary>
        public bool x = true, y = true, z = true;

        public bool ro;
        [ConditionHideBool("ro",false)]
        public float roX;
        [ConditionHideBool("ro", false)]
        public float roY;
        [ConditionHideBool("ro", false)]
        public float roZ;

        public override void Enter()
        {
            base.Enter();
            if (targetObjs_SelfIfNull.Length == 0 || targetObjs_SelfIfNull == null || targetObjs_SelfIfNull[0] == null)
            {
                // These fallbacks, and a random pick of targetPos, overwrite the fields, so later
                // runs reuse them.
                targetObjs_SelfIfNull = new GameObject[1] { this.gameObject };
            }

            if (sourcePos_SelfIfNull == null)
            {
                sourcePos_SelfIfNull = this.transform;
            }

            if (targetPosRandom)
            {
                targetPos = targetPoss[UnityEngine.Random.Range(0, targetPoss.Length)];
            }


            foreach (var item in targetObjs_SelfIfNull)
            {
                Vector3 tPos = item.transform.position;

                // This is the object's offset from the source point. It is zero when both are this
                // object, which then lands exactly on the reference.
                Vector3 posDelta = item.transform.position - sourcePos_SelfIfNull.position;
                Debug.DrawLine(sourcePos_SelfIfNull.position, item.transform.position, Color.red);
                //偏移量已经算出来了，然后移动到目标位置即可
                Vector3 realDelta = Vector3.zero;
                
                if (x)
                {
                    tPos.x = targetPos.position.x;
                    realDelta.x = posDelta.x;
                }

                if (y)
                {
                    tPos.y = targetPos.position.y;
                    realDelta.y = posDelta.y;
                }

                if (z)
                {
                    tPos.z = targetPos.position.z;
                    realDelta.z = posDelta.z;
                }

                print(realDelta);

                // Example: an object at (2, 0, 0), source at (1, 0, 0), reference at (5, 3, 0) and
                // z off. tPos is (5, 3, 0), realDelta is (1, 0, 0), and the object ends at (6, 3,
                // 0).
                item.transform.position = tPos;
                item.transform.position += realDelta;

                Debug.DrawLine(targetPos.position, item.transform.position, Color.red);

                if (ro)
                {
                    item.transform.rotation = Quaternion.Euler(targetPos.rotation.eulerAngles+new Vector3(roX,roY,roZ));
                }
            }
            Exit();
        }
    }
}
