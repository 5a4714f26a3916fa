/*
 * Moves the object each frame by speedY along y plus a sine-shaped sway along x, giving a zig-zag
 * path.
 */
using UnityEngine;

public class enemyMoveZigZagScr : MonoBehaviour {

	public Vector3 deslocV3;
	public float timerMove;

	//Public Fields


	
	// HeaderAttribute
	[Header("Movement")]
	public float speedMain = 30.0f;

	public float velocidadeX = 3.0f;
	public float amplitudeX = 1.0f;
	public float speedY = 30.0f;
	public float limiteInferior = -37.0f;
	public float limiteEsq = -26.0f;
	public float limiteDir = 26.0f;

	void Update () {
		MoveCtrl ();
	}


	void MoveCtrl(){

		timerMove += Time.deltaTime * velocidadeX;
		// velocidadeX sets how fast the sway repeats and amplitudeX its size.
		deslocV3.x = amplitudeX * Mathf.Sin(timerMove) * Time.deltaTime;
		deslocV3.y = speedY * Time.deltaTime;
		deslocV3.z = 0.0f;
		transform.position += deslocV3;
	}

}
