/*
 * Loads the player's screen, control, audio and UI scale settings into the panel's widgets and
 * writes changes back to Player.Instance. Most settings take effect at once, but the UI scale
 * waits for the confirm button.
 */
using UnityEngine;
using UnityEngine.UI;

internal class SettingPanel : MonoBehaviour
{
    public Toggle FullScreen;
    public Toggle EasyOpration;
    public Toggle AudioToggle;
    public Slider  UIScaler;

    /// <summary>
    /// Holds the player's scale, then the last slider value. Only OnConfrimClicked copies it to the
    /// player.
    /// </summary>
    private float m_UIScale = -1.0f;

    void Start()
    {
        FullScreen.isOn = Screen.fullScreen;
        EasyOpration.isOn = Player.Instance.m_EasyOperation;
        // The audio toggle is inverted: when it is on, OpenAudio is false, matching
        // OnShutupChanged.
        AudioToggle.isOn = !Player.Instance.OpenAudio;
        m_UIScale = Player.Instance.m_UIScale;
        UIScaler.value = Player.Instance.m_UIScale;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnFullScreenChanged(bool value)
    {
        // On selects 1920x1080 full screen; off selects 1280x720 windowed.
        if(value)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        else
        {
            Screen.SetResolution(1280, 720, false);
        }
    }

    public void OnShutupChanged(bool value)
    {
        Player.Instance.OpenAudio = !value;
    }

    public void OnUIScaleChanged(float value)
    {
        m_UIScale = value;
    }

    public void OnConfrimClicked()
    {
        Player.Instance.m_UIScale = m_UIScale;
    }

    public void OnUIScaleReset()
    {
        // Writes -1 to both the slider and the player at once, with no confirm step.
        UIScaler.value = -1.0f;
        Player.Instance.m_UIScale = -1.0f;
    }
    public void OnEasyOperationChanged(bool value)
    {
        Player.Instance.m_EasyOperation = value;
    }

}
