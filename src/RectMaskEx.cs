/*
 * On start, sets a _DisSet vector, whose y is vDistance, on the render material of each active
 * child graphic.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(RectMask2D))]
public class RectMaskEx : MonoBehaviour
{
    public float vDistance=100;
    [ContextMenu("EE")]
    void Start()
    {
        var mgs = GetComponentsInChildren<MaskableGraphic>();
        foreach (var item in mgs)
        {
            item.materialForRendering.SetVector("_DisSet", new Vector4(0, vDistance, 0, 0));
        }
    }
}
