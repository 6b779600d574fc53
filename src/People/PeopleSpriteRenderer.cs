/*
 * Chain step that, when setSortLayer is on, moves every listed SpriteRenderer to the sorting layer
 * named by sortingLayer, then passes control on.
 */
using UnityEngine;

namespace People
{
    public class PeopleSpriteRenderer : PeopleBase
    {
        public bool setSortLayer;
        [ConditionHideBool("setSortLayer", false)]
        public string sortingLayer;
      
        [ArrayEx]
        public SpriteRenderer[] sprites = new SpriteRenderer[1];

        public override void Enter()
        {
            base.Enter();

            if (setSortLayer)
            {
                foreach (var item in sprites)
                {
                    item.sortingLayerID = SortingLayer.NameToID(sortingLayer);
                }
            }

            Exit();
        }
    }
}
