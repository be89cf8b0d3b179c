using System.Linq;
using UnityEngine;
using Xunit;

public class ExplorationTests : GameTest {
	[Fact]
	public void EnteringASceneBuildsTheHudWithTheSavedInventoryAndSavesThePosition() {
		NewProfile();
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_shank";
		Enter("drivein_woods");
		Assert.Equal("drivein_woods", TAMCXML.SaveGameXML().Root.Element("location").Element("position").Value);
		var slot = GameObject.FindGameObjectsWithTag("Slot").Single(s => s.GetComponent<Slot>().slotNumber == 1);
		Assert.Equal("item_shank", slot.transform.GetChild(0).name);
		Assert.Equal("item_shank", InventoryManager.current.slotContent[1]);
	}
}
