/*
 * Boots a fresh install to the main menu and checks that the data files were copied under Edition,
 * that default preferences were written and that name entry opens. It then restarts to confirm
 * that an existing subtitles file is kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void FirstRunCopiesTheDataFilesAndOpensNameEntryInTheMainMenu() {
		BootToMainMenu();
		Assert.Equal("main_menu", Application.loadedLevelName);
		foreach (var file in new[] { "PlayerPreferences.xml", "savegame.xml", "subtitles.xml" }) Assert.True(File.Exists(Edition + file), file);
		Assert.Equal("1", TAMCXML.GetPrefs("FullscreenOn"));
		Assert.True(TAMCXML.HasKey("Player4Name"));
		Assert.True(GameObject.Find("PlayerEnterDialog").activeSelf);
		Assert.Equal("player1", GameObject.Find("PlayerNameInput").GetComponent<UnityEngine.UI.InputField>().text);

		// The appended marker must survive the restart, which shows the copy does not overwrite an
		// existing file.
		File.AppendAllText(Edition + "subtitles.xml", "<!-- kept -->");
		Restart();
		BootToMainMenu();
		Assert.EndsWith("<!-- kept -->", File.ReadAllText(Edition + "subtitles.xml"));
	}
}
