using UnityEngine;

/// <summary>
/// Class that holds user volume and sensitivity preferences
/// </summary>
public class PlayerPreferences : MonoBehaviour
{
    /// <summary>
    /// Sound volume. Defaults to 1 (max level).
    /// </summary>
    public static float soundVolume { get; set; } = 1;
    /// <summary>
    /// Mouse sensitivity. Defaults to 7 (max level).
    /// </summary>
    public static float mouseSensitivity { get; set; } = 7;

    /// <summary>
    /// Application.Quit has no effect when running inside the Unity editor.
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }
}
