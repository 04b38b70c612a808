/*
 * Plays a random footstep clip while move.speed is above 0.01, at most one step per move.footStep
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class footsound : MonoBehaviour {
    public MoveBehaviour move;
    public AudioClip[] footaudio;
    public AudioSource m_AudioSource;
    bool togle=true;

    // Use this for initialization
    void Start () {
        m_AudioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        // togle stays false until PlayFoot finishes, so at most one step coroutine is pending at a
        // time.
        if (move.speed > 0.01f && togle)
        {
            StartCoroutine("PlayFoot");
            togle = false;
        }

    


    }
     IEnumerator PlayFoot()
    {
        yield return new WaitForSeconds(move.footStep);
        Debug.Log("foot");
        // Integer Random.Range excludes footaudio.Length, so n is always a valid index.
        int n = Random.Range(0, footaudio.Length);
        m_AudioSource.clip = footaudio[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);
        togle = true;
    }

}
