/*
 * Holds a pause button reference; Start does nothing.
 */
using UnityEngine;

public class PlatformSpecific : MonoBehaviour
{
    public GameObject pauseButton;
    void Start()
    {

    }
}
