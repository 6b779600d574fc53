/*
 * Starts the chain after this step when other code, or the context menu, calls Launch.
 */
using UnityEngine;

namespace People
{
    /// <summary>
    /// 由外部事件引发剧情触发
    /// </summary>
    public class People_T_Event : PeopleBase
    {
        [ContextMenu("Launch")]
        public void Launch()
        {
            Enter();
            Exit();
        }
    }
}
