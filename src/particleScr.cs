/*
 * Moves a debris particle through three stages: it flies along angle while its speed decays, waits
 * timerEsperandoDelay seconds, then shrinks until destroyed. Meanwhile its spin slows down, in a
 * direction set by the sign of angle. Touching a Player-tagged collider destroys both the player
 * and the particle. SetAngle has to run before Start to keep a chosen angle; otherwise a random
 * angle between -360 and 360 is used.
 */
using UnityEngine;

public class particleScr : MonoBehaviour
{
    public enum Estado
    {
        movendo,
        esperando,
        sumindo
    }
    public Estado estado;

    public float speedMain = 10;
    public float angle = 270;
    public float speedX, speedY;
    public float desacel = 10;
    public Vector3 deslocV3;

    public float timerEsperandoDelay = 0.3f;
    public float timerEsperandoCount;
    public float velSome = 2;
    public Vector3 escalaAtual;

    public Vector3 rotateSpeed;
    public float rotateDesacel;

    public GameObject colorMesh;

    public bool anglePos;
    public bool angleManuallySet;
    //------------------------------
    private void Start()
    {
        if (!angleManuallySet)
        { angle = Random.Range(-360f, 360); }
        // An angle of exactly 0 counts as negative.
        if (angle > 0)
        { anglePos = true; }
        else
        { anglePos = false; }

        // The starting scale is stored so that the shrink stage keeps the particle's proportions.
        escalaAtual = transform.localScale;
    }
    //-------------------------------
    private void Update()
    {
        MoveCtrl();
    }
    //-------------------------------------------------------------------
    private void MoveCtrl()
    {
        if (anglePos)
        {
            // rotateSpeed.z moves toward zero and spin applies only while its sign matches
            // anglePos, so rotation stops once it crosses zero, and a spin set with the opposite
            // sign never turns the particle.
            rotateSpeed.z -= rotateDesacel * Time.deltaTime;
            if (rotateSpeed.z > 0)
            { transform.Rotate(rotateSpeed * Time.deltaTime); }
        }
        else
        {
            rotateSpeed.z += rotateDesacel * Time.deltaTime;
            if (rotateSpeed.z < 0)
            { transform.Rotate(rotateSpeed * Time.deltaTime); }
        }

        //-----Moving------
        if (estado == Estado.movendo)
        {
            // Velocity is rebuilt each frame from angle and the decaying speed; angle 270 gives
            // cos 0 and sin -1, straight down.
            speedX = Mathf.Cos(angle * Mathf.Deg2Rad) * speedMain;
            speedY = Mathf.Sin(angle * Mathf.Deg2Rad) * speedMain;

            deslocV3.x = speedX * Time.deltaTime;
            deslocV3.y = speedY * Time.deltaTime;
            deslocV3.z = 0;

            transform.position += deslocV3;

            // With speedMain 10 and desacel 10 the particle stops after about one second, having
            // travelled about 5 units.
            speedMain -= Time.deltaTime * desacel;

            // The stage checks are separate ifs, so the waiting stage already counts time in the
            // same frame.
            if (speedMain <= 0)
            {
                estado = Estado.esperando;
            }
        }
        //---Waiting-------
        if (estado == Estado.esperando)
        {
            timerEsperandoCount += Time.deltaTime;
            if (timerEsperandoCount >= timerEsperandoDelay)
            {
                estado = Estado.sumindo;
            }
        }
        //---Sumindo-------
        if (estado == Estado.sumindo)
        {
            // The scale vector's length drops by velSome per second while its direction is kept,
            // e.g. (1,1,1), length about 1.73, vanishes after about 0.87 s at velSome 2.
            float escalaFloat = escalaAtual.magnitude;
            escalaFloat -= velSome * Time.deltaTime;
            if (escalaFloat <= 0)
            {
                Destroy(gameObject);
            }
            else
            {
                escalaAtual = escalaAtual.normalized * escalaFloat;
                transform.localScale = escalaAtual;
            }
        }
    }
    //------------------------------------------------------------
    private void OnTriggerEnter(Collider other)
    {
        // Uses the 3D trigger callback, so it needs 3D colliders and a Rigidbody on one side.
        if (other.gameObject.tag == "Player")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
    //-----------------------------------
    public void SetAngle(float angle_)
    {
        angle = angle_;
        angleManuallySet = true;
    }
    //----------------------------------------------------
    public void SetParticleColor(Color color_)
    {
        // colorMesh must carry a SpriteRenderer.
        colorMesh.GetComponent<SpriteRenderer>().color = color_;
    }
    //-----------------------------------------------------
}
