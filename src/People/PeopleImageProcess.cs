/*
 * Chain step that drives the colour of one Image, and any extra Images, along a gradient over
 * During seconds, then restores their starting colours. It repeats this for the set number of
 * passes and then passes control on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace People
{
    public class PeopleImageProcess : PeopleBase
    {
        public Image target;
        [ArrayEx]
        public Image [] targetsEx ;
        public bool realTime;
        public bool controlColor;


        public bool loop;
        [ConditionHideBool("loop",false)]
        public int loopCount;
       
        public float During = 1;
        [ConditionHideBool("controlColor",false)]
        public Gradient processColor = new Gradient();
        
        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());
        }

        IEnumerator Process()
        {
            int hasLoop = 1;
            if (loop)
            {
                // Without loop there is one pass. With loop, a loopCount of 0 gives 9999 passes
                // and any other count gives that many; for example, 3 gives 3.
                hasLoop =loopCount == 0 ? 9999 : loopCount;
            }

            while(hasLoop >0)
            {
                hasLoop--;
                float t = 0;
                // Colours are recorded at the start of each pass, so every pass ends back on them.
                Color sourceColor = target.color;
                Color[] sourceColorsEx = Array.ConvertAll(targetsEx, q => q.color);

                while (t < During)
                {
                    t += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
                    yield return null;

                    // The delegate reads t as updated this frame, so every image gets the same
                    // gradient point.
                    Action<Image> DealImage = delegate (Image image)
                    {
                        if (controlColor)
                        {
                            image.color = processColor.Evaluate(t / During);
                        }
                    };

                    DealImage.Invoke(target);
                    foreach (var item in targetsEx)
                    {
                        DealImage.Invoke(item);
                    }
                    
                }
                target.color = sourceColor;
                for (int i = 0; i < targetsEx.Length; i++) targetsEx[i].color = sourceColorsEx[i];
            }

            Exit();
        }
    }
}
