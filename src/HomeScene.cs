using UnityEngine;
using System.Collections.Generic;
using UILabel = UnityEngine.UI.Text;

public class HomeScene : MonoBehaviour {		
	public GameObject popupExit;
	private static HomeScene _instance;

	public static HomeScene Instance{
		get{
			// Lazy lookup. FindObjectOfType returns null when no HomeScene is in the loaded scene,
			// so callers get null there.
			if(_instance == null)
			{
				_instance = FindObjectOfType<HomeScene>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Awake(){
		//Check if Facebook SDK has been initialized, and initialize it if not
		if (FB.IsInitialized) {
			// ActivateApp is only called once the SDK is initialized. Before that, it runs from
			// the FB.Init callback.
			FB.ActivateApp ();
		}
		else
		{
			FB.Init (() => {
				FB.ActivateApp ();
			});
		}
	}

	void Start () {
		PriraDor.SoundManager.PlayHomeBG ();
		// Power-up flags are cleared whenever the home screen opens, so a new run starts without
		// them.
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;

		//OneSignal
		OneSignal.Init(EncryptManager.getInstance().decode("fwwtdQoVKwBhcFsRLRl4fgtFZFYqdVtZLVZ7IVEXKgMoI10V"),EncryptManager.getInstance().decode("eAR5d1FBewd9dlhCcA=="), HandleNotification);
		// The AndroidJavaClass calls are JNI and exist only on Android, so other platforms skip
		// this block.
		if(Application.platform == RuntimePlatform.Android){
			using(var actClass = new AndroidJavaClass(EncryptManager.getInstance().decode("P1piJAcZZ1s/aQ0WJV0uaS02BFUiJg8ROw=="))){
				using(var intentClass = new AndroidJavaClass(EncryptManager.getInstance().decode("KlshaR0aIEA1dAxaOVgtPg0GZ2EiLhwNGVgtPg0G"))){
					using(var intent = intentClass.GetStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("KkE+NQ0aPXUvMwECIEA1")))
						actClass.CallStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("LlE4DgYHPVUiJA0=")).Call(EncryptManager.getInstance().decode("IFolMw=="), intent);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// GetKeyDown is true only on the frame the key goes down, so this block runs once a press.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PriraDor.SoundManager.Pause ();
			PriraDor.SoundManager.PlayClickButton ();
			popupExit.SetActive (true);
			ShowAdmob.Instance.ShowBigBanner ();
		}
	}
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{

	}
}
