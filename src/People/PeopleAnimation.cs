/*
 * Chain step that applies a list of operations to each Animation in turn. It then passes control
 * on at once, without waiting for any clip to finish.
 */
using System;
using UnityEngine;

namespace People
{
    public class PeopleAnimation : PeopleBase
    {
        public enum Oper { Play, PlayByName, Stop }

        [Serializable]
        public class OperStr {
            public Oper oper;
            public string PlayByName;
        }
        [ArrayEx]
        public Animation[] animations = new Animation[1];

        
        
        public  OperStr[] opers;
       

        public override void Enter()
        {
            base.Enter();

            foreach (var ani in animations)
            {

                // Operations run in list order on the same Animation, so a later one overrides an
                // earlier one; for example, Play followed by Stop leaves it stopped.
                foreach (var item in opers)
                {
                    switch (item.oper)
                    {
                        
                        case Oper.Play:
                            ani.Play();
                            break;
                        case Oper.PlayByName:
                            ani.Play(item.PlayByName);
                            break;
                        case Oper.Stop:
                            ani.Stop();
                            break;
                        default:
                            break;
                    }
                }
            }
            Exit();
        }
    }
}
