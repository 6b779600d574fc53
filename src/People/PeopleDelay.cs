/*
 * Chain step that waits, in scaled or real time, before passing control on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace People
{
    public class PeopleDelay : PeopleBase
    {
        public Vector2 randomRange;
        public bool realTime;

        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());
        }

        IEnumerator Process()
        {
            // A range of (1, 3) gives a random wait between 1 and 3 s. If x is not below y, as
            // with (2, 2), x is used.
            float t = randomRange.x < randomRange.y ? UnityEngine.Random.Range(randomRange.x, randomRange.y)
                : randomRange.x;
            if (realTime)
                yield return new WaitForSecondsRealtime(t);
            else
                yield return new WaitForSeconds(t);
            Exit();
        }
    }
}
