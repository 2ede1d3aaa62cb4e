/*
 * Waits for this object's animation to stop, then slides a play button up from below the screen
 * toward the middle. Pressing the button sets `playPressed`. The next `Update` turns that into one
 * switch from the intro camera to the 3PV camera plus a call to `initFire`, and `end` keeps this
 * from repeating. Which web view components exist, and whether one is showing, decide whether the
 * button is drawn. While one is showing, the button is also pushed back below the screen. `Start`
 * fetches these components, so it must run before `OnGUI` uses them.
 */
using UnityEngine;

[System.Serializable]
public class waitFinishAnimation : MonoBehaviour
{
    public bool playedOnce;
    private GameObject captainBoat;
    private GameObject pato;
    public GameObject cameraInicial;
    public GameObject camera3PV;
    public GameObject rotateAround;
    private GameObject cameraCurrent;

    private gUIlast scriptGUIlast;

    public bool playPressed;

    private DragRigidbody scriptDragRigidbody;
    private PinchCameraMobile2 scriptPinchCameraMobile;
    private steeringWheelMouse scriptSteeringWheelMouse;
    private OrbitCameraMouse scriptOrbitCameraMouse;
    private WebViewBraneNia scriptWebViewBraneNia;
    private WebViewBraneNiaFullPage scriptWebViewBraneNiaFullPage;
    private WebViewBraneNiaParents scriptWebViewBraneNiaParents;
    private MainGameLogic scriptMainGameLogic;

    public Texture btnTexture;
    private int btnWidth = 415 + 1;
    /// <summary>
    /// In `OnGUI`, the button is positioned with `btnOffset` but drawn `btnWidth` square.
    /// </summary>
    private int btnOffset = 424 + 1;

    public Texture btnAppTexture;
    private int btnAppWidth = 334 + 1;
    private int btnAppHeight = 364 + 1;
    private int btnAppOffsetW = 334 + 1;
    private int btnAppOffsetH = 364 + 1;

    private bool noRetina;
    private bool showingWebView;
    private bool end;

    private bool isNetworking;

    private float playY;

    virtual public void Start()
    {
        scriptGUIlast = (gUIlast)GameObject.FindWithTag("CaptainBoat").GetComponent("gUIlast");
        scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
        scriptWebViewBraneNia = (WebViewBraneNia)GetComponent("WebViewBraneNia");
        scriptWebViewBraneNiaParents = (WebViewBraneNiaParents)GetComponent("WebViewBraneNiaParents");
        scriptWebViewBraneNiaFullPage = (WebViewBraneNiaFullPage)GetComponent("WebViewBraneNiaFullPage");

        // The play button starts below the screen and slides in once the intro has played.
        playY = Screen.height + btnOffset;
    }

    virtual public void Update()
    {
        // This becomes true on the first frame the animation is not playing, including when it
        // never started.
        if (!playedOnce && !animation.isPlaying)
            playedOnce = true;

        // The first frame after the play button is pressed starts the game, once.
        if (playPressed && !end)
        {
            // Setting `end` first limits the camera switch and `initFire` to a single call.
            end = true;
            cameraInicial.camera.enabled = false;
            camera3PV.camera.enabled = true;
            scriptMainGameLogic.initFire();
        }
    }

    /// <summary>
    /// A null `gUIlast` reference or the "3PV" view selects the character camera tag; any other
    /// view selects `camera_boat`. If the chosen tag finds nothing, `camera_boat` is tried as a
    /// fallback.
    /// </summary>
    virtual public GameObject FindCamera()
    {
        GameObject camera = null;

        if (scriptGUIlast == null || gUIlast.cameraView == "3PV")
            camera = GameObject.FindWithTag("timone_camera_character");
        else
            camera = GameObject.FindWithTag("camera_boat");

        if (camera == null)
            camera = GameObject.FindWithTag("camera_boat");

        return camera;
    }

    virtual public void OnGUI()
    {
        GUI.backgroundColor = Color.clear;

        // Each frame the button moves 2.5 times `deltaTime` of its remaining distance toward the
        // target. At height 768 the target is 384 - 212 = 172. Starting from 1193 with 0.02 s
        // frames, the first step lands near 1142.
        if (playedOnce)
            if (!playPressed)
                if (playY > Screen.height / 2 - btnOffset / 2)
                    playY -= Time.deltaTime * 2.5f * (playY - (Screen.height / 2 - btnOffset / 2));

        Rect btnPlayRect = new Rect(Screen.width / 2 - btnOffset / 2, playY, btnWidth, btnWidth);

        // `&&` binds tighter than `||`, so the button is drawn only when exactly one of the two
        // web view components exists and it is not showing.
        if (scriptWebViewBraneNiaParents && !scriptWebViewBraneNiaParents.showing && !scriptWebViewBraneNiaFullPage || !scriptWebViewBraneNiaParents && scriptWebViewBraneNiaFullPage && !scriptWebViewBraneNiaFullPage.showing)
            if (playedOnce)
                if (!playPressed)
                    if (GUI.Button(btnPlayRect, btnTexture))
                    {
                        playPressed = true;
                        // On press, the parents web view is told that the intro has ended.
                        if (scriptWebViewBraneNiaParents)
                            scriptWebViewBraneNiaParents.endIntro = true;
                    }

        // While either web view shows, the button is parked below the screen, so it slides in
        // again once the view closes.
        if (scriptWebViewBraneNiaParents && scriptWebViewBraneNiaParents.showing || scriptWebViewBraneNiaFullPage && scriptWebViewBraneNiaFullPage.showing)
            if (playedOnce)
                if (!playPressed)
                    if (playY != (Screen.height + btnOffset))
                        playY = Screen.height + btnOffset;
    }

    virtual public void Main()
    {
    }

}
