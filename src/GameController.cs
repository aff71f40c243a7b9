/*
 * Runs the level countdown and kill count, shows both in UI text and reports the result to
 * GameMenu. Running out of time ends in failure, and reaching enemiesToKill ends in success.
 * DestroyableObject calls KillEnemy through Instance, which is set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [SerializeField]
    private int enemiesToKill;
    private int currentKilledEnemies;
    public float gameTime;
    float currentGameTime;
    public Text killedEnemiesText;
    public Text timeText;
    string timeLabel;
    public static GameController Instance;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        currentGameTime = gameTime;
        timeLabel = XLocalization.Get("Time");
        killedEnemiesText.text = XLocalization.Get("Kill enemies") + ": " + currentKilledEnemies.ToString() + "/" + enemiesToKill.ToString();
        // TimeSpan.Minutes wraps at 60, so 3725 seconds shows as 02 : 05 and the hour is dropped.
        timeText.text = string.Format("{0} : {1} : {2}", timeLabel, System.TimeSpan.FromSeconds(currentGameTime).Minutes.ToString("00"), System.TimeSpan.FromSeconds(currentGameTime).Seconds.ToString("00"));
    }

    // Update is called once per frame
    void Update()
    {
        if(GameMenu.Instance.state != GameState.Game)
        {
            return;
        }
        if(currentGameTime > 0)
        {
            currentGameTime -= Time.deltaTime;
            
        } else
        {
            // After a successful replay, GameMenu calls RestoreTime, which adds 60 seconds.
            GameMenu.Instance.OnReplaySuccess += RestoreTime;
            GameMenu.Instance.OnEnd(false, 0, 0, -1);
        }
    }

    private void FixedUpdate()
    {
        timeText.text = string.Format("{0} : {1} : {2}", timeLabel, System.TimeSpan.FromSeconds(currentGameTime).Minutes.ToString("00"), System.TimeSpan.FromSeconds(currentGameTime).Seconds.ToString("00"));
    }

    public void RestoreTime()
    {
        currentGameTime += 60;
    }

    public void KillEnemy()
    {
        currentKilledEnemies++;
        killedEnemiesText.text = XLocalization.Get("Kill enemies") + ": " + currentKilledEnemies.ToString() + "/" + enemiesToKill.ToString();
        // Because the check is >=, success is signalled on reaching the goal and again on each
        // later kill.
        if (currentKilledEnemies >= enemiesToKill)
        {
            GameMenu.Instance.OnEnd(true, 0, 0, -1);
        }
    }
}
