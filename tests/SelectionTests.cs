/*
 * These xUnit tests open the truck-select or car-select scene through Start, optionally with saved
 * preference values. They drive the scene with command strings that either wait some seconds or
 * name a handler and a method, sometimes with an argument. They then check scene objects, which
 * objects are shown, and the saved game values in GameEnums and GameManager. Several tests read
 * the saved coins and unlocked-vehicle strings after a purchase, so each case depends on the prefs
 * passed to Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : HostTest
{
    [Fact]
    public void TruckSelectMovesCameraAndPriceToEachTruck()
    {
        Start(Scenes.TruckSelect);
        Do("wait 1.5");
        // After the opening wait, the first truck is current, with price text "0" and the select
        // button rather than the buy button.
        Assert.Equal(0, Get("TopBar").transform.position.x, 3);
        Assert.Equal("0", Get<Text>("truckPriceText").text);
        Assert.True(Shown("selectBtn") && !Shown("buyBtn"));
        Do("UpgradeHandler nextBtnClicked", "wait 1.5");
        // Camera position x and yaw are compared to CameraPos1 to three decimal places, so the
        // move must be finished within the 1.5 second wait.
        Transform camera = Get("Camera").transform, point = Get("CameraPos1").transform;
        Assert.Equal(point.position.x, camera.position.x, 3);
        Assert.Equal(point.eulerAngles.y, camera.eulerAngles.y, 3);
        Assert.Equal("500", Get<Text>("truckPriceText").text);
        Assert.True(Shown("buyBtn") && !Shown("selectBtn"));
    }

    [Fact]
    public void TruckSelectStopsAtFirstAndLastTruck()
    {
        Start(Scenes.TruckSelect);
        Do("wait 0.1", "UpgradeHandler PrevbtnClicked");
        // Prev on the first truck leaves the index at 0, and three Next clicks stop at 2, so the
        // index stays within 0 to 2.
        Assert.Equal(0, UpgradeHandler.truckIndex);
        Do("UpgradeHandler nextBtnClicked", "UpgradeHandler nextBtnClicked", "UpgradeHandler nextBtnClicked");
        Assert.Equal(2, UpgradeHandler.truckIndex);
    }

    [Theory]
    [InlineData(500, 0, "110000000000000")]
    [InlineData(499, 499, "100000000000000")]
    public void TruckBuyTakesThePriceOnlyWithEnoughCoins(int coins, int left, string owned)
    {
        Start(Scenes.TruckSelect, prefs: "coins " + coins);
        Do("wait 0.1", "UpgradeHandler nextBtnClicked", "UpgradeHandler BuyBtnClick 1", "UpgradeHandler UnlockAlltrucksBtnClicked");
        Assert.Equal((left, owned), (GameEnums.TotalCoins, GameEnums.VehiclesUnlocked));
        Assert.Equal(coins >= 500, Shown("selectBtn"));
    }

    [Fact]
    public void TruckSelectSpawnsTheChosenTruck()
    {
        // The owned string marks trucks 0 to 2 as owned, so two Next clicks reach truck 2 and
        // selecting it spawns that truck.
        Start(Scenes.TruckSelect, prefs: "vehicle 111000000000000");
        Do("wait 0.1", "UpgradeHandler nextBtnClicked", "UpgradeHandler nextBtnClicked", "UpgradeHandler SelectBtnClicked", "wait 2");
        Assert.Equal("Truck2(Clone)", GameManager.instance.myTruck.name);
        Assert.Equal(2, GameEnums.selectedTruck);
    }

    [Fact]
    public void TruckSelectStoreOpensAndClosesAndBackLoadsMenu()
    {
        Start(Scenes.TruckSelect);
        Do("wait 0.1", "UpgradeHandler StoreBtnClicked");
        Assert.True(Shown("StorePage"));
        Do("UpgradeHandler Store_BackBtnClicked");
        Assert.False(Shown("StorePage"));
        // The back button leaves for the menu scene only after a delay, hence the 2.1 second wait.
        Do("UpgradeHandler Upgrade_BackBtnClicked", "wait 2.1");
        Assert.Equal("0_MenuScene", Host.ended);
    }

    [Fact]
    public void CarSelectOpensOnLastBoughtCarAndBrowses()
    {
        // Cars 0 and 2 are owned, and 100 coins is below car 1's cost of 500.
        Start(Scenes.CarSelect, prefs: "vehicle 101000000000000,latestlevelunlocked 2,coins 100");
        Do("wait 0.1", "CarSelectionHandler NextBtnClicked");
        Assert.True(Shown("Car2") && Shown("selectBtn"));
        Assert.Equal("1000", Get<Text>("carCostText").text);
        // The failed buy of car 1 keeps the coins at 100, leaves the owned string unchanged and
        // keeps the buy button shown.
        Do("CarSelectionHandler PrevBtnClicked", "CarSelectionHandler BuyBtnClick 1");
        Assert.True(Shown("Car1") && !Shown("Car2") && Shown("buyBtn"));
        Assert.Equal(("500", 100, "101000000000000"), (Get<Text>("carCostText").text, GameEnums.TotalCoins, GameEnums.VehiclesUnlocked));
        // The second Prev is on car 0 already, so car 0 stays shown.
        Do("CarSelectionHandler PrevBtnClicked", "CarSelectionHandler PrevBtnClicked");
        Assert.True(Shown("Car0") && !Shown("Car1"));
    }

    [Fact]
    public void CarSelectSpawnsTheChosenCarAndBackLoadsLevelSelection()
    {
        Start(Scenes.CarSelect, prefs: "vehicle 101000000000000,latestlevelunlocked 2");
        Do("wait 0.1", "CarSelectionHandler SelectBtnClicked", "wait 2");
        Assert.Equal("Truck2(Clone)", GameManager.instance.myTruck.name);
        // This second Start uses no prefs.
        Start(Scenes.CarSelect);
        Do("wait 0.1", "CarSelectionHandler BackBtnClicked", "wait 1.1");
        Assert.Equal("0_LevelSelection", Host.ended);
    }

    [Theory]
    [InlineData("100000000000000", true)]
    [InlineData("110000000000000", false)]
    public void CarSelectForcesCarOneAtThreeLevels(string owned, bool forced)
    {
        // At 3 levels with only car 0 owned, car 1 is shown by 0.9 seconds. The force-purchase
        // object appears only between 0.9 and 1.1 seconds.
        Start(Scenes.CarSelect, prefs: "levels 3,coins 600,vehicle " + owned);
        Do("wait 0.9");
        Assert.Equal(forced, Shown("Car1"));
        Assert.False(Shown("forcePurchaseObj"));
        Do("wait 0.2");
        Assert.Equal(forced, Shown("forcePurchaseObj"));
        if (!forced) return;
        // Buying car 1 for 500 from 600 coins leaves 100 and closes the forced offer.
        Do("CarSelectionHandler BuyBtnClick 1");
        Assert.False(Shown("forcePurchaseObj"));
        Assert.Equal(100, GameEnums.TotalCoins);
    }

    [Theory]
    [InlineData("111111111111111", 15, false, false, false, false)]
    [InlineData("111111111111111", 2, false, true, false, true)]
    [InlineData("100000000000000", 15, false, false, true, true)]
    [InlineData("100000000000000", 2, true, true, true, true)]
    public void StorePageHidesWhatIsAllUnlockedAndSlidesIn(string owned, int levels, bool ads, bool allLevels, bool allCars, bool all)
    {
        Start(Scenes.TruckSelect, prefs: $"vehicle {owned},levels {levels}");
        Do("wait 0.1", "UpgradeHandler StoreBtnClicked");
        // The panel starts at x -1500 and reaches 0 within 1.1 seconds.
        Assert.Equal(-1500, Get("StorePanel").transform.position.x, 3);
        Do("wait 1.1");
        Assert.Equal(0, Get("StorePanel").transform.position.x, 3);
        var buttons = new[] { "noAdsBtn", "unlockAllLevelsBtn", "unlockAllCarsBtn", "unlockAllBtn" };
        Assert.Equal(new[] { ads, allLevels, allCars, all }, buttons.Select(b => Shown("Store_" + b)));
        Do("StorePage BackBtnclicked");
        Assert.False(Shown("StorePage"));
    }

    [Fact]
    public void SavedValuesOutlastTheProgram()
    {
        Start(Scenes.TruckSelect);
        (GameEnums.TotalCoins, GameEnums.VehiclesUnlocked, GameEnums.LevelsUnlocked, GameEnums.Help) = (250, "110000000000000", 4, 1);
        // Assigning the path its own value sits between the write and the read, so all four values
        // must come back unchanged after it.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal((250, "110000000000000", 4, 1), (GameEnums.TotalCoins, GameEnums.VehiclesUnlocked, GameEnums.LevelsUnlocked, GameEnums.Help));
    }
}
