using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Audio options. Master volume follows the slider on every frame.
/// </summary>
public class Sound_menu : MonoBehaviour {
	
	public GameObject optionsMenu;
	public Button bgButton;
	public Slider volumeSetting;
	public AudioClip bgMusic;
	public AudioClip sfxAudio;
	private AudioSource source;
	
	private bool clicked;
	private int buttonState;
	private int bgState = 1;
	private int sfxState = 2;
	private bool sliderOpen;
	
	void OnEnable () {
		bgButton.Select();
	}

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		clicked = false;
	}
	
	// Update is called once per frame
	void Update () {
		AudioListener.volume = volumeSetting.value;
		
		// While adjusting, focus stays on the slider so the stick changes the volume.
		if(buttonState == bgState)
			 volumeSetting.Select();
		// The first B press leaves the slider. The sliderOpen flag stays true for 1 s, so that same
		// press does not also close the menu. A later B press closes it.
		for(int i = 1; i <= 4; i++)
		{
			if(Input.GetButtonDown("B_P" + i))
			{
				if(buttonState == bgState)
				{
					buttonState = 0;
					bgButton.Select();
				}
				
				volumeSetting.gameObject.SetActive(false);
				StartCoroutine(backButton());			
			}
			if(Input.GetButtonDown("B_P" + i) && !sliderOpen)
			{
				optionsMenu.GetComponent<ButtonSelect>().enabled = true;
				optionsMenu.GetComponent<Options>().enabled = true;
				optionsMenu.GetComponent<Options>().setButton(true);
				gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator backButton()
	{
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		yield return new WaitForSeconds(1.0f);
		sliderOpen = false;
	}
	
	public void bgAdjust()
	{
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		sliderOpen = true;
		volumeSetting.gameObject.SetActive(true);
		buttonState = bgState;
		playBgm();
	}
	
	/// <summary>
	/// Each press toggles the music preview between play and stop.
	/// </summary>
	void playBgm()
	{
		if(!clicked)
		{
			source.PlayOneShot(bgMusic);
			clicked = true;
		}	
		else
		{
			source.Stop();
			clicked = false;
		}
	}
}
