/*
 * Chain step that replaces its list with selectCount random entries, then sets them active or
 * inactive. Later runs pick from that smaller list.
 */
using UnityEngine;
namespace People
{
    /// <summary>
    /// 多目标随机选择逻辑
    /// </summary>
    public class PeopleGameObjectSelect : PeopleGameObject
    {
        public int selectCount = 1;



        public override void Enter()
        {
            RandomSelect(ref targets, selectCount);
            base.Enter();
        }


    }
}
