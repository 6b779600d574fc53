/*
 * Base for steps in a chain built from the enabled PeopleBase components on one GameObject, in
 * component order. Each step finds its successor in Awake. A step does its work in Enter, then
 * calls Exit to enter the next step unless that step is now disabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace People
{
    public abstract class PeopleBase : MonoBehaviour
    {
        private PeopleBase Next;
        protected void Awake()
        {
            
            // Only components enabled at Awake are linked, so one disabled then is skipped and its
            // neighbours are joined.
            var sortedFuncList = GetComponents<PeopleBase>().Where(q => q.enabled == true).ToArray();
            for (int i = 0; i < sortedFuncList.Length; i++)
            {
                if (sortedFuncList[i] == this)
                {
                  
                    if(i+1< sortedFuncList.Length)
                    Next = sortedFuncList[i + 1];
                    break;
                }
            }


        }
        private void Start()
        {
        }
        public virtual void Enter()
        {

        }
        protected virtual void Exit()
        {
            if (Next != null )
            {
                if(Next.enabled)Next.Enter();
            }

        }

        /// <summary>
        /// 从指定列表中按照容量数量随机选取
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tar"></param>
        /// <param name="selectCount"></param>
        protected void RandomSelect<T>(ref List<T> tar, int selectCount)
        {
           
            List<T> tlist = new List<T>();
            for (int i = 0; i < selectCount; i++)
            {

                // Picks without repeats by removing each chosen item. selectCount must not exceed
                // the list size, or an empty list gets indexed.
                int rIndex = UnityEngine.Random.Range(0, tar.Count);
                tlist.Add(tar[rIndex]);
                tar.RemoveAt(rIndex);

            }
            tar = tlist;
        }

    }
}
