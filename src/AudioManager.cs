using UnityEngine;
using System.Collections;

/// <summary>
/// One instance survives scene loads and owns all music and sound-effect sources.
/// </summary>
public class AudioManager : MonoBehaviour 
{
	public static AudioManager instance = null;
	public AudioSource efxSource;				
	public AudioSource menuMusic;						//Drag a reference to the audio source which will play the music.
	public AudioSource factoryMusic;
	public AudioSource conveyerMusic;
    public AudioSource currentMusic;
    public AudioSource practiceMusic;
    public AudioClip sfxTitleDoor;

	public AudioClip cogSpin;
	public AudioClip menuSelect;



	public float lowPitchRange = .95f;				
	public float highPitchRange = 1.05f;		

	void Awake ()
	{
		// A duplicate from a reloaded scene destroys itself, keeping the first manager's sources.
		if (instance == null)
			instance = this;
		
		else if (instance != this)
		{
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad (gameObject);

        if (Application.loadedLevelName == "Main_Menu")
        {

            currentMusic = menuMusic;

            // Menu music keeps playing across reloads instead of restarting.
            if (!currentMusic.isPlaying) {
                currentMusic.Play();
            }
        }
	}
		
	void Start () 
	{
		// Level tracks are stopped on start; menu music is left alone.
		stopMusic ();
		StartCoroutine (waitForDoor());
	}	
	
	public void PlaySingle(AudioClip clip)
	{
		
		//Set the clip of our efxSource audio source to the clip passed in as a parameter.
        efxSource.clip = clip;
		
		//Play the clip.
        efxSource.Play();
	}

	public void PlaySuperSound(AudioClip clip)
	{
        efxSource.clip = clip; 
        efxSource.Play();
    }

	public void stopMusic()
	{
		factoryMusic.Stop ();
		conveyerMusic.Stop ();
        practiceMusic.Stop();


	}

	public void playMusic()
	{
        currentMusic.Play();

			// The earlier Play call uses the previous source, before the level is checked.
			if (Application.loadedLevelName == "Practice") { currentMusic = practiceMusic; }
			if (Application.loadedLevelName == "Factory_final") { currentMusic = factoryMusic; }
			if (Application.loadedLevelName == "converyerBelt") { currentMusic = conveyerMusic; }
            if (!currentMusic.isPlaying) { currentMusic.Play(); }
	}
	/// <summary>
	/// Runs after every scene load, so music follows the new scene.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{	
		changeMusic (Application.loadedLevelName);
	}
	public void changeMusic(string levelName)
	{


		switch (levelName)
		{
		case"Factory_final":
			switchMusic (factoryMusic);
			break;

		case"converyerBelt":
			switchMusic (conveyerMusic);
			break;

		case"ScoreScreen":
			switchMusic (menuMusic);
			break;

        case "Practice":
            switchMusic(practiceMusic);
            break;
		default:

            // Any scene not listed plays menu music, restarting it only if it is stopped. A level
            // track still playing is stopped before its reference is replaced.
            if (currentMusic != menuMusic) { stopMusic(); currentMusic = menuMusic; }

            if (currentMusic.isPlaying == false)
            {
				switchMusic (menuMusic);
            }
            else if(currentMusic.isPlaying == true && currentMusic != menuMusic)
            {
				switchMusic (menuMusic);
            }

			break;
		}


	}

	/// <summary>
	/// Stops the old source before the new one starts, so only one track plays.
	/// </summary>
	void switchMusic(AudioSource newMusic)
	{
		if(currentMusic != null && currentMusic.isPlaying == true)
		{
			currentMusic.Stop();
		}

       currentMusic = newMusic;
       currentMusic.Play();
	}

	public void RandomizeSfx (params AudioClip[] clips)
	{
		//Generate a random number between 0 and the length of our array of clips passed in.
		int randomIndex = Random.Range(0, clips.Length);
		
		//Choose a random pitch to play back our clip at between our high and low pitch ranges.
		float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        //Set the clip to the clip at our randomly chosen index.
        efxSource.clip = clips[randomIndex];
		
		//Set the pitch of the audio source to the randomly chosen pitch.
		efxSource.pitch = randomPitch;
		
		//Play the clip.
		efxSource.Play();
	}
    IEnumerator waitForDoor()
    {
        if(Application.loadedLevelName == "Title_screen")
        {
            // Title input is disabled until the door sound, about 4.7 seconds in.
            GameObject.Find("EventSystem").GetComponent<Title_screen>().enabled = false;
            yield return new WaitForSeconds(4.7f);
            // The door clip plays twice: once as a one-shot and once via PlaySingle.
            efxSource.PlayOneShot(sfxTitleDoor, 1.0f);		             
            PlaySingle(sfxTitleDoor);

            GameObject.Find("EventSystem").GetComponent<Title_screen>().enabled = true;
        }
    }
}
