// The quick bar of a match: a weapon dragged from the weapon list onto a slot is saved to "InventorySave" and the next
// match loads it back into that slot. The drag cursor is a scene script of the match (its row is filled elsewhere), so
// the test puts it there.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class QuickBarInventoryTests : GameTest
    {
        static GameManager StartMatch()
        {
            GameManager game = MatchParts.StartMap();
            GameObject.Find("DF2Canvas_Game/pnlHud/InventoryDragCursor").AddComponent<InventoryDragCursor>();
            Engine.Step();
            return game;
        }

        [Fact]
        public void WeaponDroppedOnASlotIsSavedAndLoadedBackInTheNextMatch()
        {
            GameManager game = StartMatch();
            InventoryItem slot = game.allQuickBarSlots.First(s => s.name == "Two"); // the HUD is hidden: Find would miss it
            GunClass gun = GunDefinition.AllActivateGuns().Last();
            Assert.NotEqual(gun.ID, slot.itemID);
            ActiveGuns weaponList = game.GetActiveGuns();
            for (Transform t = weaponList.transform; t != null; t = t.parent) t.gameObject.SetActive(true); // the HUD's weapon list shown
            Engine.Step();
            InventoryItem weapon = weaponList.GetComponentsInChildren<InventoryItem>().First(w => w.itemID == gun.ID);

            var pointer = new PointerEventData(EventSystem.current);
            weapon.OnPointerDown(pointer);
            slot.OnDrop(pointer);
            weapon.OnPointerUp(pointer);
            Assert.Equal(gun.ID, slot.itemID);
            Assert.Single(game.allQuickBarSlots, s => s.itemID == gun.ID);
            Assert.True(PlayerPrefs.HasKey("InventorySave"));

            game = StartMatch();
            Assert.Equal(gun.ID, game.allQuickBarSlots.First(s => s.name == "Two").itemID);
            Assert.Equal(gun.NameStatic, game.invetoryGuns["Two"].ItemName);
        }
    }
}
