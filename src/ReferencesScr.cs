/*
 * Gives scripts the particle prefab and shot sound through a static Instance set in Awake.
 */
using UnityEngine;

public class ReferencesScr : MonoBehaviour
{
    public static ReferencesScr Instance;
    public GameObject particlePrefab;
    public AudioSource somTiro;
    //------------------------------
    private void Awake()
    {
        Instance = this;
    }
}
