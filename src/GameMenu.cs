using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's state with its end and pause panels.
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;
    public GameState state = GameState.Game;
    public GameObject endPanel;
    public Text endText;
    public GameObject replayButton;
    public GameObject pausePanel;

    /// <summary>
    /// Raised once by Replay; handlers are cleared then, so callers subscribe at each loss.
    /// </summary>
    public event System.Action OnReplaySuccess;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // The app was paused from elsewhere (the profile window): show the pause panel, so that
        // Resume goes on with the round.
        if (state == GameState.Game && AppInfo.Instance.Pause)
        {
            Pause();
        }
    }

    public void OnEnd(bool win, int a, int b, int c)
    {
        state = GameState.End;
        AppInfo.Instance.Pause = true;
        endPanel.SetActive(true);
        endText.text = XLocalization.Get(win ? "You win!" : "You lose!");
        replayButton.SetActive(!win);
    }

    public void Replay()
    {
        state = GameState.Game;
        AppInfo.Instance.Pause = false;
        endPanel.SetActive(false);
        if (OnReplaySuccess != null)
        {
            OnReplaySuccess();
        }
        OnReplaySuccess = null;
    }

    public void Pause()
    {
        if (state != GameState.Game) return;
        state = GameState.Pause;
        AppInfo.Instance.Pause = true;
        pausePanel.SetActive(true);
    }

    public void Resume()
    {
        if (state != GameState.Pause) return;
        state = GameState.Game;
        AppInfo.Instance.Pause = false;
        pausePanel.SetActive(false);
    }
}
