/*
 * Chain step that switches the listed GameObjects one at a time, spread evenly over ProcessTime
 * and optionally in shuffled order, then passes control on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace People
{
    public class PeopleGameObjectProcess : PeopleGameObject
    {
        public float ProcessTime;
        public bool randomOrder = true;

        public override void Enter()
        {
            StartCoroutine(Process());
        }

        IEnumerator Process()
        {
            if (randomOrder)
            {//洗牌噢
                // Fisher-Yates shuffle done in place, so the field keeps the new order.
                for (int i = targets.Count - 1; i > 0; i--)
                {
                    int j = UnityEngine.Random.Range(0, i + 1);
                    var tmp = targets[i];
                    targets[i] = targets[j];
                    targets[j] = tmp;
                }
            }

            // For example, a ProcessTime of 2 with 4 targets waits 0.5 s after each one.
            float wait = ProcessTime / targets.Count;
            foreach (var item in targets)
            {
                item.SetActive(enableState);
                yield return new WaitForSeconds(wait);
            }

            Exit();

        }
    }
}
