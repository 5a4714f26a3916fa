using UnityEngine;

public class TiroEnemy1Scr : MonoBehaviour
{
    public void Die()
    {
        GlobalControllerScr.Instance.OnEnemyDeath();
        Destroy(gameObject);
    }
}
