/*
 * Runs menu, scene-door and effect scripts in the engine classes and checks them. Each test wires
 * a component's fields on an object and activates it. It then advances frames with Run or
 * Engine.Step and asserts on the component's fields and on static engine state such as
 * PlayerPrefs, AudioListener, SceneManager, Shader keywords and Application. Run(s) steps round(s
 * × 60) frames of 1/60 s, so Run(1/60f) is one frame and Run(0.1f) is six.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;
using static Program;

public class ControlTests : SceneTest
{
    [Fact]
    public void SoundSettingIsReadAtAwakeAndSavedOnToggle()
    {
        // A stored 1 is expected to leave the toggle off and the listener at volume 0 after
        // activation.
        PlayerPrefs.SetInt("AudioActive", 1);
        // The toggle is assigned while the object is inactive, so it is in place when activation
        // reads the stored setting.
        GameObject menu = Inactive("Setting", Vector3.zero);
        MainSetting setting = menu.AddComponent<MainSetting>();
        setting.audio = menu.AddComponent<Toggle>();
        menu.SetActive(true);
        Assert.False(setting.audio.isOn);
        Assert.Equal(0, AudioListener.volume);

        // Turning the toggle on and calling the handler is expected to give volume 1 and store 0,
        // the reverse of the value read at start.
        setting.audio.isOn = true;
        setting.DisableAudioButton(setting.audio);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioActive"));
    }

    [Fact]
    public void SpoilersGoUpAndDownWithATwoSecondLock()
    {
        Sprite on = new Sprite();
        Sprite off = new Sprite();
        GameObject car = Inactive("Car", Vector3.zero);
        BugattiSpoiler bugatti = car.AddComponent<BugattiSpoiler>();
        bugatti.anim = car.AddComponent<Animator>();
        bugatti.Doorobject = car.AddComponent<Image>();
        bugatti.Dooron = on;
        bugatti.Dooroff = off;
        LaferrariSpoiler laferrari = car.AddComponent<LaferrariSpoiler>();
        laferrari.anim = car.AddComponent<Animator>();
        laferrari.Doorobject = car.AddComponent<Image>();
        laferrari.Dooron = on;
        laferrari.Dooroff = off;
        car.SetActive(true);

        // A press within 2 s of the last one is ignored.
        foreach ((float wait, bool up) in new[] { (0, true), (1.5f, true), (0.6f, false) })
        {
            // The waits add up to presses at 0 s, 1.5 s and 2.1 s. The 1.5 s press is dropped, so
            // both spoilers stay up. The 2.1 s press comes more than 2 s after the accepted one,
            // so they go down.
            Run(wait);
            bugatti.Door();
            laferrari.Door();
            Assert.Equal(up ? "Bugatti_spoiler_up" : "Bugatti_spoiler_down", bugatti.anim.playing);
            Assert.Equal(up ? "Laferrari_SpoilerUp" : "Laferrari_SpoilerDown", laferrari.anim.playing);
            // Both scripts share the same two sprites, so Assert.Same checks which reference each
            // image ends on.
            Assert.Same(up ? on : off, bugatti.Doorobject.sprite);
            Assert.Same(up ? on : off, laferrari.Doorobject.sprite);
        }
    }

    [Fact]
    public void MirrorCameraCyclesItsPositionsAndTextures()
    {
        GameObject mirror = Inactive("MirrorCamera", Vector3.zero);
        MirrorCamera cycle = mirror.AddComponent<MirrorCamera>();
        cycle.Camev = mirror.AddComponent<Camera>();
        RenderTexture[] textures = { new RenderTexture(), new RenderTexture(), new RenderTexture() };
        cycle.Texturev1 = textures[0];
        cycle.Texturev2 = textures[1];
        cycle.Texturev3 = textures[2];
        cycle.Position1 = Inactive("Mirror1", new Vector3(1, 0, 0));
        cycle.Position2 = Inactive("Mirror2", new Vector3(2, 0, 0));
        cycle.Position3 = Inactive("Mirror3", new Vector3(3, 0, 0));
        cycle.Camev.targetTexture = textures[0];
        mirror.SetActive(true);

        // Starting from texture 0, each frame is expected to move the camera on to the next
        // texture and to the position with the same index: texture 1 at x 2, texture 2 at x 3,
        // then a wrap to texture 0 at x 1.
        foreach (int n in new[] { 1, 2, 0 })
        {
            Run(1 / 60f);
            Assert.Same(textures[n], cycle.Camev.targetTexture);
            Assert.Equal(n + 1, mirror.transform.position.x);
        }
        // A texture outside the three is kept, and the camera is still expected at Position1, x 1.
        RenderTexture other = new RenderTexture();
        cycle.Camev.targetTexture = other;
        Run(1 / 60f);
        Assert.Same(other, cycle.Camev.targetTexture);
        Assert.Equal(1, mirror.transform.position.x);
    }

    [Fact]
    public void ParkingDoorsLoadTheirScenes()
    {
        // The player box starts at z 50, clear of both 6-unit triggers at z 0 and z 100, so six
        // frames load nothing.
        BoxCollider player = Box("MainCar", new Vector3(0, 0, 50), new Vector3(2, 1.5f, 4), false);
        Box("Untagged", Vector3.zero, new Vector3(6, 3, 6), true).gameObject.AddComponent<ParkingEnter>();
        Box("Untagged", new Vector3(0, 0, 100), new Vector3(6, 3, 6), true).gameObject.AddComponent<ParkingExit>();
        Run(0.1f);
        Assert.Null(SceneManager.loadedScene);
        // Moving the player into each trigger loads that trigger's scene within six frames, and
        // the exit also stores SceneCheck.
        player.transform.position = Vector3.zero;
        Run(0.1f);
        Assert.Equal("MiddleScene_Parking", SceneManager.loadedScene);
        player.transform.position = new Vector3(0, 0, 100);
        Run(0.1f);
        Assert.Equal("MiddleScene_Juhang", SceneManager.loadedScene);
        Assert.Equal(7, PlayerPrefs.GetInt("SceneCheck"));
    }

    /// <summary>
    /// The parent is set before anchoredPosition because the parent setter keeps the world pose. In
    /// this order x ends as an offset from the parent, and with a null parent it stays in world
    /// units.
    /// </summary>
    static RectTransform UI(string name, Transform parent, float x)
    {
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        rect.parent = parent;
        rect.anchoredPosition = new Vector2(x, 0);
        return rect;
    }

    [Fact]
    public void LevelStripUnlocksSnapsAndStartsFromTheCentredButton()
    {
        // A btnnum of 2 is expected to hide locks 0 to 2, show the other six and centre button 2.
        // The buttons sit 300 apart from x 0, so the panel settles near -2 × 300 = -600, and the
        // centred button is scaled to about 1.25 to 1.3.
        PlayerPrefs.SetInt("btnnum", 2);
        GameObject menu = Inactive("LevelSelect", Vector3.zero);
        ScrollRectSnap_CS strip = menu.AddComponent<ScrollRectSnap_CS>();
        strip.ButtonSound = menu.AddComponent<AudioSource>();
        strip.FullScroll = new GameObject("FullScroll");
        strip.FadeInEnd = Inactive("FadeInEnd", Vector3.zero);
        strip.FadeOut = new GameObject("FadeOut");
        strip.panel = UI("Panel", null, 0);
        strip.center = UI("Center", null, 0);
        strip.bttn = new Button[5];
        for (int i = 0; i < strip.bttn.Length; i++)
        {
            strip.bttn[i] = UI("Button", strip.panel, 300 * i).gameObject.AddComponent<Button>();
        }
        strip.Lock = new GameObject[9];
        for (int i = 0; i < strip.Lock.Length; i++)
        {
            strip.Lock[i] = new GameObject("Lock");
        }
        menu.SetActive(true);
        Run(1f);
        Assert.Equal(new[] { false, false, false, true, true, true, true, true, true }, Array.ConvertAll(strip.Lock, l => l.activeInHierarchy));
        Assert.InRange(strip.panel.anchoredPosition.x, -601, -599);
        Assert.InRange(strip.bttn[2].transform.localScale.x, 1.25f, 1.3f);

        // While dragging, the panel keeps the position set by hand. After EndDrag it snaps to the
        // nearest button: from -420, button 1 at -300 is 120 away and button 2 at -600 is 180
        // away.
        strip.StartDrag();
        strip.panel.anchoredPosition = new Vector2(-420, 0);
        Run(0.5f);
        Assert.Equal(-420, strip.panel.anchoredPosition.x);
        strip.EndDrag();
        Run(0.5f);
        Assert.InRange(strip.panel.anchoredPosition.x, -301, -299);

        // Button 4 is locked: clicks only scroll to it, centred or not.
        strip.buttonclick(4);
        Run(1f);
        // The second click comes once button 4 is centred at -4 × 300 = -1200, and it still starts
        // nothing: FadeInEnd stays hidden and the strip stays shown.
        strip.buttonclick(4);
        Run(1.2f);
        Assert.InRange(strip.panel.anchoredPosition.x, -1201, -1199);
        Assert.False(strip.FadeInEnd.activeInHierarchy);
        Assert.True(strip.FullScroll.activeInHierarchy);

        // Button 1 is unlocked. The first click centres it, and the second plays the sound and
        // shows FadeInEnd at once. Between 0.9 s and 1.1 s later the strip and FadeInEnd are
        // hidden and FadeOut is shown.
        strip.buttonclick(1);
        Run(1f);
        strip.buttonclick(1);
        Assert.True(strip.ButtonSound.isPlaying);
        Assert.True(strip.FadeInEnd.activeInHierarchy);
        Assert.False(strip.FadeOut.activeInHierarchy);
        Run(0.9f);
        Assert.True(strip.FullScroll.activeInHierarchy);
        Run(0.2f);
        Assert.False(strip.FullScroll.activeInHierarchy);
        Assert.False(strip.FadeInEnd.activeInHierarchy);
        Assert.True(strip.FadeOut.activeInHierarchy);
    }

    [Fact]
    public void MenuCameraToursItsViewpointsAndShowsLicences()
    {
        // With FreeJuhang1 at 1, the test expects the first licence shown, the second hidden and
        // the fade off after six frames.
        PlayerPrefs.SetInt("FreeJuhang1", 1);
        GameObject camera = Inactive("MenuCamera", Vector3.zero);
        cameraMoveTest tour = camera.AddComponent<cameraMoveTest>();
        tour.ButtonText = camera.AddComponent<Text>();
        tour.FadeShowAni = new GameObject("Fade");
        tour.Driverlicense1 = Inactive("Licence1", Vector3.zero);
        tour.Driverlicense2 = Inactive("Licence2", Vector3.zero);
        tour.ToCamera = new[] { new GameObject("View1"), new GameObject("View2") };
        tour.ToCamera[0].transform.position = new Vector3(10, 0, 0);
        tour.ToCamera[1].transform.position = new Vector3(0, 0, 10);
        tour.ToCamera[1].transform.rotation = Quaternion.Euler(0, 90, 0);
        camera.SetActive(true);
        Run(0.1f);
        Assert.True(tour.Driverlicense1.activeInHierarchy);
        Assert.False(tour.Driverlicense2.activeInHierarchy);
        Assert.False(tour.FadeShowAni.activeInHierarchy);

        // Each leg waits at most 900 frames, 15 s, for tour.i to become next. At that moment the
        // camera is expected within 0.5 units and 2 degrees of yaw of ToCamera[1 - next], so the
        // first leg ends at View1 and the second at View2 with yaw 90.
        foreach (int next in new[] { 1, 0 })
        {
            for (int n = 0; n < 900 && tour.i != next; n++)
            {
                Engine.Step(1 / 60f);
            }
            Assert.Equal(next, tour.i);
            Assert.True(tour.FadeShowAni.activeInHierarchy);
            GameObject reached = tour.ToCamera[1 - next];
            Assert.InRange(Vector3.Distance(camera.transform.position, reached.transform.position), 0, 0.5f);
            Assert.InRange(camera.transform.eulerAngles.y, reached.transform.eulerAngles.y - 2, reached.transform.eulerAngles.y + 2);
            Run(2.1f);
        }

        // startCouR is expected to leave i at 1 while the label reads Start, and to set it to 0
        // with the other label.
        tour.i = 1;
        tour.ButtonText.text = "Start";
        tour.startCouR();
        Assert.Equal(1, tour.i);
        tour.ButtonText.text = "选择";
        tour.startCouR();
        Assert.Equal(0, tour.i);

        // Escape does not request quitting under the platform as it stood, and it does once
        // Application.platform is WindowsPlayer.
        Input.keysDown.Add(KeyCode.Escape);
        Run(1 / 60f);
        Assert.False(Application.quitRequested);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Input.keysDown.Add(KeyCode.Escape);
        Run(1 / 60f);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void GearStickShiftsThroughNeutralAndSetsTheSliderOnRelease()
    {
        // The screen-to-rectangle conversion here only subtracts the background's world position
        // (500, 100), so each drag point becomes its offset from that corner, as listed in the
        // table.
        GameObject stick = Inactive("GearStick", Vector3.zero);
        RectTransform background = stick.AddComponent<RectTransform>();
        background.position = new Vector3(500, 100, 0);
        background.sizeDelta = new Vector2(200, 200);
        background.pivot = Vector2.zero;
        stick.AddComponent<Image>();
        virtualjoystick gears = stick.AddComponent<virtualjoystick>();
        gears.joystickImg = UI("Knob", null, 0).gameObject.AddComponent<Image>();
        gears.AutoSlider = stick.AddComponent<Slider>();
        stick.SetActive(true);
        Run(1 / 60f);

        // Points within the 200 by 200 background, from its bottom left corner.
        foreach ((float x, float y, int gear, float knobX, float knobY, float slider) in new[]
        {
            (10f, 190f, 1, -80f, 80f, 3f), (100f, 190f, 1, -80f, 80f, 3f), (100f, 100f, 0, 0f, 0f, 2f), (190f, 10f, 6, 80f, -80f, 1f)
        })
        {
            // Top left and top centre both give gear 1 with the knob at (-80, 80) and slider 3.
            // The centre gives neutral gear 0 with the knob at rest and slider 2. Bottom right
            // gives gear 6, knob (80, -80) and slider 1.
            gears.OnDrag(new PointerEventData { position = new Vector2(500 + x, 100 + y) });
            // A release follows each drag, and the gear, knob and slider are checked only after
            // it.
            gears.OnPointerUp(new PointerEventData());
            Assert.Equal(gear, gears.GearNum);
            Assert.Equal(new Vector2(knobX, knobY), gears.joystickImg.rectTransform.anchoredPosition);
            Assert.Equal(slider, gears.AutoSlider.value);
        }
    }

    [Fact]
    public void InputHelperGivesTheDevicesTouches()
    {
        // InputHelper is expected to pass Input.touches through: a count of 2, finger 5 for the
        // second touch, and an array equal element by element.
        Input.touches = new[] { new Touch { fingerId = 3 }, new Touch { fingerId = 5 } };
        Assert.Equal(2, InputHelper.touchCount);
        Assert.Equal(5, InputHelper.GetTouch(1).fingerId);
        Assert.Equal(Input.touches, InputHelper.touches);
    }

    [Fact]
    public void WaterSetsItsDisplacementKeywordAndLightDirection()
    {
        // Activation with the displacement component enabled is expected to leave exactly one
        // keyword, the ON one. Disabling the component swaps it for OFF.
        GameObject water = Inactive("Water", Vector3.zero);
        WaterBase waterBase = water.AddComponent<WaterBase>();
        waterBase.sharedMaterial = new Material();
        Displace displace = water.AddComponent<GerstnerDisplace>();
        SpecularLighting lighting = water.AddComponent<SpecularLighting>();
        lighting.specularLight = new GameObject("Sun").transform;
        // A yaw of 90 turns the sun's forward from +z to +x. After one frame the material's
        // _WorldLightDir is therefore expected at x 1 and z 0, to four decimal places.
        lighting.specularLight.rotation = Quaternion.Euler(0, 90, 0);
        water.SetActive(true);
        Assert.Equal(new[] { "WATER_VERTEX_DISPLACEMENT_ON" }, Shader.keywords);
        displace.enabled = false;
        Assert.Equal(new[] { "WATER_VERTEX_DISPLACEMENT_OFF" }, Shader.keywords);

        Run(1 / 60f);
        Vector4 direction = waterBase.sharedMaterial.vectors["_WorldLightDir"];
        Assert.Equal(1, direction.x, 4);
        Assert.Equal(0, direction.z, 4);
    }
}
