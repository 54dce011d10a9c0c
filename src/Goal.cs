/*
 * Ends the game as a win when a collider with a BallController enters this trigger, once per game.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (!other.GetComponent<BallController>() || GameManager.singleton.GameEnded)
            return;

        Debug.Log("Gol Was Touched");
        GameManager.singleton.EndGame(true);
    }
}
