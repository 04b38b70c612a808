/*
 * Fires a rigidbody projectile forward when enabled, and destroys it on its first collision or
 * once its lifetime passes BulletLife seconds.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
    private float _currentLife;
    public float shootForce = 400;

    public float BulletLife = 3;



    void OnEnable()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * shootForce);
      
    }

    void Destroy()
    {
        Destroy(gameObject);
    }

    void FixedUpdate()
    {
        // Counts seconds, because deltaTime read inside FixedUpdate returns the fixed step.
        _currentLife += Time.deltaTime;
        if (_currentLife > BulletLife)
            Destroy(gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        Destroy(gameObject);






    }
}
