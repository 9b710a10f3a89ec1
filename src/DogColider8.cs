/*
 * Relays 2D trigger stay and exit to Mission8, tagged with this dog's index.
 */
using UnityEngine;

public class DogColider8 : MonoBehaviour {

	public Mission8 Miss;
	public int index;
	void OnTriggerStay2D(Collider2D other) {
		Miss.VisCilcle(index);
	}

	void OnTriggerExit2D(Collider2D other) {
		Miss.InVisCilcle(index);
	}
}
