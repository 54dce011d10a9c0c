/*
 * Holds the scene's GameManager. It tracks whether the run has started or ended and how far the
 * ball is from the goal, and it handles the result of a run. A loss pauses the music and slows
 * time. The first loss shows a revive panel, and watching a rewarded video restores time and music
 * and hides the obstacle. Without a revive the scene reloads, and a second loss reloads it at
 * once. A win adds the collected gems to the saved totals, raises the level outside VIP games and
 * returns to the menu after 1.5 seconds, showing interstitials after level 5.
 */
using System.Collections;
using UnityEngine;
using TapsellPlusSDK;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager singleton;

    [SerializeField]
    private Transform startTransform;
    [SerializeField]
    private Transform goalTransform;

    [SerializeField]
    private BallController ball;

    [SerializeField]
    private float slowMotionFactor = 0.1f;

    [SerializeField]
    private GameObject PanelHeart;
    [SerializeField]
    private GameObject PanelTop;
    [SerializeField]
    private GameObject ballobj;
    [SerializeField]
    private GameObject stars;

    /// <summary>
    /// Only the first loss in this scene instance offers the revive panel.
    /// </summary>
    private bool heart_once = true;

    public CameraController cameraController;

    /// <summary>
    /// Set once the player asks for the revive video, so the panel timer no longer restarts the
    /// scene and the ad callbacks decide what happens.
    /// </summary>
    private bool whaitforclick = false;
    bool vipgame = false;
    public bool GameStarted { get; private set; }
    public bool GameEnded { get; private set; }

    public float EntireDistance { get; private set; }
    public float DistanceLeft { get; private set; }

    private void OnDestroy()
    {
        Debug.Log("Destroy");
    }
    private void Start()
    {
        // Z span from start to goal, which GameView divides by for the progress bar.
        EntireDistance = goalTransform.position.z - startTransform.position.z;
    }
    void Awake()
    {
        if (singleton == null)
            singleton = this;
        else if (singleton != this)
            Destroy(gameObject);
        // Runs on every scene load, undoing any slow motion left over from a loss before a
        // restart.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        // VIP games switch the background music and skip the level increase on a win.
        if (SaveLoadManager.getvipgaming() == 1)
            vipgame = true;
        else
            vipgame = false;
    }

    public void StartGame()
    {
        GameStarted = true;
        Debug.Log("Game is Started");
        // AudioManager survives scene loads, so sounds from a previous loss or run are stopped
        // here.
        AudioManager.instance.Stop("heart");
        AudioManager.instance.Stop("bgmusic");
        AudioManager.instance.Stop("continue");
        if (vipgame)
            AudioManager.instance.Play("bgmusicbeauty");
        else
            AudioManager.instance.Play("bgmusic");
        PanelHeart.gameObject.SetActive(false);
        PanelTop.gameObject.SetActive(true);
        ballobj.gameObject.SetActive(true);
        StandardBannerScene.singleton.Show();
    }

    public void EndGame(bool win)
    {
        // BallController checks GameEnded to ignore any further collisions.
        GameEnded = true;
        StandardBannerScene.singleton.hide();
        Debug.Log("Game is Ended");

        if (!win)
        {
            if (vipgame)
                AudioManager.instance.Pause("bgmusicbeauty");
            else
                AudioManager.instance.Pause("bgmusic");
            AudioManager.instance.Play("heart");
            AudioManager.instance.Play("continue");
            Time.timeScale = slowMotionFactor;
            // Shrinks the physics step along with time so steps per real second stay the same,
            // e.g. a factor of 0.1 gives 0.002.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if (heart_once)
            {
                heart_once = false;
                PanelHeart.gameObject.SetActive(true);
                StartCoroutine(wait5sec());

            }
            else
                RestartGame();

        }
        else
        {
            // Adds this run's gem counts to the values kept by get/setHighScore and
            // get/setBlueGem.
            SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + ball.counter);
            SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + ball.bluecounter);
            // The star effect is spawned and destroyed after 2.5 seconds.
            Destroy(Instantiate(stars), 2.5f);
            if (vipgame)
                AudioManager.instance.Stop("bgmusicbeauty");
            else
            {
                SaveLoadManager.increaseLevel();
                AudioManager.instance.Stop("bgmusic");
            }

            AudioManager.instance.Play("result");
            MMVibrationManager.Haptic(HapticTypes.Success);
            StartCoroutine(waithole());
        }
    }
    private IEnumerator wait5sec()
    {
        Debug.Log("Waiting");
        // Waits 5 × 0.1 = 0.5 scaled seconds, which at timeScale 0.1 is about 5 real seconds.
        yield return new WaitForSeconds(5f* slowMotionFactor);

        if (!whaitforclick)
            RestartGame();
    }
    private IEnumerator waithole()
    {
        Debug.Log("Waiting");
        yield return new WaitForSeconds(1.5f);
        //display ad
        if (SaveLoadManager.getLevel() > 5)
        {
            ShowVideoForWinner("YOUR_INTERSTITIAL_ZONE_ID_1");
            ShowVideoForWinner("YOUR_INTERSTITIAL_ZONE_ID_2");
        }
        LoadMenu();
    }
    public void RestartGame()
    {
        // Build index 2 is the game scene reloaded here, and LoadMenu loads index 1.
        SceneManager.LoadScene(2);
    }
    public void LoadMenu()
    {
        AudioManager.instance.Stop("heart");
        AudioManager.instance.Stop("bgmusic");
        AudioManager.instance.Stop("continue");
        SceneManager.LoadScene(1);
    }

    public void Show(string ZONE_ID)
    {
        TapsellPlus.showAd(ZONE_ID, delegate (string zoneId)
        {
            Debug.Log("onOpenAd " + zoneId);
        }, delegate (string zoneId)
        {
            Debug.Log("onCloseAd " + zoneId);
            // If the reward callback already cleared GameEnded, closing the ad resumes play.
            // Otherwise the scene restarts.
            if (GameEnded)
                RestartGame();
        }, delegate (string zoneId)
        {
            Debug.Log("onReward " + zoneId);
            if (vipgame)
                AudioManager.instance.Play("bgmusicbeauty");
            else
                AudioManager.instance.Play("bgmusic");
            // Clearing GameEnded lets BallController handle collisions again. Hiding the obstacle
            // keeps the ball from dying on it straight away.
            GameEnded = false;
            ball.DisableForHeart();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            PanelHeart.gameObject.SetActive(false);

        }, delegate (TapsellError error)
        {
            Debug.Log("onError " + error.message);
            RestartGame();
        });
    }
    public void ShowVideoForByRequest()
    {
            AudioManager.instance.Stop("heart");

            AudioManager.instance.Stop("continue");
        

        whaitforclick = true;
        // The video is shown only after a successful request; a failed request restarts the scene.
        TapsellPlus.requestRewardedVideo("YOUR_REWARDED_ZONE_ID", delegate (string zoneId)
        {
            Debug.Log("on response " + zoneId);
            Show("YOUR_REWARDED_ZONE_ID");
        }, delegate (TapsellError error)
        {
            Debug.Log("Error " + error.message);
            RestartGame();
        });
    }
    /*other ads part */

    // Interstitial Video ads
    public void ShowInterstitial(string ZONE_ID)
    {
        TapsellPlus.showAd(ZONE_ID, delegate (string zoneId)
        {
            Debug.Log("onOpenAd " + zoneId);
        }, delegate (string zoneId)
        {
            Debug.Log("onCloseAd " + zoneId);

        }, delegate (string zoneId)
        {
            
        }, delegate (TapsellError error)
        {
            Debug.Log("onError " + error.message);
        });
    }

    //  Show the video on our main program
    public void ShowVideoForWinner(string Z_id)
    {
        TapsellPlus.requestInterstitial(Z_id, delegate (string zoneId)
        {
            Debug.Log("on response " + zoneId);
            // Shows the interstitial only once the request has succeeded; ShowInterstitial does
            // nothing on reward.
            ShowInterstitial(Z_id);
        }, delegate (TapsellError error)
        {
            Debug.Log("Error " + error.message);
        });
    }
    void Update()
    {
        // Straight-line distance, capped at EntireDistance and set to 0 once the ball's z passes
        // the goal. E.g. 30 units short in z with 4 units x offset gives about 30.27.
        DistanceLeft = Vector3.Distance(ball.transform.position, goalTransform.position);

        if(DistanceLeft > EntireDistance)
        {
            DistanceLeft = EntireDistance;
        }

        if (ball.transform.position.z > goalTransform.transform.position.z)
        {
            DistanceLeft = 0;
        }
    }
}
