/*
 * Keeps a scene-wide singleton that maps clip names to clip data and drives master volume through
 * an exposed mixer parameter. It plays clips on AudioSources taken from an object pool. Awake sets
 * the static instance and fills the name dictionary, so the static methods rely on it having run.
 * FadeIn and FadeOut only set targets, and FixedUpdate advances the fade through the volume
 * property.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

[System.Serializable]
public class AudioClipData {
	public string name;
	public AudioClip audioClip;
	public bool loop;
}

public class AudioManager : MonoBehaviour {
	/** SINGLETON **/
	private static AudioManager Instance;
	
	/* Inspector */
	public List<AudioClipData> audioClipDatas = new List<AudioClipData>(); 
	public AudioMixerGroup masterAudioGroup;
	
	// ===========================================
	/**
	 * Private Variables.
	 */
	/** CONST **/
	public static float MIN_VOLUME = -80;
	/// <summary>
	/// Volume is in decibels on the mixer, clamped to -80 through 20.
	/// </summary>
	public static float MAX_VOLUME = 20;
	public static float PAUSE_VOLUME = -79;
	public static float DEFAULT_VOLUME;
	
	/** VARIABLE **/
	public Dictionary<string, AudioClipData> audioClipDataDic = new Dictionary<string, AudioClipData>();
	private float _volume;
	public float volume {
		get {
			masterAudioGroup.audioMixer.GetFloat("MasterVolume", out _volume);
			return _volume;
		}
		set {
			// Example: setting 30 stores 20, and setting -100 stores -80, which then stops every
			// pooled source.
			_volume = Mathf.Clamp(value, MIN_VOLUME, MAX_VOLUME);
			gameObject.transform.localPosition = new Vector3(_volume, 0, 0);
			
			masterAudioGroup.audioMixer.SetFloat("MasterVolume", _volume);
			
			if(_volume <= MIN_VOLUME){
				StopAllAudioSources();
			}
		}
	}
	// fading
	private bool isFading = false;
	/// <summary>
	/// Fade state shared by the static fade methods and FixedUpdate; duration is in seconds.
	/// </summary>
	private float elapsedTime = 0;
	private float fadeStartValue;
	private float fadeEndValue;
	private float duration = 0.5f;
	
	void Awake () {
		Instance = this;
		
		foreach(AudioClipData audioClipData in audioClipDatas){
			// Duplicate names make Dictionary.Add throw, so clip names must be unique.
			audioClipDataDic.Add(audioClipData.name, audioClipData);
		}
	}
	
	void FixedUpdate () {
		if (isFading) {
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			elapsedTime += Time.deltaTime;
			float frac = elapsedTime / duration;
			
			// Example: with duration 0.5, after 0.25 s frac is 0.5, so a fade from 0 to -80 sits
			// at -40. SmoothStep eases both ends and clamps frac above 1 to the end value.
			float value = Mathf.SmoothStep(fadeStartValue, fadeEndValue, frac);
			volume = value;
			
			if (frac > 1) {
				FadeStop();
		  	}
		}
	}
	
	public static void FadeIn () {
		Instance.fadeStartValue = Instance.volume;
		Instance.fadeEndValue = DEFAULT_VOLUME;
		Instance.isFading = true;
	}
	
	public static void FadeOut () {
		Instance.fadeStartValue = Instance.volume;
		Instance.fadeEndValue = MIN_VOLUME;
		Instance.isFading = true;
	}
	
	public static void FadeStop () {
		Instance.elapsedTime = 0;
		Instance.isFading = false;
	}
	
	public static void SetVolume (float value) {
		// Stopping the fade first keeps FixedUpdate from overwriting this value on the next step.
		FadeStop();
		Instance.volume = value;
	}
	
	public static float GetVolume () {
		return Instance.volume;
	}
	
	public static AudioSource GetAudioSource (string clipName) {
		
		// get reference - if not found return
		if(Instance == null || !Instance.audioClipDataDic.ContainsKey(clipName)) return null;
		AudioClipData clipData = Instance.audioClipDataDic[clipName];
		
		// get an AudioSource GameObject from object pool
		GameObject obj = ObjectPoolManager.Instance.AudioSourcePool.GetObject();
		if(obj == null) return null;
		
		// set up the AudioSource GameObject
		AudioSource audioSource = obj.GetComponent<AudioSource>();
		if(audioSource == null) return null;
		// Only clip and loop are set here; the Play overloads place and activate the object.
		audioSource.clip = clipData.audioClip;
		audioSource.loop = clipData.loop;
		
		return audioSource;
	}
	
	public static AudioSource PlayClipAtPosition (string clipName, Vector3 position) {
		AudioSource audioSource = GetAudioSource(clipName);
		if(audioSource == null) return null;
		
		// set up the position
		audioSource.gameObject.transform.position = position;
		
		// play the audioClip
		audioSource.gameObject.SetActive(true);
		
		return audioSource;
	}
	
	public static AudioSource PlayClipAtPosition (List<string> clipNames, Vector3 position) {
		if(clipNames.Count <= 0) return null;
		// Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 can be
		// picked.
		string clipName = clipNames[Random.Range(0, clipNames.Count)];
		
		AudioSource audioSource = GetAudioSource(clipName);
		if(audioSource == null) return null;
		
		// set up the position
		audioSource.gameObject.transform.position = position;
		
		// play the audioClip
		audioSource.gameObject.SetActive(true);
		
		return audioSource;
	}
	
	public static AudioSource PlayClipAsChild (List<string> clipNames, Transform parent) {
		if(clipNames.Count <= 0) return null;
		string clipName = clipNames[Random.Range(0, clipNames.Count)];
		
		AudioSource audioSource = GetAudioSource(clipName);
		if(audioSource == null) return null;
		
		// set up the position
		audioSource.gameObject.transform.parent = parent;
		audioSource.gameObject.transform.localPosition = Vector3.zero;
		
		// play the audioClip
		audioSource.gameObject.SetActive(true);
		
		return audioSource;
	}
	
	public static AudioSource PlayClipAsChild (string clipName, Transform parent) {
		AudioSource audioSource = GetAudioSource(clipName);
		if(audioSource == null) return null;
		
		// set up the position
		audioSource.gameObject.transform.parent = parent;
		audioSource.gameObject.transform.localPosition = Vector3.zero;
		
		// play the audioClip
		audioSource.gameObject.SetActive(true);
		
		return audioSource;
	}
	
	public static void StopAudioSource (AudioSource audioSource) {
		if(audioSource == null) return;
		
		audioSource.loop = false;
		audioSource.Stop();
		
		// remove the AudioSource GameObject
		audioSource.gameObject.transform.parent = ObjectPoolManager.Instance.AudioSourcePool.transform;
		// Reparenting under the pool undoes PlayClipAsChild, so the source no longer follows its
		// old parent.
		audioSource.gameObject.SetActive(false);
	}
	
	public static void StopAllAudioSources () {
		// get all AudioSources in the pool
		AudioSource[] tAudioSources = ObjectPoolManager.Instance.AudioSourcePool.GetComponentsInChildren<AudioSource>();
		int count = tAudioSources.Length;
		while(count -- > 0){
			AudioSource audioSource = tAudioSources[count];
			StopAudioSource(audioSource);
		}
	}
}
