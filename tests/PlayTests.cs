/*
 * Drives the Play scene through the host. Each test starts a level, types button presses, trigger
 * and collision events and waits, then checks which objects are shown, which sounds play, slider
 * and text values, whether the truck is held kinematic, and the saved values. The waits are chosen
 * to bracket a delayed effect, checking once before it must not have happened and once after it
 * must have, as with the pause that stops time only after two seconds. Because game state is
 * static, every test begins with Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : HostTest
{
    /// <summary>
    /// Levels 2, 8 and 9 each expect their own theme, and level 12 expects none of the three.
    /// </summary>
    [Theory]
    [InlineData(2, "forestTheme")]
    [InlineData(8, "snowTheme")]
    [InlineData(9, "desertTheme")]
    [InlineData(12, null)]
    public void LevelBuildGivesThemeLevelTruckAndTrailer(int level, string theme)
    {
        Start(Scenes.Play, level);
        Do("wait 0.1");
        // A theme counts as shown exactly when it is the level's own, so a null theme expects all
        // three hidden.
        foreach (string t in new[] { "forestTheme", "snowTheme", "desertTheme" }) Assert.Equal(t == theme, Shown(t));
        Assert.Same(Get<LevelManager>("Level" + level), LevelManager.instance);
        // The truck clone is Truck1 because Start sets the vehicle number to 1, and the trailer
        // clone's name carries the level number.
        Assert.Equal(Get("TruckSpawn").transform.position, Get("Truck1(Clone)").transform.position);
        Assert.Equal(Get("TrailerSpawn").transform.position, Get("Trailer" + level + "(Clone)").transform.position);
        Assert.True(Playing("Sound_playarea") && Shown("helpObj"));
    }

    [Fact]
    public void HelpContinueHidesItForGood()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager Help_ContinueBtnClicked");
        Assert.False(Shown("helpObj"));
        // Host.Start is called directly instead of Start, so the same saved-values file stays in
        // use and the saved help choice must survive the restart.
        Host.Start(Scenes.Play, 1);
        Do("wait 0.1");
        Assert.False(Shown("helpObj"));
    }

    [Fact]
    public void TutorialStepsToTheLastAndItsContinueSavesHelp()
    {
        Start(Scenes.Play);
        // The 0.3 s wait lets step one's fill finish, which is why fillAmount is expected to reach
        // 1.
        Do("wait 0.1", "Tutorial Nextbtn", "wait 0.3");
        Assert.True(!Shown("TutorialImage0") && Shown("TutorialImage1") && Shown("nextbtn"));
        Assert.True(Get<Image>("TutorialImage1").fillAmount >= 1);
        // Four more presses take the tutorial from step one to step five, where next is hidden and
        // continue is shown.
        Do("Tutorial Nextbtn", "Tutorial Nextbtn", "Tutorial Nextbtn", "Tutorial Nextbtn");
        Assert.True(Shown("TutorialImage5") && Shown("cameratutorial") && Shown("contnubtn") && !Shown("nextbtn"));
        Do("Tutorial continuebtn");
        // Continue on the last step saves Help as 1.
        Assert.Equal(1, GameEnums.Help);
    }

    [Fact]
    public void TutorialEarlyContinueSavesNothingAndResumesAtStepOne()
    {
        Start(Scenes.Play);
        // Continue after only two presses hides the tutorial, and Help stays 0.
        Do("wait 0.1", "Tutorial Nextbtn", "Tutorial Nextbtn", "Tutorial continuebtn");
        Assert.False(Shown("Tutorial"));
        Assert.Equal(0, GameEnums.Help);
        // Showing the tutorial again starts it back at step one with next available.
        Do("Tutorial SetActive true");
        Assert.True(Shown("TutorialImage1") && Shown("nextbtn"));
    }

    [Fact]
    public void PauseShowsThePageAndStopsTimeTwoSecondsLater()
    {
        Start(Scenes.Play);
        // At 1.9 s after the press the page is up but time still runs, and by 2.1 s timeScale is
        // 0.
        Do("wait 0.1", "GameManager PausebtnClicked", "wait 1.9");
        Assert.True(Shown("pausePage") && Time.timeScale == 1);
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MirrorTogglesImageAndTruckMirrorCamera()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager MirrorBtnClicked");
        Assert.True(Shown("mirrorImageobj") && Shown("MirrorCamera"));
        Do("GameManager MirrorBtnClicked");
        Assert.False(Shown("mirrorImageobj") || Shown("MirrorCamera"));
    }

    [Fact]
    public void OrbitImageFadesInThenOut()
    {
        Start(Scenes.Play);
        // At 1.6 s the image is fully opaque to three decimals, and 1.5 s later it is fully
        // transparent again.
        Do("wait 0.1", "GameManager OrbitDegreesImageActive", "wait 1.6");
        Assert.Equal(1, Get<Image>("OrbitcameraImg").color.a, 3);
        Do("wait 1.5");
        Assert.Equal(0, Get<Image>("OrbitcameraImg").color.a, 3);
    }

    [Fact]
    public void ControlsShowAndHide()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager EnableControls");
        Assert.True(Shown("ControlsObj"));
        Do("GameManager DisableControls");
        Assert.False(Shown("ControlsObj"));
    }

    [Fact]
    public void TimerRunsOutThenTheVideoGivesSixtySeconds()
    {
        Start(Scenes.Play);
        // One second in the timer reads 01:29, and 89.1 s more (90.1 s in all) runs it out.
        Do("wait 1");
        Assert.Equal("01:29", Get<Text>("timerText").text);
        Do("wait 89.1");
        Assert.True(Shown("prelFObj") && TruckHeld);
        // The video reward hides the offer, frees the truck and, half a second later, shows 00:59.
        Do("GameManager WatchVideoToContinueSuccessEvent", "wait 0.5");
        Assert.False(Shown("prelFObj") || TruckHeld);
        Assert.Equal("00:59", Get<Text>("timerText").text);
    }

    /// <summary>
    /// Each trigger name is paired with the panel it must open.
    /// </summary>
    [Theory]
    [InlineData("PetrolPumptrigger", "NoFuelObj")]
    [InlineData("RestaurantTrigger", "restaurantObj")]
    [InlineData("HotelTrigger", "HotelObj")]
    [InlineData("PoliceCheckingTrigger", "policeCheckingObj")]
    public void RouteStopShowsItsPanelAndHoldsTheTruckThreeSeconds(string trigger, string panel)
    {
        Start(Scenes.Play);
        // The trigger event is sent to the truck clone, naming the trigger object it entered.
        Do("wait 0.1", "Truck1(Clone) OnTriggerEnter " + trigger, "wait 0.2");
        // While the panel is up the truck is held kinematic and its engine is off.
        Assert.True(Shown(panel) && TruckHeld);
        Assert.False(GameManager.instance.myTruckController.engineRunning);
        Do("wait 3");
        // Three seconds later the truck is free and the trigger object is hidden.
        Assert.False(TruckHeld || Shown(trigger));
    }

    [Fact]
    public void NextMapTriggerShowsLoadingThenTheSecondSection()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "Truck1(Clone) OnTriggerEnter LoadNextMapTrigger", "wait 0.5");
        // Half a second after the trigger, loading is shown, Map2 and RouteMap2 replace Map1 and
        // RouteMap1, and 5 s later loading is gone.
        Assert.True(Shown("loadingMapObj") && Shown("Map2") && !Shown("Map1") && Shown("RouteMap2") && !Shown("RouteMap1"));
        Do("wait 5");
        Assert.False(Shown("loadingMapObj"));
    }

    [Fact]
    public void ParkingShowsItsPromptAndFinishLoadsLevelComplete()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "Truck1(Clone) OnTriggerEnter ParkingPrompt", "wait 0.2");
        Assert.True(Shown("parkingPrompt"));
        // Host.ended is still null 0.9 s after the finish and holds "0_LevelComplete" by 1.1 s.
        Do("Truck1(Clone) OnTriggerEnter FinishTrigger", "wait 0.9");
        Assert.Null(Host.ended);
        Do("wait 0.2");
        Assert.Equal("0_LevelComplete", Host.ended);
    }

    [Fact]
    public void RainTriggerBringsRainAndOffEndsIt()
    {
        Start(Scenes.Play);
        var game = GameManager.instance;
        Do("wait 0.1", "Truck1(Clone) OnTriggerEnter RainTrigger");
        Assert.True(Shown("rainEffect") && Playing("Sound_Rain"));
        Assert.Same(game.cloudy_skybox, RenderSettings.skybox);
        // The skybox, fog, ambient light and background tree material all take the game's rain
        // values.
        Assert.Equal((game.raining_FogColor, game.raining_LightCOlor, game.bgtreesMat_color), (RenderSettings.fogColor, RenderSettings.ambientLight, game.bgTreesMat.color));
        Do("GameManager RainEffectOff");
        Assert.False(Shown("rainEffect") || Playing("Sound_Rain"));
        // Turning rain off stops its sound, while the play-area sound keeps playing.
        Assert.True(Playing("Sound_playarea"));
    }

    [Fact]
    public void HornSoundsAndWipersToggle()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager HornbtnClicked", "GameManager WipersBtnClicked");
        // The horn plays once, and the wipers button toggles both the wiper animator and its sound
        // on and then off.
        Assert.True(Playing("horn_sound") && Get<Animator>("wipersObj").enabled && Playing("sound_Wipers"));
        Do("GameManager WipersBtnClicked");
        Assert.False(Get<Animator>("wipersObj").enabled || Playing("sound_Wipers"));
    }

    [Fact]
    public void EmptyTankPromptsARefillThatFillsTo62()
    {
        Start(Scenes.Play);
        // One second of autopilot is expected to lower the fuel bar to between 56 and 58.
        Do("wait 1.1", "GameManager EnableControls", "AutoAcceleration AutoPilotBtnClicked", "wait 1");
        Assert.InRange(Get<Slider>("fuelFillBar").value, 56, 58);
        Do("wait 12");
        // Twelve more seconds empty the tank, which opens the no-fuel panel with the truck held
        // and a refill cost of $100.
        Assert.True(Shown("NoFuelObj") && TruckHeld);
        Assert.Equal("$100", Get<Text>("fuelCostText").text);
        // The first click turns autopilot off, and cancel then frees the truck within 2.1 s.
        Do("AutoAcceleration AutoPilotBtnClicked", "FuelManager CancelBtnClicked", "wait 2.1");
        Assert.False(Shown("NoFuelObj") || TruckHeld);
        Do("NoFuelObj SetActive true", "FuelManager FillFuel_yesBtnClicked", "wait 10.5");
        // After 10.5 s of filling, the bar and the truck's tank both stand at 62 and the close
        // button shows.
        Assert.True(Shown("tankFulltext") && Shown("closeBtn") && Get<Slider>("FuelFillingImg").value == 62);
        Assert.Equal(62, GameManager.instance.myTruckController.fuelTank);
        Do("FuelManager FillFuel_CloseBtnClicked");
        Assert.False(Shown("NoFuelObj") || Shown("closeBtn"));
        // Closing hides the panel and resets the fill bar to 0.
        Assert.Equal(0, Get<Slider>("FuelFillingImg").value);
    }

    [Fact]
    public void FifthHitStopsTheTimerAndRepairFreesTheTruck()
    {
        Start(Scenes.Play);
        Do("wait 0.1");
        // Four barrier hits leave the damage slider at 2 with the timer still running.
        for (int i = 0; i < 4; i++) Do("Truck1(Clone) OnCollisionEnter Barrier");
        Assert.Equal(2, Get<Slider>("damageSlider").value);
        Assert.True(LevelManager.instance.startTimer);
        // The fifth hit stops the timer, yet at 0.9 s the damage panel is still hidden.
        Do("Truck1(Clone) OnCollisionEnter Barrier", "wait 0.9");
        Assert.False(LevelManager.instance.startTimer || Shown("damageObj"));
        Do("wait 0.2");
        // By 1.1 s the damage prompt shows and the truck is held.
        Assert.True(Shown("damage_PromptObj") && TruckHeld);
        Do("DamageController Damage_ContinueBtnclicked", "wait 6.8");
        // 6.8 s of repair brings the repair slider to at least 10 and shows the Okay button.
        Assert.True(Get<Slider>("repairSlider").value >= 10 && Shown("OkayBtn"));
        Do("DamageController Damage_OkaybtnClicked", "wait 0.6");
        Assert.False(Shown("damageObj") || TruckHeld);
        // Okay frees the truck, restarts the timer and sets the damage slider back to 10.
        Assert.True(LevelManager.instance.startTimer && Get<Slider>("damageSlider").value == 10);
        Do("DamageController CancelBtnClicked");
        // Cancel ends the level, naming "0_LevelFail".
        Assert.Equal("0_LevelFail", Host.ended);
    }

    [Fact]
    public void HotelSleepIsPaidFillsTheBarThenCloseResets()
    {
        // Saved values start with 50 coins.
        Start(Scenes.Play, prefs: "coins 50");
        Do("wait 0.1", "HotelObj SetActive true");
        // The cost text is read with its leading "$" dropped, and the price must be one of 20, 35
        // or 50.
        int price = int.Parse(Get<Text>("HotelRoomCosttext").text.Substring(1));
        Assert.Contains(price, new[] { 20, 35, 50 });
        Do("HotelObj TakeSleepBtnClicked", "wait 11.2");
        // After 11.2 s of sleep the price has been taken from the coins and the bar stands at 100.
        Assert.Equal(50 - price, GameEnums.TotalCoins);
        Assert.True(Get<Slider>("sleepFillBar").value == 100 && Shown("HotelCloseBtn"));
        Do("HotelObj CloseBtnClicked");
        Assert.False(Shown("HotelObj"));
        Assert.Equal(0, Get<Slider>("sleepFillBar").value);
        // 19 coins is below even the lowest price of 20, so taking a room shows no sleeping panel
        // and spends nothing.
        GameEnums.TotalCoins = 19;
        Do("HotelObj SetActive true", "HotelObj TakeSleepBtnClicked");
        Assert.False(Shown("HotelSleeping"));
        Assert.Equal(19, GameEnums.TotalCoins);
        Do("HotelObj CancelBtnClicked");
        Assert.False(Shown("HotelObj"));
    }

    [Fact]
    public void AutopilotDrivesTheTruckAndOffHoldsItsLimitAtZero()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager EnableControls", "AutoAcceleration AutoPilotBtnClicked", "wait 1");
        var truck = GameManager.instance.myTruckController;
        // Autopilot colours its button green, burns fuel from 62 and moves the truck past z 20
        // within one second.
        Assert.Equal(Color.green, Get<Image>("AutoPilotBtn").color);
        Assert.True(truck.fuelTank < 62 && truck.transform.position.z > 20);
        Do("AutoAcceleration AutoPilotBtnClicked", "wait 0.1");
        Assert.Equal(Color.white, Get<Image>("AutoPilotBtn").color);
        // Turning autopilot off whitens the button and sets the speed limit to 0.
        Assert.Equal(0, truck.maxspeed);
    }

    [Fact]
    public void AutopilotLimitStaysBetweenMinimumAndTopSpeed()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "GameManager EnableControls", "AutoAcceleration AutoPilotBtnClicked", "AutoAcceleration DecreaseSpeed");
        // One decrease right after autopilot starts gives 60, the lowest limit this test expects.
        Assert.Equal(60, GameManager.instance.myTruckController.maxspeed);
        for (int i = 0; i < 12; i++) Do("AutoAcceleration IncreaseSpeed");
        // Twelve increases stop at 110, and the speed text shows the limit over "KM/H" on a new
        // line.
        Assert.Equal(110, GameManager.instance.myTruckController.maxspeed);
        Assert.Equal("110\n KM/H", Get<Text>("speedtext").text);
    }

    [Fact]
    public void TrailerIsLooseUntilTheHitchAttachesIt()
    {
        Start(Scenes.Play);
        Do("wait 1.2");
        var truck = GameManager.instance.myTruck;
        var trailer = Get("Trailer1(Clone)");
        var joint = trailer.GetComponent<ConfigurableJoint>();
        // Before hitching, the trailer script is disabled and the wheel colliders and lights are
        // hidden.
        Assert.False(trailer.GetComponent<RCC_TruckTrailer>().enabled || Shown("WheelColliders") || Shown("Lights"));
        Do("Trailer1(Clone) OnTriggerEnter Hitch");
        Assert.True(Playing("sound_trailerAttach") && Shown("tintBg"));
        // The hitch trigger parents the trailer to the truck and places it at (1000, 0, 2).
        Assert.Same(truck.transform, trailer.transform.parent);
        Assert.Equal(new Vector3(1000, 0, 2), trailer.transform.position);
        Do("wait 1.1");
        // After 1.1 s the joint links to the truck's rigidbody, the wheels and lights are on, the
        // arrow is hidden, and the trailer and cargo are no longer kinematic.
        Assert.Same(truck.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.True(Shown("Wheel0") && Get<RCC_WheelCollider>("Wheel1").enabled && Shown("Lights") && !Shown("Arrow"));
        Assert.False(trailer.GetComponent<Rigidbody>().isKinematic || Get<Rigidbody>("Cargo0").isKinematic);
        var config = truck.GetComponent<RCC_CameraConfig>();
        // The truck camera is switched to manual with distance 100 and height 25, and its child is
        // moved to the attached-view anchor.
        Assert.Equal((false, 100f, 25f), (config.automatic, config.distance, config.height));
        Assert.Equal(Get("CamPosAfterTrailerAttached").transform.position, Get("RCCCamera").transform.GetChild(0).position);
        Do("Trailer1(Clone) DetachTrailer");
        // Detaching clears the parent and the joint and makes the trailer kinematic again.
        Assert.True(trailer.transform.parent == null && joint.connectedBody == null && trailer.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TrailerMovesTheCameraAndKeepsItsCargo()
    {
        Start(Scenes.Play);
        // The first child of RCCCamera is the transform that the camera commands move onto the
        // named anchors.
        var camera = Get("RCCCamera").transform.GetChild(0);
        Do("wait 0.1", "Trailer1(Clone) CamPosForDriverView");
        Assert.Equal(Get("CamPosForDriverView").transform.position, camera.position);
        Do("Trailer1(Clone) SetCameraThirdPos");
        Assert.Equal(Get("CamThirdPos").transform.position, camera.position);
        Do("Trailer1(Clone) SaveGoodsPosition");
        Get("Cargo0").transform.localPosition = new Vector3(3, 0, 0);
        // Reset returns the cargo from its displaced (3, 0, 0) to the saved (0, 1.5, 0), and
        // unfreezing makes it non-kinematic.
        Do("Trailer1(Clone) ResetGoodsPosition", "Trailer1(Clone) UnFreezGoodsValues");
        Assert.Equal(new Vector3(0, 1.5f, 0), Get("Cargo0").transform.localPosition);
        Assert.False(Get<Rigidbody>("Cargo1").isKinematic);
        Do("Trailer1(Clone) FreezGoodsValues");
        Assert.True(Get<Rigidbody>("Cargo1").isKinematic);
    }

    [Fact]
    public void SignalsTurnGreenOnePoleAtATime()
    {
        Start(Scenes.Play);
        // Builds a four-letter string in which pole p gives "G" when its Light2 renderer holds the
        // junction's green material, otherwise "r".
        string Greens() => string.Concat(Enumerable.Range(0, 4).Select(p =>
            Get<Renderer>("Signal" + p + "_Light2").material == TrafficSignalJunction.instance.greenSignalMat ? "G" : "r"));
        Do("wait 1.1");
        Assert.Equal("Grrr", Greens());
        // Every 5 s the green light moves on to the next pole, and after the fourth it wraps back
        // to the first.
        foreach (string expected in new[] { "rGrr", "rrGr", "rrrG", "Grrr" })
        {
            Do("wait 5");
            Assert.Equal(expected, Greens());
        }
    }

    [Fact]
    public void IndicatorBlinksWithItsSoundUntilHidden()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "Indicator SetActive true");
        // On activation the indicator image starts disabled and its sound plays, and by 0.4 s the
        // image is enabled.
        Assert.True(!Get<Image>("Indicator").enabled && Playing("indicator_sound"));
        Do("wait 0.4");
        Assert.True(Get<Image>("Indicator").enabled);
        Do("wait 0.35", "Indicator SetActive false");
        // At 0.75 s hiding the indicator disables the image and stops the sound.
        Assert.False(Get<Image>("Indicator").enabled || Playing("indicator_sound"));
    }

    [Fact]
    public void GearShowsDriveOrReverse()
    {
        Start(Scenes.Play);
        Do("wait 0.1", "Gear Gear_R");
        // Each gear command shows its own marker and hides the other.
        Assert.True(Shown("gearR") && !Shown("gearD"));
        Do("Gear Gear_D");
        Assert.True(Shown("gearD") && !Shown("gearR"));
    }

    [Fact]
    public void MinimapFollowsTheTruckFromHalfASecond()
    {
        Start(Scenes.Play);
        Do("wait 0.4");
        // At 0.4 s the minimap camera is still at (0, 100, 0), and by 0.6 s it sits over the truck
        // at (1000, 100, 10), tilted 45 degrees.
        Assert.Equal(new Vector3(0, 100, 0), Get("MinimapCamera").transform.position);
        Do("wait 0.2");
        Assert.Equal(new Vector3(1000, 100, 10), Get("MinimapCamera").transform.position);
        Assert.Equal(45, Get("MinimapCamera").transform.eulerAngles.x, 3);
    }

    [Fact]
    public void ButtonPunchesUnlessOneRunsAndFills()
    {
        Start(Scenes.Play);
        var button = Get("HornBtn").transform;
        Do("wait 0.1", "HornBtn OnPointerDown", "wait 0.1");
        // A pointer press punches the scale above 1 within 0.1 s.
        Assert.True(button.localScale.y > 1);
        Do("HornBtn OnPointerDown", "wait 0.2");
        // A second press while the punch runs adds none, and 0.3 s after the first press the scale
        // is back to exactly 1.
        Assert.Equal(1, button.localScale.y);
        // With raycastTarget off, a press leaves the scale at 1.
        Get<Image>("HornBtn").raycastTarget = false;
        Do("HornBtn OnPointerDown", "wait 0.1");
        Assert.Equal(1, button.localScale.y);
        // Half a second into the fill command, fillAmount is expected between 0.4 and 0.6.
        Do("HornBtn FillEffect 0 1 1 0 linear", "wait 0.5");
        Assert.InRange(Get<Image>("HornBtn").fillAmount, 0.4f, 0.6f);
    }

    [Fact]
    public void InspectorHelpUnlocks()
    {
        Start(Scenes.Play);
        Do("InspectorHelp Unlock");
        // Unlock clears Locked.
        Assert.False(Get<CFX_InspectorHelp>("InspectorHelp").Locked);
    }
}
