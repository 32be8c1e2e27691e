// The quick bar of a match: a weapon dragged from the HUD's weapon list onto a slot is saved to "InventorySave" and the
// next match loads it back into that slot, where a tap selects it and a drop still places a weapon.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuickBarInventoryTests : GameTest
    {
        const string Weapons = "DF2Canvas_Game/pnlHud/pnlWeapons/spnlWeaponsContainer/spnlWeapons/", Slot = "DF2Canvas_Game/pnlHud/pnlQuickBar/Two",
            Slot3 = "DF2Canvas_Game/pnlHud/pnlQuickBar/Three", First = "DF2Canvas_Game/pnlHud/pnlQuickBar/First";

        [Fact]
        public void WeaponDroppedOnASlotIsSavedAndLoadedBackInTheNextMatch()
        {
            GameManager game = Player.Deathmatch();
            Assert.NotEqual("Guns/Uzi", GameObject.Find(Slot).GetComponent<InventoryItem>().Icon);
            Run("call GameManager.WeaponsFromHud"); // the weapon list shown
            Run("call InventoryItem.OnPointerDown@" + Weapons + "Uzi 300,300");
            Run("call InventoryItem.OnDrop@" + Slot + " 500,100");
            Run("call InventoryItem.OnPointerUp@" + Weapons + "Uzi 500,100");
            Assert.Equal(38, GameObject.Find(Slot).GetComponent<InventoryItem>().itemID); // the Uzi
            Assert.Single(game.allQuickBarSlots, s => s.itemID == 38);
            Assert.True(PlayerPrefs.HasKey("InventorySave"));

            game = Player.Deathmatch();
            Assert.Equal(38, GameObject.Find(Slot).GetComponent<InventoryItem>().itemID);
            Assert.Equal("Uzi", game.invetoryGuns["Two"].ItemName);
            Assert.NotEqual(38, game.GunSelected.ID);
            Run("call InventoryItem.OnPointerClick@" + Slot + " 500,100"); // a tap on the slot takes its gun
            Assert.Equal(38, game.GunSelected.ID);

            Run("call GameManager.WeaponsFromHud"); // and a drop on another slot moves it there
            Run("call InventoryItem.OnPointerDown@" + Weapons + "Uzi 300,300");
            Run("call InventoryItem.OnDrop@" + Slot3 + " 600,100");
            Run("call InventoryItem.OnPointerUp@" + Weapons + "Uzi 600,100");
            Assert.Equal(38, GameObject.Find(Slot3).GetComponent<InventoryItem>().itemID);
            Assert.Equal(-1, GameObject.Find(Slot).GetComponent<InventoryItem>().itemID);

            Run("call InventoryItem.OnPointerDown@" + Slot3 + " 600,100"); // a slot dropped back on itself keeps its gun
            Run("call InventoryItem.OnDrop@" + Slot3 + " 600,100");
            Run("call InventoryItem.OnPointerUp@" + Slot3 + " 600,100");
            Assert.Equal(38, GameObject.Find(Slot3).GetComponent<InventoryItem>().itemID);
            int first = GameObject.Find(First).GetComponent<InventoryItem>().itemID;
            Run("call InventoryItem.OnPointerDown@" + Slot + " 500,100"); // and an empty slot dropped on another moves nothing
            Run("call InventoryItem.OnDrop@" + First + " 400,100");
            Run("call InventoryItem.OnPointerUp@" + Slot + " 400,100");
            Assert.Equal(38, GameObject.Find(Slot3).GetComponent<InventoryItem>().itemID);
            Assert.Equal(first, GameObject.Find(First).GetComponent<InventoryItem>().itemID);
        }
    }
}
