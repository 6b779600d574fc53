/*
 * Plays a particle system and ignores Stop for minDuring seconds of real time after each Play. A
 * Stop that arrives inside that window is dropped, not deferred, so the particles keep going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PSControl : MonoBehaviour
{
    ParticleSystem ps;
    bool playing;
    bool playingLock;
    public float minDuring = 0.3f;
    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }
    public void Play()
    {
        ps.Play();
        StartCoroutine(Process());
    }

    IEnumerator Process()
    {
        playingLock = true;
        yield return new WaitForSecondsRealtime(minDuring);
        playingLock = false;
    }
    public void Stop()
    {
        if (playingLock) return;
        ps.Stop();
    }
}
