/*
 * Starts a new round when the scene starts, then removes its own object so this happens only once.
 */
using UnityEngine;

public class NewRoundScript : MonoBehaviour {

	void Start () {
        GameManager.Instance.NewRound();
        Destroy(this.gameObject);
    }

}
