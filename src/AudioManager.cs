/*
 * Plays menu and room music, sound effects and voice overs through three AudioSources, loading
 * clips by path from Resources. Start re-applies the saved Sound and Music settings so the flags
 * and toggle buttons match storage. Called bingo numbers queue in numList, and the WaitAndPlay
 * coroutine speaks them one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;	
	
	public AudioSource mainAudio;
	public AudioSource sfxAudio;
	public AudioSource voiceOvers;

	public bool isMusicOn = false;
	public bool isSoundOn = false;

	private AudioClip mClip;

	List<int> numList = new List<int>();

	#region Partial Overrides

	void Start() {		
		GetSFXAudioSource();
		// mainAudio must be set before Music is re-applied below, because the Music setter may
		// start playback on it.
		mainAudio = ObjectRefs.instance.otherRefs.mainAudio;		
		voiceOvers = ObjectRefs.instance.otherRefs.voiceOvers;
		// Re-assigning each stored value runs its setter, which sets the on flag, shows the
		// matching buttons and starts or stops audio.
		Sound = Sound;
		Music = Music;
	}

	void Awake() {
		instance = this;
	}


	#endregion

	#region User Defined Methods

	/// <summary>
	/// Builds a path such as Sounds/SFX/ScratchCard; a missing asset, or one that is not an
	/// AudioClip, yields null.
	/// </summary>
	AudioClip GetSound(SoundType soundType, string key) {
		return Resources.Load(string.Format("Sounds/{0}/{1}", soundType.ToString(), key)) as AudioClip;
	}

	public void PlayRoomMusic() {

        if(FenlaDex.Defined._gameroom != TordeRex.GAMEROOM.TOURNAMENT_ROOM){
		    mClip = GetSound(SoundType.Room, FenlaDex.Defined.roomname);    
        } else {
            mClip = GetSound(SoundType.Room, "TornamentRoom");   
        }		

		// Skips a missing clip, music turned off, or the same clip already playing, so repeat
		// calls do not restart the track.
		if (mClip == null || !isMusicOn || (mainAudio.clip == mClip && mainAudio.isPlaying))	{
			return;
		}

		mainAudio.clip = mClip;
		mainAudio.loop = true;
		mainAudio.Play();
	}

	public void PlayMainMusic() {		
		mClip = GetSound(SoundType.Room, "MenuMusic");	
        mainAudio.Stop();	
		if (mClip == null || !isMusicOn || (mainAudio.clip == mClip && mainAudio.isPlaying))	{
			return;
		}		
		mainAudio.clip = mClip;
		mainAudio.loop = true;
		mainAudio.Play();
	}

	public void GetSFXAudioSource() {
		// Keeps the last idle source in the list; if every source is busy, sfxAudio stays at its
		// previous choice.
		foreach (AudioSource source in ObjectRefs.instance.otherRefs.sfxAudio) {
			if (!source.isPlaying) {
				sfxAudio = source;				
			}
		}
	}

	public void StopRoomMusic() {
		mainAudio.Stop();
	}

	public void PlaySFX(SFXType sfxType) {
		if (!isSoundOn) 
			return;

		GetSFXAudioSource();		

		sfxAudio.clip = GetSound(SoundType.SFX, sfxType.ToString());
		sfxAudio.loop = false;
		sfxAudio.Play();
	}

	public void StopSFX() { 
		sfxAudio.Stop();
	}

	public void StopSFX(SFXType sfxType) {
		if (sfxAudio.clip == null) 
			return;

		// Clips loaded from Resources carry their asset name, which PlaySFX set from the enum, so
		// only that effect stops.
		if (sfxAudio.clip.name == sfxType.ToString()) {
			sfxAudio.Stop();
		}
	}

	public void PlayVoiceOvers(int num) {
		if (!isSoundOn || !ObjManager.GameScreenRefs.lobbyBtn.activeSelf)
			return;

		numList.Add(num);
		// StopCoroutine with a string only stops coroutines started by name, so the queue is
		// restarted that way; numbers already queued stay in numList.
		StopCoroutine("WaitAndPlay");
        StartCoroutine("WaitAndPlay");
	}

	public void PlayVoiceOvers(VoiceOverType voiceOverType) {
		if (!isSoundOn || !ObjManager.GameScreenRefs.lobbyBtn.activeSelf)
			return;
		
		StopCoroutine("WaitAndPlay");

		voiceOvers.clip = GetSound(SoundType.VoiceOvers, voiceOverType.ToString());			
		voiceOvers.loop = false;
		voiceOvers.Play();
	}

	public void StopVoiceOvers() {
		StopCoroutine("WaitAndPlay");
		numList.Clear();
		voiceOvers.Stop();
	}

	IEnumerator WaitAndPlay() {

		while (numList.Count > 0) 
		{
			while (voiceOvers.isPlaying) 
			{ 
				yield return null; 
			}

			string prefix = string.Empty;

			if (ScreenHandler.instance.GetTheme() == FenlaDex.BingoThemes.Speed_Bingo) {
				if (numList[0] < 11) {
					prefix = "B";
				} else if (numList[0] < 21) {
					prefix = "N";
				} else {
					prefix = "O";
				}
			} else {
				if (numList[0] < 16) {
					prefix = "B";
				} else if (numList[0] < 31) {
					prefix = "I";
				} else if (numList[0] < 46) {
					prefix = "N";
				} else if (numList[0] < 61) {
					prefix = "G";
				} else {
					prefix = "O";
				}
			}
            
			voiceOvers.clip = GetSound(SoundType.VoiceOvers, prefix + numList[0]);						
            voiceOvers.loop = false;
			voiceOvers.Play();			
			numList.RemoveAt(0);
		}
	}

	public static void OnGameRestart() {
		instance.StopVoiceOvers();
		instance.StopRoomMusic();
		instance.StopSFX();
	}

	#endregion

	#region User Defined

	public int Sound {
		get {
			// Stored as an int preference with default 1; only 1 means on, and any other value
			// turns sound off.
			return MyPrefs.GetInt("Sound", 1);
		}
		set {
			MyPrefs.SetInt("Sound", value);

			isSoundOn = value == 1 ? true : false;
			ObjectRefs.instance.otherRefs.positiveBtns.sound.SetActive(isSoundOn);
			ObjectRefs.instance.otherRefs.positiveBtns.soundInGame.SetActive(isSoundOn);
			ObjectRefs.instance.otherRefs.negativeBtns.sound.SetActive(!isSoundOn);
			ObjectRefs.instance.otherRefs.negativeBtns.soundInGame.SetActive(!isSoundOn);
			if (isSoundOn) {

			} else {
				StopSFX();
				StopVoiceOvers();
			}
		}
	}

	public int Music {
		get {
			return MyPrefs.GetInt("Music", 1);
		}
		set {
			MyPrefs.SetInt("Music", value);
			isMusicOn = value == 1 ? true : false;
			ObjectRefs.instance.otherRefs.positiveBtns.music.SetActive(isMusicOn);					
			ObjectRefs.instance.otherRefs.positiveBtns.musicInGame.SetActive(isMusicOn);
			ObjectRefs.instance.otherRefs.negativeBtns.music.SetActive(!isMusicOn);
			ObjectRefs.instance.otherRefs.negativeBtns.musicInGame.SetActive(!isMusicOn);
			if (isMusicOn) {
				// The Regular screen or the enum's default value counts as the menu; any other
				// screen plays its room track.
				if (ScreenHandler.instance._currentScreen == UIScreen.Regular || ScreenHandler.instance._currentScreen == default(UIScreen)){
					PlayMainMusic();
				} else {
					PlayRoomMusic();
				}				
			} else {
				StopRoomMusic();
			}
		}
	}

	#endregion

}
