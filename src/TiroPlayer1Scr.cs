/*
 * Moves a shot straight up each frame and plays the shared shot sound once at spawn. On its first
 * trigger contact with an enemy or enemy-shot tag, it damages or kills the target, spawns seven
 * particles and destroys itself. The useless flag keeps it to that one hit.
 */
using UnityEngine;

public class TiroPlayer1Scr : MonoBehaviour {

	//Public Fields
	public Vector3 deslocV3;

	public bool useless = false;

	public AudioSource mySound;

	
	// HeaderAttribute
	[Header("Movement")]
	public float speed = 50.0f;
	public float power = 1.0f;



	void Start(){
		TocaSom ();
	}

	void Update () {
		MoveCtrl ();
	}


	void MoveCtrl(){
		deslocV3.x = 0.0f;
		// Scaling by deltaTime makes speed units per second: speed 50 at 0.02 s per frame moves 1
		// unit. Only y changes.
		deslocV3.y = speed * Time.deltaTime;
		deslocV3.z = 0.0f;
		transform.position += deslocV3;
	}


	#region Collisions
	void OnTriggerEnter(Collider other){
		if (!useless) {
			//Colisão com ENEMY  
			if (other.gameObject.CompareTag ("enemy1") ||
				other.gameObject.CompareTag ("enemy2") ||
				other.gameObject.CompareTag ("enemy3") ||
				other.gameObject.CompareTag ("enemy4") ||
				other.gameObject.CompareTag ("enemy5") ||
				other.gameObject.CompareTag ("tiroEnemy1")
			) {
				// Set first: Destroy only takes effect after this frame, so another trigger in the
				// same frame would otherwise hit and burst again.
				useless = true;
				// Only the first component found, in this order, is hit. A tagged object with none
				// of them still triggers the burst and destroy.
				if (other.GetComponent<enemyStateCtrl> () != null) {
					other.GetComponent<enemyStateCtrl>().OnHit(power);
				} else if (other.GetComponent<TiroEnemy1Scr> () != null) {
					other.GetComponent<TiroEnemy1Scr>().Die ();
				} else if (other.GetComponent<TiroEnemy5Scr> () != null) {
					other.GetComponent<TiroEnemy5Scr>().Die ();
				}

				// Each particle gets a random size, a random rotation and an angle between 240 and
				// 300 passed to SetAngle.
				for (int i = 0; i < 7; i++) {
					GameObject particleInstGO = Instantiate (ReferencesScr.Instance.particlePrefab, transform.position, Quaternion.identity);
					particleInstGO.transform.localScale = particleInstGO.transform.localScale / Random.Range (1.0f, 1.5f);
					particleInstGO.transform.rotation = Quaternion.Euler (0, 0, Random.Range (0.0f, 360.0f));
					particleScr particleInstGOScr = particleInstGO.GetComponent<particleScr> ();
					particleInstGOScr.SetAngle (270f + Random.Range (-30f, 30f));
					particleInstGOScr.rotateSpeed.z = Random.Range (0.0f, 360.0f);
					particleInstGOScr.speedMain = particleInstGOScr.speedMain * 1.5f + Random.Range (-0.5f, 0.5f);
					particleInstGOScr.desacel *= 5f + Random.Range (-1.5f, 1.5f);
					particleInstGOScr.timerEsperandoDelay = 0f;
				}
				Destroy (gameObject);

			}
		}
	}
	#endregion

	#region Outras Funcoes



	void TocaSom(){
		mySound = ReferencesScr.Instance.somTiro;
		// The AudioSource is shared through ReferencesScr, so this pitch applies to that one
		// source. The random pitch of 0.92 to 1.08 varies repeated shots.
		mySound.pitch = Random.Range (0.92f, 1.08f);
		mySound.Play ();
	}
	#endregion
}
