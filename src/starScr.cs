/*
 * Moves a star along its local y axis each frame, after multiplying its speed and scale by one
 * random factor squared, between 0.64 and 1.44.
 */
using UnityEngine;

public class starScr : MonoBehaviour
{
    public float downSpeed;
    Vector3 scaleV3;
    float nSort;

    void Start()
    {
        nSort = Random.Range(0.8f, 1.2f);
        downSpeed *= nSort * nSort;
        scaleV3 = transform.localScale * nSort * nSort;

        transform.localScale = scaleV3;
    }

    void Update()
    {
        transform.Translate(0, downSpeed * Time.deltaTime, 0);
    }
}
