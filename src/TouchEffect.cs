/*
 * While mouse button 0 is held, keeps a particle system under the pointer on the z = 0 plane. The
 * touching flag makes it Play once when a press starts and Stop once when it ends.
 */
using UnityEngine;
public class TouchEffect : SingleMono<TouchEffect>
{
    public ParticleSystem ps;
    public Camera cc;
   
    bool touching;

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
           
            Vector3 p = cc.ScreenToWorldPoint(Input.mousePosition);
            p.z = 0;
            ps.transform.position = p;
            if (!touching)
            {
                touching = true;
                ps.Play();
            }
            
        }
        else
        {
            if (touching)
            {
                touching = false;
                ps.Stop();
            }

        }

    }

}
