/*
 * Plays the game's sound effects and manages the background-music mute toggle, and keeps one
 * instance alive across scenes. There are two ways it plays a sound. Some methods reuse a shared
 * AudioSource (source, sourceGenration or numberSoundSource) and stop it first, so a new sound
 * cuts off the one before it. Others create a short-lived GameObject with its own AudioSource and
 * destroy it after the clip's length, so several of these sounds can overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	/// <summary>
	/// Set by the first Awake; other scripts reach the manager through it, for example controller
	/// calling WrongAudioClip.
	/// </summary>
	public static SoundManager m_instance;
	
	public AudioSource source;
	
	public AudioSource sourceGenration;
	
	
	/// <summary>
	/// Stopping first clears anything still sounding on source, so repeated wrong answers never
	/// stack on one another.
	/// </summary>
	public void WrongAudioClip () {
		if (source.isPlaying) {
			source.Stop ();
		}
		source.PlayOneShot (negativeGestureClipArray [0], 1.0f);
	}
	
	/// <summary>
	/// opt indexes positiveGestureClipArray directly, so it must be in 0..Length-1.
	/// </summary>
	public void RightAudioClip (int opt) {
		if (source.isPlaying) {
			source.Stop ();
		}
		source.PlayOneShot (positiveGestureClipArray [opt], 1.0f);
	}
	
	public AudioClip[] negativeGestureClipArray;
	public AudioClip[] positiveGestureClipArray;
	
	public AudioClip[] numberClipArray;
	
	void Start() {
	
	}
	
	/// <summary>
	/// A later copy, for example from reloading a scene that contains one, destroys its own
	/// GameObject, and the first instance keeps serving m_instance.
	/// </summary>
	void Awake () {
		if (m_instance != null) {
			Destroy (gameObject);
		} else {
			m_instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	
	public AudioClip[] clips;
	public AudioClip[] numberClips;
	
	public AudioClip[] arabicNumberClips;
	public AudioClip[] arabicClips;
 	
	/// <summary>
	/// Each call gets its own temporary object, so quick repeated pops overlap instead of cutting
	/// each other off; the object is destroyed after clips[0].length seconds.
	/// </summary>
	public void BubbleRight()
	{
		GameObject go = new GameObject("Audio: " + clips[0].name);
		AudioSource source = go.AddComponent<AudioSource>();
				source.clip = clips[0];
				source.volume = 1.0f;
				source.Play();
		Destroy(go, clips[0].length);
		     
	}
	
	public void BubbleWrong()
	{
		GameObject go = new GameObject("Audio: " + clips[1].name);
		AudioSource source = go.AddComponent<AudioSource>();
				source.clip = clips[1];
				source.volume = 1.0f;
				source.Play();
		Destroy(go, clips[1].length);
	}
	
	
	/// <summary>
	/// opt 1 plays clips[3] and any other value plays clips[7]; the pitch stays set on
	/// sourceGenration for later plays.
	/// </summary>
	public void ObjectsAppeared(int opt,float pitchValue)
	{
		
		
		
		if (sourceGenration.isPlaying)
		{
			sourceGenration.Stop();
		}
		
			sourceGenration.pitch = pitchValue;
		
		if(opt == 1)
		{
			sourceGenration.PlayOneShot(clips[3], 1.0f);
		}
		else 
		{
			sourceGenration.PlayOneShot(clips[7], 1.0f);
		}
	}
	
	/// <summary>
	/// num indexes numberClips directly; same overlapping temporary-object pattern as BubbleRight.
	/// </summary>
	public void NumberVoice(int num,float pitchValue)
	{
		GameObject go = new GameObject("Audio: " + numberClips[num].name );
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = numberClips[num];
		source.volume = 1.0f;
		source.pitch = pitchValue;
		source.Play();
		Destroy(go,numberClips[num].length);
	}
	
	
	
	/// <summary>
	/// Unlike NumberVoice, this reuses numberSoundSource, so a new number stops the one still
	/// playing.
	/// </summary>
	public void ArabicNumberVoice(int num,float pitchValue)
	{
		if(numberSoundSource.isPlaying)
		{
			numberSoundSource.Stop();
		}
		
		numberSoundSource.clip = arabicNumberClips[num];
		numberSoundSource.volume = 1.0f;
		numberSoundSource.pitch = pitchValue;
		numberSoundSource.Play();
	}
	
	
		/// <summary>
		/// Indexes the same clips array that the bubble and object-appearance sounds use.
		/// </summary>
		public void SignVoice(int num,float pitchValue)
	{
		GameObject go = new GameObject("Audio: " + clips[num].name );
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip =clips[num];
		source.volume = 1.0f;
		source.pitch = pitchValue;
		source.Play();
		Destroy(go,clips[num].length);
	}
	
	/// <summary>
	/// Only num 4, 5 and 6 pick a clip; the object lives as long as the clip picked.
	/// </summary>
	public void ArabicSignVoice(int num,float pitchValue)
	{
		GameObject go = new GameObject("Audio: Arabic ");
		AudioSource source = go.AddComponent<AudioSource>();
		if(num == 6)
		{
			source.clip = arabicClips[0];
		}else if (num == 5)
		{
			source.clip = arabicClips[1];
		}else if (num == 4)
		{
			source.clip = arabicClips[2];
		}
		
		source.volume = 1.0f;
		source.pitch = pitchValue;
		source.Play();
		Destroy(go, source.clip.length);
	}
	
	
	
	/// <summary>
	/// Same temporary-object pattern for any caller-supplied clip.
	/// </summary>
	public void PlaySound(AudioClip clip,float pitchValue)
	{
		GameObject go = new GameObject("Audio: " + clip.name );
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = 1.0f;
		source.pitch = pitchValue;
		source.Play();
		Destroy(go,clip.length);
	}
	
	
	
	public AudioSource numberSoundSource;
	
	
	public AudioSource backgroundSound;
	public  SpriteRenderer soundButtonSpriteRenderer;
	public SpriteRenderer soundButtonInGameSpriteRenderer;
	public Sprite muteSprite;
	public Sprite unmuteSprite;
	bool isSoundOn = true;
	
	/// <summary>
	/// Each call flips isSoundOn, which starts true. It mutes or unmutes only backgroundSound and
	/// shows the matching sprite on both sound buttons; the other sources keep playing.
	/// </summary>
	public void Mute()
	{
		if(isSoundOn)
		{
			isSoundOn = false;
			backgroundSound.mute = true;
			soundButtonSpriteRenderer.sprite = muteSprite;
			soundButtonInGameSpriteRenderer.sprite = muteSprite;
		}
		else
		{
			isSoundOn = true;
			backgroundSound.mute = false;
			soundButtonSpriteRenderer.sprite = unmuteSprite;
			soundButtonInGameSpriteRenderer.sprite = unmuteSprite;
		}
		
	}	
	
}
