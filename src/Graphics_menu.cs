/*
 * Applies graphics settings from a quality slider, a fullscreen toggle and a resolution slider
 * with six preset sizes. Start copies the current quality level, screen size and fullscreen state
 * into the widgets. Button callbacks open a slider or flip the toggle, and they record in
 * buttonState which control is active. B first closes any open slider and reselects its button.
 * Once backButton clears sliderOpen, a later press returns to the options menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Graphics settings menu. Quality and fullscreen are applied every frame from the widget states,
/// and resolution while its slider is open.
/// </summary>
public class Graphics_menu : MonoBehaviour {
    public GameObject optionsMenu;
    public Slider qualityLevel;
    public Slider resolutionLevel;
    public Button graphicsButton;
    public Button fullScreenButton;
    public Button resolutionButton;
    public Text qualityLabel;
    public Text screenSet;
    public Text resolutionLabel;
    public Toggle fullScreenMode;
    bool isFullScreen;
    int screenHeight;
    int screenWidth;
    /// <summary>
    /// Holds 0 when no control is active, or otherwise one of the three state constants below; B
    /// compares against them to choose which button to reselect.
    /// </summary>
    int buttonState = 0;
    int qualityState = 1;
    int fullscreenState = 2;
    int resolutionState = 3;
    /// <summary>
    /// Marks that a slider is open, so B closes the slider first and leaves the menu only on a
    /// later press.
    /// </summary>
    bool sliderOpen;
    void OnEnable () {
        graphicsButton.Select ();
    }
    void Start() {
        qualityLevel.value = QualitySettings.GetQualityLevel ();
        // Matches the current screen size to one of the six presets; any other size leaves the
        // slider at its inspector value.
        if (Screen.width == 1280 && Screen.height == 720) {
            resolutionLevel.value = 0;
        }
        else if (Screen.width == 1360 && Screen.height == 768) {
            resolutionLevel.value = 1;
        }
        else if (Screen.width == 1366 && Screen.height == 768) {
            resolutionLevel.value = 2;
        }
        else if (Screen.width == 1600 && Screen.height == 900) {
            resolutionLevel.value = 3;
        }
        else if (Screen.width == 1920 && Screen.height == 1080) {
            resolutionLevel.value = 4;
        }
        else if (Screen.width == 2048 && Screen.height == 1152) {
            resolutionLevel.value = 5;
        }
        if (Screen.fullScreen) {
            screenSet.text = "On";
            fullScreenMode.isOn = true;
        }
        else {
            screenSet.text = "Off";
            fullScreenMode.isOn = false;
        }
    }
    
    void Update () {
        // The slider's float value is truncated to an int quality index, so 2.0 gives index 2.
        QualitySettings.SetQualityLevel ((int)qualityLevel.value);
        textUpdate ();
        if (fullScreenMode.isOn) {
            Screen.fullScreen = true;
            screenSet.text = "On";
            isFullScreen = true;
        }    
        else if (!fullScreenMode.isOn) {
            Screen.fullScreen = false;
            screenSet.text = "Off";
            isFullScreen = false;
        }
        // Runs every frame while the slider is open, so a screen size that no slider position
        // stands for is kept until the player picks one.
        if (resolutionLevel.gameObject.activeSelf) resolutionUpdate ();
        for (int i = 1; i < 5; i++) {
            if (Input.GetButtonDown("B_P" + i)) {
                // The three checks are separate ifs, but each one resets buttonState to 0, so at
                // most one button is reselected per press.
                if(buttonState == qualityState) {
                    buttonState = 0;
                    graphicsButton.Select ();
                }
                if(buttonState == fullscreenState) {
                    buttonState = 0;
                    fullScreenButton.Select ();
                }
                if (buttonState == resolutionState) {
                    buttonState = 0;
                    resolutionButton.Select ();
                }
                // Every B press hides both sliders and both labels, whichever one was open.
                qualityLevel.gameObject.SetActive (false);
                qualityLabel.gameObject.SetActive (false);
                resolutionLevel.gameObject.SetActive(false);
                resolutionLabel.gameObject.SetActive (false);
                StartCoroutine (backButton ());
            }
            // sliderOpen stays true for one second after a slider closes, so the press that closed
            // it cannot also leave the menu.
            if (Input.GetButtonDown("B_P" + i) && !sliderOpen){
                optionsMenu.GetComponent<ButtonSelect>().enabled=true;
                optionsMenu.GetComponent<Options>().enabled=true;
                optionsMenu.GetComponent<Options>().setButton (true);
                gameObject.SetActive(false);
            }
        }   
    }
    /// <summary>
    /// The cog sound plays at once, and sliderOpen clears only after a one-second wait.
    /// </summary>
    IEnumerator backButton () {
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        yield return new WaitForSeconds(1f);
        sliderOpen = false;
    }
    void textUpdate () {
        // Slider values 0–5 map to the labels below; any other value keeps the previous text.
        if (qualityLevel.value == 0) {
            qualityLabel.text = "Fastest";
        }
        else if (qualityLevel.value == 1) {
            qualityLabel.text = "Fast";
        }
        else if (qualityLevel.value == 2) {
            qualityLabel.text = "Simple";
        }
        else if (qualityLevel.value == 3) {
            qualityLabel.text = "Good";
        }
        else if (qualityLevel.value == 4) {
            qualityLabel.text = "Beautiful";
        }
        else if (qualityLevel.value == 5) {
            qualityLabel.text = "Fantastic";
        }
    }
    void resolutionUpdate () {
        if (resolutionLevel.value == 0) {
            // Each call passes isFullScreen, which Update sets from the toggle earlier in the same
            // frame, so a resolution change keeps the current fullscreen choice.
            Screen.SetResolution (1280, 720, isFullScreen);
            resolutionLabel.text = "1280x720";
        }
        else if (resolutionLevel.value == 1) {
            Screen.SetResolution (1360, 768, isFullScreen);
            resolutionLabel.text = "1360x768";
        }
        else if (resolutionLevel.value == 2) {
            Screen.SetResolution (1366, 768, isFullScreen);
            resolutionLabel.text = "1366x768";
        }
        else if (resolutionLevel.value == 3) {
            Screen.SetResolution (1600, 900, isFullScreen);
            resolutionLabel.text = "1600x900";
        }
        else if (resolutionLevel.value == 4) {
            Screen.SetResolution (1920, 1080, isFullScreen);
            resolutionLabel.text = "1920x1080";
        }
        else if (resolutionLevel.value == 5) {
            Screen.SetResolution (2048, 1152, isFullScreen);
            resolutionLabel.text = "2048x1152";
        }
    }
    /// <summary>
    /// Flipping the toggle is enough, because Update applies the new state to Screen.fullScreen the
    /// next time it runs.
    /// </summary>
    public void toggleFullscreen () {
        fullScreenMode.isOn = !fullScreenMode.isOn;
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
    }
    public void setQuality () {
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        sliderOpen = true;
        qualityLevel.gameObject.SetActive (true);
        qualityLabel.gameObject.SetActive(true);
        qualityLevel.Select ();
        buttonState = qualityState;
    }
    /// <summary>
    /// Records fullscreenState but opens no slider and leaves sliderOpen unchanged. If no slider is
    /// open, a single B press both clears buttonState and leaves the menu.
    /// </summary>
    public void setFullScreen(){
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        toggleFullscreen ();
        buttonState = fullscreenState;
    }
    /// <summary>
    /// Opening a slider sets sliderOpen, so the next B closes the slider instead of leaving, and
    /// Select gives the slider focus for stick adjustment.
    /// </summary>
    public void setResolution () {
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        sliderOpen = true;
        resolutionLevel.gameObject.SetActive (true);
        resolutionLabel.gameObject.SetActive (true);
        resolutionLevel.Select ();
        buttonState = resolutionState;
    }
}
