using UnityEngine;

public class TiroEnemy1Scr : MonoBehaviour
{
    public bool isDead;
    //------------------------------
    public void Die()
    {
        // Two player shots can strike on the same frame, before Destroy takes effect: one death.
        if (!isDead)
        { GlobalControllerScr.Instance.OnEnemyDeath(); }
        isDead = true;
        Destroy(gameObject);
    }
}
