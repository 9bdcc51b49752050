/*
 * Connects a Unity scene to a native Android ad component and shows the offer it sends back as a
 * banner. Awake keeps a single persistent instance and creates the native manager object.
 * InitBanner passes the current activity, an API key, this object's name and the callback name
 * ShowBanner to that manager. ShowBanner parses the offer JSON, downloads its image and fills the
 * AppnextBaner UI. PrivacyPolicy and OnBannerClick depend on that earlier state.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// Field names must match the keys in the offer JSON, because JsonUtility fills fields by name.
/// </summary>
public class JSON_Decompile {
    public string desc;
    public string title;
    public string urlImg;
    public string urlImgWide;
    public string urlApp;
    public string bId;
    public string campaignId;
    public string cb;
    public string zId;
    public string androidPackage;
    public string pbaZId;
    public string pbaBId;
    public string revenueType;
    public string revenueRate;
    public string categories;
    public string idx;
    public string pixelImp;
    public string country;
    public string campaignType;
    public string supportedVersion;
    public string storeRating;
    public string storeDownloads;
    public string appSize;
    public string urlVideo;
    public string urlVideoHigh;
    public string urlVideo30Sec;
    public string urlVideo30SecHigh;
    public string campaignGoal;
    public string buttonText;
}

public class AppnextSDK : MonoBehaviour {

    private static string objName;

    private AndroidJavaObject obj;
    JSON_Decompile Baner;
    Sprite shownSprite;

    //Android SDK Class
    static string appnextSDK_Class = "com.tellato.unity.AppnextUnityManager";

    //Unity class of sdk
    static string unityClass = "com.unity3d.player.UnityPlayer";

    private static AppnextSDK instance;

    public static AppnextSDK Instance {

        get {
            return instance;
        }
    }

    void Awake() {

        objName = gameObject.name;

        // Only the first instance survives. Later copies are destroyed, so Instance always points
        // to the one kept across scene loads.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // InitBanner and OnBannerClick call through this object, so they need Awake to have run
        // first.
        obj = new AndroidJavaObject(appnextSDK_Class);
    }

    // Use this for initialization
    void Start() {

    }

    //Debug 
    static void DebugEnable(bool flag) {

		AndroidJavaObject SettingsJavaObject = new AndroidJavaObject("com/tellato/unity/AppnextUnityManager");
		SettingsJavaObject.Call ("setDebug", new AndroidJavaObject("java.lang.Boolean",flag));
    }


    /// <summary>
    /// The native side receives this GameObject's name and the method name ShowBanner as its
    /// callback target, so renaming either one breaks delivery of offers.
    /// </summary>
    public void InitBanner(string apiKey, bool debug) {

        AndroidJavaClass playerClass = new AndroidJavaClass(unityClass);
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        obj.Call("init", activity,
            new AndroidJavaObject("java.lang.String", apiKey),
            new AndroidJavaObject("java.lang.String", objName),
            new AndroidJavaObject("java.lang.String", "ShowBanner")
        );

        DebugEnable(debug);
    }

    IEnumerator ShowBanner(string jsonStr) {

        Baner = JsonUtility.FromJson<JSON_Decompile>(jsonStr);

        WWW www = new WWW(Baner.urlImg);

        yield return www;

        // Each read of www.texture makes a new texture, so it is read once, for its size, and freed.
        Texture2D downloaded = www.texture;
		// The texture is sized to the downloaded image before LoadImageIntoTexture fills it.
		Texture2D texture = new Texture2D(downloaded.width, downloaded.height, TextureFormat.DXT1, false);
        Destroy(downloaded);

        www.LoadImageIntoTexture(texture);

        Rect rec = new Rect(0, 0, texture.width, texture.height);

        Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);

        // The previous offer's sprite and texture are freed as this one replaces them.
        if (shownSprite != null) {
            Destroy(shownSprite.texture);
            Destroy(shownSprite);
        }
        shownSprite = spriteToUse;
        // AppnextBaner.Instance must already exist in the scene, or these UI writes fail.
        AppnextBaner.Instance.img.sprite = spriteToUse;

        www.Dispose();
        www = null;

        AppnextBaner.Instance.appName.text = Baner.title;
        AppnextBaner.Instance.descr.text = Baner.desc;
        AppnextBaner.Instance.downloads.text = "Downloads " + Baner.storeDownloads;
        AppnextBaner.Instance.installBtnText.text = Baner.buttonText;
        // Converts a store rating out of five into a 0–1 fill amount. For example, "4.5" gives 4.5
        // / 10 * 2 = 0.9. Parsing uses the invariant culture, so a dot decimal works on any device
        // locale.
        AppnextBaner.Instance.ratingImg.fillAmount = (float.Parse(Baner.storeRating, CultureInfo.InvariantCulture) / 10f)*2;


        // The panel is shown only when it is hidden, and only after the frame ends. A panel that
        // is already visible just has its content replaced.
        if (!AppnextBaner.Instance.mainPanel.activeInHierarchy) {
            yield return new WaitForEndOfFrame();

            AppnextBaner.Instance.mainPanel.SetActive(true);

        }

    }

    public void RefreshBanner(string key) {
        // Runs initialization again with debug turned off.
        InitBanner(key,false);
    }


    public void PrivacyPolicy() {
        // Baner is set only by ShowBanner, so this needs a banner to have been shown first.
        Application.OpenURL("http://www.appnext.com/privacy_policy/index.html?z=" + Baner.zId);
    }

    public void OnBannerClick() {

        obj.Call("adClicked");
    }
}
