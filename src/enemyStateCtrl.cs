/*
 * Tracks an enemy's hit points and, when they run out, scatters coloured particles, notifies the
 * global controller, shakes the screen and destroys the object. An enemy in the growing state
 * scales up to full size and switches on its listed behaviours before becoming active. Meteors
 * split on death into two copies of themselves, and because Instantiate copies the dying object,
 * each clone inherits its raised meteorGen and reduced scale.
 */
using UnityEngine;

public class enemyStateCtrl : MonoBehaviour
{
    public enum Estados
    {
        growing,
        active
    }

    public Estados estado = Estados.active;
    public float HP; public float shakePower = 0.5f; public float growSpeed = 4.0f;
    //---------------------------------
    private void Start()
    {
        if (isMeteor)
        { transform.Rotate(0, 0, Random.Range(0, 360f)); }
    }
    //---------------------------------
    public bool isMeteor;
    public bool isDead;
    public int meteorGen;
    public int qtdParticles;
    public Color particleColor;
    public GameObject spawnTemp;
    public Vector3 growV3;
    public float growF;
    public MonoBehaviour[] myMonos;
    //----------------------------------
    private void Update()
    {
        // growF rises by growSpeed per second and is clamped at 1, so with growSpeed 4 an enemy
        // starting at 0 reaches full size in a quarter second.
        if (estado == Estados.growing)
        {
            growF += Time.deltaTime * growSpeed;
            if (growF > 1.0f)
            {
                growF = 1.0f;
                estado = Estados.active;
            }
            // All three axes share growF, so the scale stays uniform.
            growV3.x = growF;
            growV3.y = growF;
            growV3.z = growF;
            this.transform.localScale = growV3;

            // The behaviours are switched on every growing frame, including the frame that
            // switches to active.
            for (int i = 0; i < myMonos.Length; i++)
            { myMonos[i].enabled = true; }
        }
        //-------Active----------
        if (estado == Estados.active)
        {            
        }
        //-----------------------
    }
    //------------------------------------------------------------------------------------------
    public void OnHit(float power_)
    {
        HP -= power_;
        // Hits that keep arriving on the same frame, before Destroy takes effect, must not run Die
        // again; isDead is set after Die so that the meteor clones don't copy it.
        if ((HP <= 0) && (!isDead))
        { Die(); isDead = true; }
    }
    //-------------------------------------------------------------------------------------------
    public void Die()
    {
        // meteorGen is raised and the scale shrunk before cloning so the clones start from the new
        // values: a generation 0 meteor yields two generation 1 meteors, each of those yields two
        // generation 2 meteors, and those no longer split.
        if((isMeteor)&&(meteorGen< 2))
        {
            meteorGen++;
            // Each split divides the scale by 1.2, e.g. 1 becomes about 0.833, then about 0.694.
            transform.localScale = transform.localScale / 1.2f;
            Instantiate(gameObject);
            Instantiate(gameObject);
        }
        // Spawns qtdParticles particles at the enemy's position, each tinted with particleColor.
        for (int i = 0; i < qtdParticles; i++)
        {
            spawnTemp = Instantiate(ReferencesScr.Instance.particlePrefab, transform.position, Quaternion.identity);
            spawnTemp.GetComponent<particleScr>().SetParticleColor(particleColor);
        }
        GlobalControllerScr.Instance.OnEnemyDeath();
        screenshakeScr.Instance.ShakeShake(shakePower);
        Destroy(gameObject);
    }
}
