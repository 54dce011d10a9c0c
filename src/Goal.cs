using UnityEngine;

public class Goal : MonoBehaviour
{
    private void OnTriggerEnter(Collider colloder)
    {
        if (!colloder.GetComponent<BallController>() || GameManager.singleton.GameEnded)
            return;

        Debug.Log("Gol Was Touched");
        GameManager.singleton.EndGame(true);
    }
}
