using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using GoogleMobileAds.Common;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


/// <summary>
/// Runs one round: throwing the pencil, scoring hits, respawning targets, the game-over screen and
/// ad requests. PineApple and TriggerReset reach it through the static instance.
/// </summary>
public class GamePlayManager : MonoBehaviour,IInterstitialAdListener {

	public GameObject pencil;
	public GameObject pencilPrefab;
	public GameObject pineapple;
	public GameObject pineapplePrefab;
	public GameObject applePrefab;
	public Button butReload;
	public Button butCup;
	public Button butMainMenu;
	public Button butSound;
	public Text txtGameOver;
	public Text txtHighScore;
	public Sprite soundOnSpr;
	public Sprite soundOffSpr;

	public int speed;
	public Vector3 pencilPosition;
	public Vector3 pineapplePosition;
	public bool fire;
	public int point;
	public Text txtPoint;
	private int highScore;
	private bool isHighScore;
	public bool soundOn;
	private static bool IsInitialized;

	public static GamePlayManager instance = null;

	private int numShow;
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	private AudienceNetwork.AdView adView;
	private AudienceNetwork.InterstitialAd interstitialAd;
	private bool isLoad;


	/// <summary>
	/// The first manager keeps the slot. Any later copy destroys its own GameObject, so callers
	/// always reach the same instance.
	/// </summary>
	void Awake()
	{
		//Check if instance already exists
		if (instance == null)
		{ 
			//if not, set instance to this
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);    
		}

	}

	// Use this for initialization
	void Start () {
		// Start positions are read from the scene objects once. Every pencil and target spawned
		// later reuses them.
		pencilPosition = pencil.transform.position;
		pineapplePosition = pineapple.transform.position;
		// A missing key reads as 0, so on a first run any score above 0 counts as a high score.
		highScore = PlayerPrefs.GetInt ("HighScore");
		soundOn = GameManager.instance.soundOn;
		RequestInterstitial ();
		// The integer Range excludes its maximum, so ran is 0 or 1 and each banner network is
		// picked about half the time.
		int ran = UnityEngine.Random.Range (0, 2);
		switch (ran) {
		case 0:
			Debug.Log (ran);
			RequestBanner ();
			break;
		case 1:
			Debug.Log (ran);
			RequestBannerFacebook ();
			break;
		default:
			RequestBanner ();
			break;
		}
		numShow = 0;
		const string appKey = "YOUR_APPODEAL_APP_KEY";
		Appodeal.disableLocationPermissionCheck();
		Appodeal.setInterstitialCallbacks (this);
		Appodeal.initialize(appKey,Appodeal.INTERSTITIAL);

	}

	public void onInterstitialLoaded()
	{
		print("Interstitial loaded");
	}

	public void onInterstitialFailedToLoad()
	{
		print("Interstitial failed");
	}

	public void onInterstitialShown()
	{
		print("Interstitial opened");
	}

	public void onInterstitialClosed()
	{
		print("Interstitial closed");
	}

	public void onInterstitialClicked()
	{
		print("Interstitial clicked");
	} 

	// Update is called once per frame
	void Update () {
		// fire blocks a second throw until something clears it: WaitAndInit, ReloadClicked,
		// TriggerReset or MainMenuClicked.
		if (Input.GetMouseButtonDown (0) && !fire) {
			fire = true;
			txtPoint.gameObject.SetActive (true);
			// The pencil waits as kinematic. Making it dynamic lets AddForce move it, and
			// PineApple only scores a non-kinematic pencil.
			pencil.GetComponent<Rigidbody2D> ().isKinematic = false;
			pencil.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, speed));
		} 
	}

	/// <summary>
	/// Called once per hit. isHighScore limits the high-score label to one showing per round until
	/// ReloadClicked clears it. With a high score of 5, the 6th hit shows it and the 7th does not.
	/// </summary>
	public void Init(){
		point++;
		txtPoint.text = "+" + point;
		if (point > highScore && !isHighScore) {
			txtHighScore.gameObject.SetActive (true);
			isHighScore = true;
			StartCoroutine(WaitAndHide(1f,txtHighScore.gameObject));
		}
		// The 1.5 s delay matches the delay PineApple uses before destroying the hit target.
		StartCoroutine (WaitAndInit (1.5f));
	}

	void RequestBanner(){
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

		// Create a 320x50 banner at the top of the screen.
		BannerView bannerView = new BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the banner with the request.
		bannerView.LoadAd(request); 
	}

	void RequestBannerFacebook() {
		// Instantiate an AdView object.
		// NOTE: the placement ID will eventually identify this as your App, you can ignore it for
		// now, while you are testing and replace it later when you have registered your app.
		// Don't forget to add your placement ID between the quotes.
		this.adView = new AudienceNetwork.AdView("YOUR_FB_BANNER_PLACEMENT_ID", AudienceNetwork.AdSize.BANNER_HEIGHT_50);
		// The `GameObject` that the adView is attached to - required!
		// This MUST be the `GameObject` that this script is attached to (or one of its children).
		// e.g. if this `GameObject` is deleted the ad will be undisplayed.
		this.adView.Register(gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		// By design we are making you opt in to advanced events so we don't include extra
		// bindings to the native platforms.
		// These events will **not** be invoked unless you call `LoadAd` below.
		this.adView.AdViewDidLoad = (delegate() {
			Debug.Log("Ad view loaded.");
			this.adView.Show(100);
		});
		adView.AdViewDidFailWithError = (delegate(string error) {
			Debug.Log("Ad view failed to load with error: " + error);
		});
		adView.AdViewWillLogImpression = (delegate() {
			Debug.Log("Ad view logged impression.");
		});
		adView.AdViewDidClick = (delegate() {
			Debug.Log("Ad view clicked.");
		});

		// Initiate a request to load an ad.
		adView.LoadAd();
	}

	void RequestInterstitial () {
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		// Create an interstitial.
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);

		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += OnInterAdFailedToLoad;

		this.interstitialAd = new AudienceNetwork.InterstitialAd("YOUR_FB_INTERSTITIAL_PLACEMENT_ID");
		// Register the ad with the logical unit:
		// The `GameObject` that the adView is attached to - required!
		// This MUST be the `GameObject` that this script is attached to (or one of its children).
		// e.g. if this `GameObject` is deleted the ad will be undisplayed.
		this.interstitialAd.Register(gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		// These events will **not** be invoked unless you call `LoadAd` below.
		this.interstitialAd.InterstitialAdDidLoad = (delegate() {
			Debug.Log("Interstitial ad loaded.");
			isLoad = true;
		});
		interstitialAd.InterstitialAdDidFailWithError = (delegate(string error) {
			Debug.Log("Interstitial ad failed to load with error: " + error);
		});
		interstitialAd.InterstitialAdWillLogImpression = (delegate() {
			Debug.Log("Interstitial ad logged impression.");
		});
		interstitialAd.InterstitialAdDidClick = (delegate() {
			Debug.Log("Interstitial ad clicked.");
		});

		// Initiate a request to load an ad.
		this.interstitialAd.LoadAd();
	}

	/// <summary>
	/// This replaces this.interstitialAd, so OnDestroy disposes only the latest Audience Network
	/// interstitial.
	/// </summary>
	void OnInterAdFailedToLoad(object sender, System.EventArgs args) {
		this.interstitialAd = new AudienceNetwork.InterstitialAd("YOUR_FB_INTERSTITIAL_PLACEMENT_ID");
		// Register the ad with the logical unit:
		this.interstitialAd.Register(gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		this.interstitialAd.InterstitialAdDidLoad = (delegate() {
			Debug.Log("Interstitial ad loaded.");
			isLoad = true;
		});
		interstitialAd.InterstitialAdDidFailWithError = (delegate(string error) {
			Debug.Log("Interstitial ad failed to load with error: " + error);
		});
		interstitialAd.InterstitialAdWillLogImpression = (delegate() {
			Debug.Log("Interstitial ad logged impression.");
		});
		interstitialAd.InterstitialAdDidClick = (delegate() {
			Debug.Log("Interstitial ad clicked.");
		});

		// Initiate a request to load an ad.
		this.interstitialAd.LoadAd();
	}

	void OnAdLoadedAdmob(object sender, System.EventArgs args) {
		interstitial.Show();
	}

	void OnDestroy() {
		if (interstitialAd != null) {
			interstitialAd.Dispose();
		}
		Debug.Log("InterstitialAdTest was destroyed!");
	}

	/// <summary>
	/// Tries the Appodeal ad types in this order. If none is loaded, nothing is shown.
	/// </summary>
	public void ShowInterstitial() {
		if (Appodeal.isLoaded (Appodeal.INTERSTITIAL)) {
			Appodeal.show (Appodeal.INTERSTITIAL);
		}else if(Appodeal.isLoaded (Appodeal.NON_SKIPPABLE_VIDEO)){
			Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
		}else if(Appodeal.isLoaded (Appodeal.SKIPPABLE_VIDEO)){
			Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
		}else if(Appodeal.isLoaded (Appodeal.NON_SKIPPABLE_VIDEO)){
			Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
		}
	}


	public void GameOver(){
		// The record must be saved before point is reset below. ReportScore runs only when a new
		// record is set.
		if (point > highScore) {
			PlayerPrefs.SetInt ("HighScore", point);
			PlayerPrefs.Save ();
			highScore = point;
			GameManager.instance.ReportScore(point);
		}
		point = 0;
		//Show InterstitialAd
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			Debug.Log ("Loading facebook ads");
			ShowInterstitial ();
		}
		txtGameOver.gameObject.SetActive (true);
		butCup.gameObject.SetActive (true);
		butReload.gameObject.SetActive (true);
		butMainMenu.gameObject.SetActive (true);
		butSound.gameObject.SetActive (true);
		// Brings the button sprite in line with the current sound state each time the screen
		// opens.
		if (soundOn) {
			butSound.image.sprite = soundOnSpr;
		} else {
			butSound.image.sprite = soundOffSpr;
		}
		Debug.Log ("GameOver");
	}

	/// <summary>
	/// Reuses the pencil that TriggerReset parked and hid. Keeping it kinematic holds it still
	/// until the next tap.
	/// </summary>
	public void ReloadClicked(){
		pencil.GetComponent<Rigidbody2D> ().isKinematic = true;
		pencil.gameObject.SetActive (true);
		txtGameOver.gameObject.SetActive (false);
		butCup.gameObject.SetActive (false);
		butReload.gameObject.SetActive (false);
		butMainMenu.gameObject.SetActive (false);
		butSound.gameObject.SetActive (false);
		txtPoint.text = string.Empty;
		point = 0;
		isHighScore = false;
		txtPoint.gameObject.SetActive (false);
		fire = false;
	}

	public void MainMenuClicked(){
		Debug.Log ("MainMenuClicked");
		fire = false;
		// The sound choice is handed back to GameManager before the scene changes, because this
		// manager is unloaded with it.
		GameManager.instance.soundOn = soundOn;
		Application.LoadLevel ("Main");
	}

	public void CupClicked(){
		Debug.Log ("LeaderBoard");
		GameManager.instance.ShowLeaderBoard();
	}

	public void SoundClicked(){
		soundOn = !soundOn;
		if (soundOn) {
			butSound.image.sprite = soundOnSpr;
		} else {
			butSound.image.sprite = soundOffSpr;
		}

		Debug.Log ("LeaderBoard");
	}

	IEnumerator WaitAndHide(float waitTime,GameObject obj){
		yield return new WaitForSeconds(waitTime);
		Debug.Log ("Hide");
		obj.SetActive (false);
	}

	/// <summary>
	/// Both target types spawn at the saved pineapple position with z forced to 0. The new pencil
	/// becomes this.pencil. The old one stays parented to the hit target and is destroyed along
	/// with it.
	/// </summary>
	IEnumerator WaitAndInit(float waitTime){
		yield return new WaitForSeconds(waitTime);
		int ran = UnityEngine.Random.Range (0, 2);
		Debug.Log (ran);
		switch (ran) {
		case 0:
			Instantiate (applePrefab,new Vector3 (pineapplePosition.x, pineapplePosition.y, 0), Quaternion.identity);
			break;
		case 1:
			Instantiate (pineapplePrefab,new Vector3 (pineapplePosition.x, pineapplePosition.y, 0), Quaternion.identity);
			break;
		}
	

		pencil = Instantiate (pencilPrefab, new Vector3(pencilPosition.x,pencilPosition.y,0), Quaternion.identity);
		fire = false;
	}

}
