/*
 * Shakes the object it sits on around its starting position. ShakeShake adds to a power that is
 * capped at maxPower and drops by desacel per second, and each frame x and y are offset at random
 * by up to the current power.
 */
using UnityEngine;

public class screenshakeScr : MonoBehaviour
{
    public static screenshakeScr Instance;
    public float power;
    public float desacel = 2.0f, maxPower = 2.0f;
    public Vector3 posIni, posVar;
    //------------------------------
    private void Awake()
    {
        // Only one instance is kept; the last one to wake replaces any earlier one.
        Instance = this;
    }
    //------------------------------
    private void Start()
    {
        posIni = transform.position;
    }

    //-----------------------
    private void Update()
    {
        if (power > 0)
        {
            power -= Time.deltaTime * desacel;
            if (power < 0)
            { power = 0; }
            posVar.x = Random.Range(-power, power);
            posVar.y = Random.Range(-power, power);
            // The frame in which power reaches 0 gives a zero offset, leaving the object back at
            // posIni.
            transform.position = posIni + posVar;

        }
    }
    //--------------------------------------------------
    public void ShakeShake(float power_)
    {
        power += power_;
        if(power>maxPower)
        { power = maxPower; }
    }
    //--------------
}
