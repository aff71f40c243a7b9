using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The notice in the scene. One shows at a time; the next waits its turn.
/// </summary>
public class UINotification : MonoBehaviour, IPointerClickHandler
{
    public static UINotification Instance;
    public GameObject panel;
    public Text text;

    class Notice
    {
        public string text;
        public float seconds;
        public bool hideOnClick;
        public Action onClick;
    }
    Queue<Notice> queue = new Queue<Notice>();
    Notice current;

    void Awake()
    {
        Instance = this;
        panel.SetActive(false);
    }

    public static void ShowNotification(Sprite icon, string text, float seconds, bool hideOnClick, Action onClick, UINotificationParameters parameters)
    {
        Instance.queue.Enqueue(new Notice { text = text, seconds = seconds, hideOnClick = hideOnClick, onClick = onClick });
        if (Instance.current == null)
        {
            Instance.ShowNext();
        }
    }

    void ShowNext()
    {
        current = queue.Count > 0 ? queue.Dequeue() : null;
        panel.SetActive(current != null);
        if (current != null)
        {
            text.text = current.text;
        }
    }

    void Update()
    {
        // Counted in real time, so a notice still leaves while the game is paused.
        if (current != null && (current.seconds -= Time.unscaledDeltaTime) <= 0)
        {
            ShowNext();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (current == null) return;
        if (current.onClick != null)
        {
            current.onClick();
        }
        if (current.hideOnClick)
        {
            ShowNext();
        }
    }
}
