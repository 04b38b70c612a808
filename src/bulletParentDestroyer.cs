using UnityEngine;

public class bulletParentDestroyer : MonoBehaviour {




    public float BulletLife = 3;
    private float _currentLife;



    // Update is called once per frame
    void FixedUpdate () {
        // Time.deltaTime inside FixedUpdate returns the fixed step, so this counts physics time;
        // default life is 3 seconds.
        _currentLife += Time.deltaTime;
        if (_currentLife > BulletLife)
            Destroy(gameObject);
    }
}
