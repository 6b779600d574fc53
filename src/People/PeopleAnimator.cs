/*
 * Chain step that sets the listed trigger and bool parameters on every Animator. With no delays it
 * does this at once and passes control on. Otherwise a coroutine handles the animators one after
 * another, waits before each one, and passes control on after the last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace People
{
    public class PeopleAnimator : PeopleBase
    {
        [Serializable]
        public  class AnimatorPara
        {
            public string name;
        }

        [Serializable]
        public class AnimatorParaTrigger : AnimatorPara
        {
        }


        [Serializable]
        public class AnimatorParaBool : AnimatorPara
        {
            public bool value;
        }

        [ArrayEx]
        public Animator[] animators =new Animator[1];
        public float[] delays;
        public  AnimatorParaTrigger[] animatorParaTriggers;

        public  AnimatorParaBool[] animatorParaBools;

        public override void Enter()
        {
            base.Enter();

            if (delays.Length == 0)
            {
                foreach (var ani in animators)
                {
                    foreach (var item in animatorParaTriggers)
                    {
                        ani.SetTrigger(item.name);
                    }

                    foreach (var item in animatorParaBools)
                    {
                        ani.SetBool(item.name, item.value);
                    }
                }
                Exit();
            }
            else
            {
                StartCoroutine(process());
            }

            IEnumerator process()
            {
                for (int i = 0; i < animators.Length; i++)
                {
                    // The waits run in sequence, so they add up. With three animators and delays
                    // [1, 2], the first gets its parameters after 1 s, the second 2 s later, and
                    // the third straight after, since a missing delay counts as 0.
                    yield return new WaitForSeconds(i < delays.Length ? delays[i] : 0);
                    var ani = animators[i];


                    foreach (var item in animatorParaTriggers)
                    {
                        ani.SetTrigger(item.name);
                    }


                    foreach (var item in animatorParaBools)
                    {
                        ani.SetBool(item.name, item.value);
                    }

                }
                Exit();

            }
        }
    }

}
