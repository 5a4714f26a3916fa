using UnityEngine;

public class TiroEnemy5Scr : MonoBehaviour
{
    public void Die()
    {
        GlobalControllerScr.Instance.OnEnemyDeath();
        Destroy(gameObject);
    }
}
