/*
 * Relays 2D trigger stay and exit to Mission9, tagged with this dog's index.
 */
using UnityEngine;

public class DogColider : MonoBehaviour {
	public Mission9 Miss;
	public int index;
    void OnTriggerStay2D(Collider2D other) {
		Miss.VisCilcle(index);
	}

	void OnTriggerExit2D(Collider2D other) {
		Miss.InVisCilcle(index);
	}
}
