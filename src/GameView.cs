/*
 * Eases a progress bar toward the fraction of the course covered while the game runs, closing part
 * of the gap each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour
{
    [SerializeField]
    private Image fillbar;
    private float lastValue = 0;
    
    private GameManager GM;

    private void Awake()
    {
        GM = GameManager.singleton;
    }

    private void Update()
    {
        if (!GameManager.singleton.GameStarted)
            return;

        // E.g. EntireDistance 100 and DistanceLeft 25 gives 0.75.
        float value = (GameManager.singleton.EntireDistance - GameManager.singleton.DistanceLeft) / GameManager.singleton.EntireDistance;
        fillbar.fillAmount = Mathf.Lerp(fillbar.fillAmount, value, 5f * Time.deltaTime);
        lastValue = value;
    }
}
