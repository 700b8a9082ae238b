/*
 * Fires the Attack trigger whenever any collider enters its reach, and on Enable fires Awake and
 * plays its sound.
 */
using UnityEngine;

public class Tentacle : MonoBehaviour
{
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider other)
    {
        anim.SetTrigger("Attack");
    }

    public void Enable()
    {
        anim.SetTrigger("Awake");
        GetComponent<AudioSource>().Play();
    }
}
