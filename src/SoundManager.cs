/*
 * Singleton that owns the background music and sound effect AudioSources and gates every sound on
 * two flags read from PlayerPrefsManager. Awake runs Init, which switches both saved settings off
 * when QualityManager.WillShowFx is false, then caches them. Music changes go through the
 * IEChangeBgmState coroutine, which fades the volume in or out and deactivates the music object
 * when it reaches silence. Each Play method does nothing while effects are off.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    private const float MAX_BGM_VALUE = 1f;

	private bool isBGMOn = false;
    [SerializeField]
	private AudioSource Bgm;
    [SerializeField]
	private AudioSource Button;
    [SerializeField]
	private AudioSource Finish;
    [SerializeField]
	private AudioSource Gold;
    [SerializeField]
	private AudioSource Hit;
    [SerializeField]
	private AudioSource Unlock;
    [SerializeField]
	private AudioSource Upgrade;
    [SerializeField]
    private AudioSource Upspring;

    [SerializeField]
    private AudioSource Perfect;
    [SerializeField]
    private AudioSource CarDestroy;

    [SerializeField]
    private AudioSource Bouncer;
    [SerializeField]
    private AudioSource GoldGet;
    [SerializeField]
    private AudioSource NewRecord;
    private bool isEffectOn = false;

    /// <summary>
    /// Time of the last Upspring start, used to allow at most one Upspring every half second.
    /// </summary>
    private float playTime;

    protected override void Awake()
    {
        base.Awake();
        playTime = 0f;
        Init();
    }                
    protected override void Init()
    {              
        // Writing the saved settings here means later reads of PlayerPrefsManager also see sound
        // switched off at this quality level.
        if(!QualityManager.WillShowFx)
        {
            PlayerPrefsManager.IsBGMOn = false;
            PlayerPrefsManager.IsSoundEffectOn = false;
        }

        isEffectOn = PlayerPrefsManager.IsSoundEffectOn;
        isBGMOn = PlayerPrefsManager.IsBGMOn;
    }

    public void InitBgm(){
		
		if(isBGMOn){
            StartCoroutine("IEChangeBgmState");
		}
		else{
            UnityVersionUtil.SetActiveRecursive(Bgm.gameObject, false);
		}
		
	}
	
	public void ChangeBgmState(bool isOn){

        PlayerPrefsManager.IsBGMOn = isOn;
		isBGMOn = isOn;
		
		// Stopping by name before restarting ends any fade still running, so two coroutines never
		// push the volume in opposite directions.
		StopCoroutine("IEChangeBgmState");
		StartCoroutine("IEChangeBgmState");
	}

    public void FadeBgmState(bool isOn)
    {
        // Unlike ChangeBgmState, this leaves the saved preference untouched and is ignored
        // entirely when the player has music turned off.
        if(!PlayerPrefsManager.IsBGMOn)
            return;

        isBGMOn = isOn;

        StopCoroutine("IEChangeBgmState");
        StartCoroutine("IEChangeBgmState");
    }
    private System.Collections.IEnumerator IEChangeBgmState () {

		// At 0.5 per second a full fade between 0 and 1 takes about two seconds; at 60 fps each
		// frame moves the volume by about 0.0083.
		float delta = isBGMOn ? 0.5f : -0.5f;


        // The fade-out branch deactivates the music object at zero volume, so it must be
        // reactivated before a fade-in can be heard.
        if (isBGMOn && !UnityVersionUtil.IsActive(Bgm.gameObject))
        {
            UnityVersionUtil.SetActiveRecursive(Bgm.gameObject, true);
        }

		while(true){

			float curVolume = Bgm.volume;

			curVolume += delta * Time.deltaTime;				

			if(isBGMOn){
				if(curVolume >= MAX_BGM_VALUE){
					Bgm.volume = MAX_BGM_VALUE;
					break;
				}
				else{
					Bgm.volume = curVolume;
				}
			}
			else{
				if(curVolume <= 0){
					Bgm.volume = 0f;
					UnityVersionUtil.SetActiveRecursive(Bgm.gameObject, false);
					break;
				}
				else{
					Bgm.volume = curVolume;
				}
			}
			
			// Waits one frame before the next volume step.
			yield return 0;
		}
	}

	public void ChangeSoundEffectState(bool isOn){

        PlayerPrefsManager.IsSoundEffectOn = isOn;
		isEffectOn = isOn;
	}

	public void PlayButtonEffect(){
		
		if(isEffectOn && !Button.isPlaying){
			Button.Play();	
		}
	} 

	public void PlayGameFinishEffect(){

		if(isEffectOn && !Finish.isPlaying){
			Finish.Play();
		}
	}

	public void PlayGoldEffect(){

		if(isEffectOn && !Gold.isPlaying){
			Gold.Play();
		}
	}

	public void PlayHitEffect(){

		if(isEffectOn && !Hit.isPlaying){
			Hit.Play();
		}
	}

	public void PlayUnlockEffect(){

		if(isEffectOn && !Unlock.isPlaying){
			Unlock.Play();		
		}
	}

	public void PlayUpgradeEffect(){

		

		// Unlike most effects here, Upgrade restarts even while it is already playing.
		if(isEffectOn){
			Upgrade.Play();

		}
	}

    public void PlayBouncerEffect()
    {
        // These sources are null-checked and, having no isPlaying test, restart on every call.
        if (isEffectOn && Bouncer != null)
        {
            Bouncer.Play();
        }
    }

    public void PlayGetGoldEffect()
    {
        if (isEffectOn && GoldGet != null)
        {
            GoldGet.Play();
        }
    }

    public void PlayUpspringEffect(float volume = 1)
    {

        if (isEffectOn && Upspring != null && !Upspring.isPlaying)
        {

            // A call at 10.3 s after a start at 10.0 s is dropped; playTime only moves when the
            // sound actually starts.
            if (Time.time - playTime < 0.5f)
                return;
            playTime = Time.time;
            Upspring.Play();
            // Volume is capped at 1 but values below 1 are applied as given.
            if (volume > 1)
                volume = 1;
            Upspring.volume = volume;
        }
    }

    public void PlayPerfectEffect()
    {
        if (isEffectOn && Perfect != null)
        {
            Perfect.Play();
        }
    }

    public void PlayCarDestroyEffect()
    {
        if (isEffectOn && CarDestroy != null && !CarDestroy.isPlaying)
        {
            CarDestroy.Play();
        }
    }

    public void PlayBestRecord()
    {
        if (isEffectOn && NewRecord != null )
        {
            NewRecord.Play();
        }
    }
}
