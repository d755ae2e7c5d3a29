// The example host's scenes, built in code with the objects and values a scene file would give them.
// Each scene is built under one root that is switched on last, so the scripts wake on a whole scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the only entry, reached by Host.Load through SceneManager.loader; the other methods
/// hang parts under the root it creates and fill script fields before that root is switched on.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build compares the loaded name against these, so a scene name matching none ends the host.
    /// </summary>
    public const string TruckSelect = "0_TruckSelection", CarSelect = "0_CarSelection", Play = "1_PlayArea";
    /// <summary>
    /// Levels gives GameManager levels and trailers numbered 1 to 15, held at indices 0 to 14.
    /// </summary>
    public const int Trucks = 3, Levels = 15;
    /// <summary>
    /// One price per truck, by index; the same array object goes to both selection screens, so they
    /// share it.
    /// </summary>
    public static readonly int[] Prices = { 0, 500, 1000 };

    public static bool Build(string scene)
    {
        // Made inactive before any script is added: AddComponent only wakes a script on an object
        // active in the hierarchy, so no Awake runs while fields are still empty.
        var root = new GameObject(scene);
        root.SetActive(false);
        Make("AdManager", root).AddComponent<AdManager>();
        var sounds = Make("Sound_Manager", root).AddComponent<Sound_Manager>();
        // Every public AudioSource field gets a child named after the field, so a sound field
        // added to Sound_Manager is filled with no change here.
        foreach (var f in typeof(Sound_Manager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(sounds, Make(f.Name, sounds.gameObject).AddComponent<AudioSource>());
        var canvas = Make("Canvas", root);
        if (scene == TruckSelect) TruckSelection(root, canvas);
        else if (scene == CarSelect) CarSelection(root, canvas);
        else if (scene == Play) PlayArea(root, canvas);
        else
        {
            // The root never went active, so no OnDisable runs; destroying it drops the shared
            // objects made above.
            Object.Destroy(root);
            return false;
        }
        // Switching the root on wakes the tree depth first: on each object its scripts in the
        // order added, then its active children.
        root.SetActive(true);
        return true;
    }

    static GameObject Make(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent.transform;
        // Setting parent keeps the world position, which for a new object is the world origin;
        // resetting the local position puts it at its parent's origin instead.
        go.transform.localPosition = Vector3.zero;
        // Under the still inactive root this changes no activeInHierarchy, so no message runs now;
        // the object just stays off when the root wakes.
        go.SetActive(active);
        return go;
    }

    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Only the maximum is set; the value stays at the slider's default unless the caller sets it.
    /// </summary>
    static Slider Bar(string name, GameObject parent, float max)
    {
        var slider = Make(name, parent).AddComponent<Slider>();
        slider.maxValue = max;
        return slider;
    }

    /// <summary>Gives each empty object, text, image and material field an object of its name.</summary>
    static void Fill(Component script, GameObject parent, bool active, string prefix = "")
    {
        // Only fields still null are filled, so a caller sets any field it wants built elsewhere
        // before calling Fill; arrays and numbers are never touched. Prefix and active flag apply
        // to GameObject fields alone: texts and images are always active and unprefixed, and a
        // material gets no object.
        foreach (var f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(prefix + f.Name, parent, active));
            else if (f.FieldType == typeof(Text)) f.SetValue(script, Make(f.Name, parent).AddComponent<Text>());
            else if (f.FieldType == typeof(Image)) f.SetValue(script, Make(f.Name, parent).AddComponent<Image>());
            else if (f.FieldType == typeof(Material)) f.SetValue(script, new Material { name = f.Name });
    }

    static GameObject[] Row(string name, int count, GameObject parent, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, parent, active)).ToArray();

    /// <summary>
    /// The page starts off; the Store_ prefix gives its field objects names of their own for
    /// Host.Find, which picks among same-named objects.
    /// </summary>
    static GameObject Store(GameObject canvas)
    {
        var page = Make("StorePage", canvas, false);
        var store = page.AddComponent<StorePage>();
        store.objToTween = new[] { Make("StorePanel", page).At(0, 0, 0) };
        Fill(store, page, true, "Store_");
        return page;
    }

    static void TruckSelection(GameObject root, GameObject canvas)
    {
        var upgrade = Make("UpgradeHandler", root).AddComponent<UpgradeHandler>();
        upgrade.ObjToTween = new[] { Make("TopBar", canvas), Make("BottomBar", canvas) };
        upgrade.myTrucksAry = Row("ShowTruck", Trucks, root, false);
        upgrade.myCamera = Make("Camera", root);
        upgrade.cameraPos = Row("CameraPos", Trucks, root);
        // Trucks stand 20 units apart on x, each camera point 3 up and 10 behind, turned 15
        // degrees more per truck: truck 2 is at x 40, its camera at (40, 3, -10) with yaw 30.
        for (int i = 0; i < Trucks; i++)
        {
            upgrade.myTrucksAry[i].At(i * 20, 0, 0);
            upgrade.cameraPos[i].At(i * 20, 3, -10).transform.rotation = Quaternion.Euler(10, i * 15, 0);
        }
        upgrade.truckPrice = Prices;
        upgrade.totalTrucks = Trucks;
        upgrade.sceneToLoad = Play;
        // Set before Fill, so Fill keeps this page rather than making an empty storePage of its
        // own.
        upgrade.storePage = Store(canvas);
        Fill(upgrade, canvas, true);
        upgrade.loadingPage.SetActive(false);
    }

    static void CarSelection(GameObject root, GameObject canvas)
    {
        var cars = Make("CarSelectionHandler", root).AddComponent<CarSelectionHandler>();
        cars.carArray = Row("Car", Trucks, root, false);
        cars.carCostAry = Prices;
        cars.scalingObjs = new GameObject[0];
        cars.sceneToLoad = Play;
        cars.StorePage = Store(canvas);
        Fill(cars, canvas, true);
        cars.loadingPage.SetActive(false);
        cars.forcePurchaseObj.SetActive(false);
    }

    static void PlayArea(GameObject root, GameObject canvas)
    {
        // Trucks and trailers live under this inactive holder, so their scripts stay asleep; a
        // copy made by Object.Instantiate has no parent and wakes on creation.
        var prefabs = Make("Prefabs", root, false);
        var game = Make("GameManager", root).AddComponent<GameManager>();
        game.playerTrucks = Enumerable.Range(0, Trucks).Select(i => Truck(i, prefabs)).ToArray();
        // Level n sits at myLevels[n - 1], and its trailer at myTrailers[n - 1].
        game.myLevels = Enumerable.Range(1, Levels).Select(n => Level(n, root)).ToArray();
        game.myTrailers = Enumerable.Range(1, Levels).Select(n => Trailer(n, prefabs)).ToArray();
        // GameManager's own object fields start off under the canvas; its image fields come out
        // active, since Fill ignores the flag for them, so the next lines turn them off.
        Fill(game, canvas, false);
        game.OrbitcameraImg.gameObject.SetActive(false);
        game.OrbitcameraImg.color = new Color(1, 1, 1, 0);
        game.tintBg.gameObject.SetActive(false);
        game.wipersObj.AddComponent<Animator>().enabled = false;
        game.raining_FogColor = new Color(0.5f, 0.5f, 0.55f);
        game.raining_LightCOlor = new Color(0.4f, 0.4f, 0.45f);
        game.bgtreesMat_color = new Color(0.3f, 0.4f, 0.3f);
        RenderSettings.fogColor = new Color(0.8f, 0.85f, 0.9f);

        // Built under helpObj, which Fill made inactive, so the tutorial wakes only once that
        // object is shown.
        var tutorial = Make("Tutorial", game.helpObj).AddComponent<Tutorialpage>();
        tutorial.tutorialimage = Row("TutorialImage", 6, tutorial.gameObject, false).Select(g => g.AddComponent<Image>()).ToArray();
        foreach (var image in tutorial.tutorialimage) image.fillAmount = 0;
        Fill(tutorial, tutorial.gameObject, false);
        tutorial.cameratutorial.gameObject.SetActive(false);
        tutorial.cameratutorial.text = "Tap the camera button to change the view";

        // Fuel fields are built one by one, not by Fill, so each sits under its own panel; both
        // bars hold 62, the trucks' full tank.
        var fuel = Make("FuelManager", root).AddComponent<FuelManager>();
        fuel.NoFuelObj = game.NoFuelObj;
        fuel.fuelPromptObj = Make("fuelPromptObj", game.NoFuelObj);
        fuel.fuelCostText = Make("fuelCostText", fuel.fuelPromptObj).AddComponent<Text>();
        fuel.fuelFillingObj = Make("fuelFillingObj", game.NoFuelObj, false);
        fuel.FuelFillingImg = Bar("FuelFillingImg", fuel.fuelFillingObj, 62);
        fuel.tankFulltext = Make("tankFulltext", fuel.fuelFillingObj, false).AddComponent<Text>();
        fuel.tankFulltext.text = "Tank full";
        fuel.closeBtn = Make("closeBtn", fuel.fuelFillingObj, false);
        fuel.fuelFillBar = Bar("fuelFillBar", canvas, 62);
        fuel.FullTankCost = 100;

        var damage = Make("DamageController", root).AddComponent<DamageController>();
        damage.totalDamage = 10;
        damage.damageRate = 2;
        damage.damageSlider = Bar("damageSlider", canvas, 10);
        damage.damageSlider.value = 10;
        damage.damageObj = Make("damageObj", canvas, false);
        damage.damage_PromptObj = Make("damage_PromptObj", damage.damageObj);
        damage.damage_RepairingObj = Make("damage_RepairingObj", damage.damageObj, false);
        damage.repairSlider = Bar("repairSlider", damage.damage_RepairingObj, 10);
        damage.OkayBtn = Make("OkayBtn", damage.damage_RepairingObj, false);

        // The script sits on GameManager's hotel panel, while its own HotelObj field is the
        // separate HotelSleeping object under it; HotelCloseBtn is named apart from the fuel
        // panel's closeBtn for Host.Find.
        var hotel = game.HotelObj.AddComponent<HotelManager>();
        hotel.hotelRoomCost = new[] { 20, 35, 50 };
        hotel.HotelSleepPrompt = Make("HotelSleepPrompt", game.HotelObj);
        hotel.HotelRoomCosttext = Make("HotelRoomCosttext", hotel.HotelSleepPrompt).AddComponent<Text>();
        hotel.HotelObj = Make("HotelSleeping", game.HotelObj, false);
        hotel.sleepFillBar = Bar("sleepFillBar", hotel.HotelObj, 100);
        hotel.CloseBtn = Make("HotelCloseBtn", hotel.HotelObj, false);

        var autopilot = Make("AutoAcceleration", game.ControlsObj).AddComponent<AutoAcceleration>();
        autopilot.autoPilotBtnsObj = Make("autoPilotBtnsObj", game.ControlsObj, false);
        autopilot.speedtext = Make("speedtext", game.ControlsObj).AddComponent<Text>();
        autopilot.AutoPilotBtn = Make("AutoPilotBtn", game.ControlsObj).AddComponent<Button>();
        autopilot.AutoPilotBtn.gameObject.AddComponent<Image>();

        var gear = Make("Gear", canvas).AddComponent<GearImage>();
        gear.gearD = Make("gearD", gear.gameObject).AddComponent<Image>();
        gear.gearR = Make("gearR", gear.gameObject, false).AddComponent<Image>();
        var indicator = Make("Indicator", canvas, false);
        indicator.AddComponent<Image>();
        indicator.AddComponent<BlinkIndicators>();
        var horn = Make("HornBtn", canvas);
        horn.AddComponent<Image>();
        horn.AddComponent<ButtonClickEffect>();
        Make("InspectorHelp", root).AddComponent<CFX_InspectorHelp>().Locked = true;

        var junction = Make("Junction", root).AddComponent<TrafficSignalJunction>();
        // Fill runs first because it makes the signal materials, redSignalMat among them, which
        // the lights below are given; run after them, every light would get null.
        Fill(junction, root, true);
        junction.signalTimeDelay = 5;
        junction.trafficSignals = Row("Signal", 4, junction.gameObject);
        // Four poles of three lights each, Signal0_Light0 to Signal3_Light2; all the lights share
        // the one red material object.
        var lights = junction.trafficSignals.Select(pole => Row(pole.name + "_Light", 3, pole)).ToArray();
        foreach (var light in lights.SelectMany(l => l)) light.AddComponent<Renderer>().material = junction.redSignalMat;
        junction.signal1_PoleLights = lights[0];
        junction.signal2_PoleLights = lights[1];
        junction.signal3_PoleLights = lights[2];
        junction.signal4_PoleLights = lights[3];

        Make("Camera", Make("RCCCamera", root));
        Make("MinimapCamera", root).At(0, 100, 0).AddComponent<FollowPlayerCam>();
    }

    static GameObject Truck(int i, GameObject prefabs)
    {
        var truck = Make("Truck" + i, prefabs);
        var car = truck.AddComponent<RCC_CarControllerV3>();
        // The speed limit rises 10 per truck: truck 0 gets 100, truck 2 gets 120.
        car.maxspeed = 100 + 10 * i;
        car.fuelTank = car.fuelTankCapacity = 62;
        car.fuelConsumptionRate = 5;
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<BoxCollider>();
        truck.AddComponent<TruckCollisionManager>();
        var player = truck.AddComponent<PlayerManager>();
        player.trailerAttachPosition = new Vector3(0, 0, -8);
        player.mirrorCamera = Make("MirrorCamera", truck, false);
        truck.AddComponent<RCC_CameraConfig>();
        Make("Hitch", truck, tag: "TrailerTrigger").At(0, 1, -3).AddComponent<BoxCollider>();
        Make("CamPosAfterTrailerAttached", truck).At(0, 25, -100);
        Make("CamPosForDriverView", truck).At(-0.5f, 2.5f, 1.5f);
        Make("CamThirdPos", truck).At(0, 6, -18);
        return truck;
    }

    /// <summary>
    /// Each level gets one collider object per tag, named and tagged alike, plus a Barrier.
    /// </summary>
    static readonly string[] RouteTags = { "PetrolPumptrigger", "RestaurantTrigger", "HotelTrigger", "PoliceCheckingTrigger", "LoadNextMapTrigger", "ParkingPrompt", "FinishTrigger", "RainTrigger" };

    static GameObject Level(int n, GameObject root)
    {
        // Levels sit 1000 units apart on x, level 3 at x 3000, all inactive; among the 15
        // same-named trigger objects, Host.Find prefers those in the level that is shown.
        var level = Make("Level" + n, root, false).At(n * 1000, 0, 0);
        var manager = level.AddComponent<LevelManager>();
        manager.levelTime = 90;
        manager.truckSpawnPos = Make("TruckSpawn", level).At(0, 0, 10);
        manager.trailerSpawnPos = Make("TrailerSpawn", level).At(0, 0, -10);
        manager.firstMap = Make("Map1", level);
        // The second map and route start off, as the pairs that LevelManager's two coroutines
        // swap.
        manager.nextMap = Make("Map2", level, false);
        manager.routeMap1 = Make("RouteMap1", level);
        manager.routeMap2 = Make("RouteMap2", level, false);
        foreach (string tag in RouteTags.Append("Barrier")) Make(tag, level, tag: tag).AddComponent<BoxCollider>();
        return level;
    }

    static GameObject Trailer(int n, GameObject prefabs)
    {
        var trailer = Make("Trailer" + n, prefabs);
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<ConfigurableJoint>();
        trailer.AddComponent<RCC_TruckTrailer>();
        trailer.AddComponent<BoxCollider>();
        var trigger = trailer.AddComponent<TrailerTrigger>();
        trigger.truckTrailer = trailer;
        trigger.wheelColliderObject = Make("WheelColliders", trailer);
        foreach (var wheel in Row("Wheel", 2, trigger.wheelColliderObject)) wheel.AddComponent<RCC_WheelCollider>();
        trigger.trailerLightsObj = Make("Lights", trailer);
        trigger.arrowObj = Make("Arrow", trailer).At(0, 5, 0);
        trigger.goodsToTransport = Row("Cargo", 2, trailer);
        for (int i = 0; i < 2; i++)
        {
            trigger.goodsToTransport[i].At(0, 0.5f, i * 2).AddComponent<Rigidbody>().isKinematic = true;
            trigger.goodsToTransport[i].AddComponent<BoxCollider>();
        }
        return trailer;
    }
}
