/*
 * Pushes its rigidbody toward the goal object every frame once Enable has been called, and when a
 * DragonController touches it, plays the Attack animation and makes that dragon die.
 */
using UnityEngine;

public class SpecialMonsterfish : MonoBehaviour
{
    private bool enabled = false;
    public GameObject goal;
    public float speed;

    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (enabled)
        {
            Vector3 direction = goal.transform.position - transform.position;
            // Normalizing keeps the push the same size however far away the goal is.
            Vector3 force = direction.normalized * speed;

            rb.AddForce(force);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<DragonController>() != null)
        {
            GetComponent<Animator>().SetTrigger("Attack");
            other.GetComponent<DragonController>().die();
        }
    }

    public void Enable()
    {
        enabled = true;
    }
}
