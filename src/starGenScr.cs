/*
 * Every spawnTimerDelay seconds, spawns a star under starsParent at a random x between minX and
 * maxX, with spawnPos keeping its other coordinates, and tints it with a random entry of colors.
 */
using UnityEngine;

public class starGenScr : MonoBehaviour
{
    public float spawnTimerCount;
    public float spawnTimerDelay = 0.1f;
    public float minX, maxX;
    public Vector3 spawnPos;
    public GameObject starPrefab, starsParent;
    public Color[] colors;
    public GameObject spawnTemp;

    private void Update()
    {
        spawnTimerCount += Time.deltaTime;
        if (spawnTimerCount >= spawnTimerDelay)
        {
            // Resetting to zero drops any leftover time, so at most one star spawns per frame.
            spawnTimerCount = 0;
            spawnPos.x = Random.Range(minX, maxX);
            spawnTemp = Instantiate(starPrefab, spawnPos, Quaternion.identity, starsParent.transform);
            spawnTemp.GetComponent<MeshRenderer>().material.color = colors[Random.Range(0, colors.Length)];
        }
    }
}
