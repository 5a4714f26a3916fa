/*
 * Holds the game's shared state behind a static Instance that Awake sets: the menu estado and a
 * score that OnEnemyDeath raises by one.
 */
using UnityEngine;

public class GlobalControllerScr : MonoBehaviour
{
    public static GlobalControllerScr Instance;
    public enum Estados
    {
        menu,
        menuExit,
        gameOverExit
    }
    public Estados estado;
    public int score;
    //------------------------------
    private void Awake()
    {
        Instance = this;
    }
    //------------------------------
    public void OnEnemyDeath()
    {
        score++;
    }
}
