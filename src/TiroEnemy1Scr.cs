using UnityEngine;

public class TiroEnemy1Scr : MonoBehaviour
{
    public void Die()
    {
        Destroy(gameObject);
    }
}
