using UnityEngine;

public class TiroEnemy5Scr : MonoBehaviour
{
    public void Die()
    {
        Destroy(gameObject);
    }
}
