/*
 * Drives the app as a user would: App.Launch, App.Relaunch and App.Run act on the scene, and each
 * test then checks which screen roots are active and what their texts show. Each Run string names
 * a component and handler, optionally with a row index after '#' or an argument after a space, or
 * it is a "key", "wait" or "toggle" action. Launch takes an optional settings callback. Favourites
 * and the tutorial toggle only pass their checks if Relaunch carries saved state forward. Two
 * helpers read the live scene: Rows gathers active rows by type name, and Lit counts a rating
 * row's highlighted bars.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the scene the player builds, driven as a user's taps would.
/// </summary>
public class JobTests
{
	[Fact]
	public void LaunchOpensStartWithMusicAndTheTutorialOrTheLogos()
	{
		// ShowTutorial decides which panel opens beside the start screen: the tutorial when true,
		// the logos otherwise, as the second launch with default settings shows.
		GUIManager gui = App.Launch(settings => settings.ShowTutorial = true);
		Assert.True(gui.StartRT.activeSelf);
		Assert.True(Global.Audio.MusicSource.isPlaying);
		Assert.True(gui.TutorialRT.activeSelf);
		Assert.False(gui.LogosRT.activeSelf);

		gui = App.Launch();
		Assert.False(gui.TutorialRT.activeSelf);
		Assert.True(gui.LogosRT.activeSelf);
	}

	[Fact]
	public void TutorialStepsThroughTheDataAndItsToggleSavesItOff()
	{
		GUIManager gui = App.Launch(settings => settings.ShowTutorial = true);
		TutorialScreen tutorial = gui.TutorialRT.GetComponent<TutorialScreen>();
		// The fourth OnButtonNext is the closing tap, so after the loop the tutorial is hidden and
		// the logos take its place.
		for (int step = 1; step <= 4; step++)
		{
			Assert.Equal("Paso " + step, tutorial.TextHeader.text);
			Assert.Equal("Descripción del paso " + step, tutorial.TextDescription.text);
			App.Run("TutorialScreen OnButtonNext");
		}
		Assert.False(gui.TutorialRT.activeSelf);
		Assert.True(gui.LogosRT.activeSelf);

		// Finishing the steps does not save the tutorial off, so a relaunch still shows it; only
		// the toggle followed by a relaunch does.
		Assert.True(App.Relaunch().TutorialRT.activeSelf);
		App.Run("toggle TutorialScreen");
		Assert.False(App.Relaunch().TutorialRT.activeSelf);
	}

	[Fact]
	public void StartMenuOpensEachScreenAndTheExitDialog()
	{
		GUIManager gui = App.Launch();
		App.Run("StartScreen OnButtonPlants");
		Assert.True(gui.PlantsRT.activeSelf);
		Assert.False(gui.StartRT.activeSelf);
		App.Run("PlantsScreen OnButtonBack", "StartScreen OnButtonEnemies");
		Assert.True(gui.EnemiesRT.activeSelf);
		App.Run("EnemiesScreen OnButtonBack", "StartScreen OnButtonAbout");
		Assert.True(gui.AboutRT.activeSelf);
		// Escape on the start screen opens the exit dialog instead of leaving; No hides it, and
		// only Yes sets Engine.QuitRequested.
		App.Run("AboutScreen OnButtonBack", "key Escape");
		Assert.True(gui.StartRT.activeSelf);
		Assert.True(gui.ExitRT.activeSelf);
		App.Run("GUIManager OnButtonExit_No");
		Assert.False(gui.ExitRT.activeSelf);
		App.Run("key Escape", "GUIManager OnButtonExit_Yes");
		Assert.True(Engine.QuitRequested);
	}

	[Theory]
	[InlineData("Plants", "RowPlant", 25, "Planta 25")]
	[InlineData("Enemies", "RowEnemy", 15, "Enemigo 15")]
	public void ListStarsFavouritesAndItsFavouritesViewShowsOnlyThem(string list, string row, int count, string lastName)
	{
		App.Launch();
		App.Run("StartScreen OnButton" + list);
		// Rows are 1-based, so the last one, at position count - 1, carries the list's highest
		// number.
		Assert.Equal(count, Rows(row).Count);
		Assert.Equal(lastName, (string)Rows(row)[count - 1].TextName.text);
		App.Run(row + "#3 OnButtonFav", row + "#5 OnButtonFav");

		App.Relaunch();
		// After a relaunch the favourites view must list exactly the rows starred before, which
		// proves the stars were saved.
		App.Run("StartScreen OnButton" + list, list + "Screen OnButtonFav");
		Assert.Equal(new[] { 3, 5 }, Rows(row).Select(item => (int)item.Index));
		// Without '#' the first active row is targeted, here row 3, and unstarring it in the
		// favourites view removes it at once, leaving only row 5.
		App.Run(row + " OnButtonFav");
		Assert.Equal(new[] { 5 }, Rows(row).Select(item => (int)item.Index));
		App.Run(list + "Screen OnButtonBack");
		Assert.True(GUIManager.Instance.StartRT.activeSelf);
	}

	[Fact]
	public void PlantDetailShowsItsInfoItsRatedEnemiesAndItsGallery()
	{
		App.Launch();
		App.Run("StartScreen OnButtonPlants", "RowPlant#7 OnButtonView");
		PlantScreen plant = (PlantScreen)Program.Find("PlantScreen");
		Assert.Equal("Planta 07", plant.TextName.text);
		Assert.Contains("Familia 07", plant.Info.GetComponent<PlantInfo>().TextDescription.text);

		App.Run("PlantScreen OnButtonEnemies");
		List<RowIndicator> rows = Engine.Active<RowIndicator>();
		// The first two active indicator rows are the whitefly and thrips ratings, so Skip(2)
		// leaves the fifteen enemy rows in order.
		Assert.Equal(Enumerable.Range(1, 15).Select(enemy => "Enemigo " + enemy.ToString("D2")), rows.Skip(2).Select(item => item.TextName.text));
		string ratings = TranslationManager.Get("Plants.07.Bio.WhiteFly") + TranslationManager.Get("Plants.07.Bio.Trips") + TranslationManager.Get("Plants.07.Bio.Entomo");
		// Each row's lit-bar count is one digit, so joining them must rebuild WhiteFly + Trips +
		// Entomo; two single digits plus fifteen give a 17-character string.
		Assert.Equal(ratings, string.Concat(rows.Select(Lit)));
		PlantBio bio = plant.Enemies.GetComponent<PlantBio>();
		Assert.Same(bio.TextParasitoids, bio.Content.GetChild(16));

		// Plant 7's gallery has two images, so the second tap wraps from "02" back to "01".
		App.Run("PlantScreen OnButtonNextImage");
		Assert.Equal("02", plant.CurrentImage.sprite.name);
		App.Run("PlantScreen OnButtonNextImage");
		Assert.Equal("01", plant.CurrentImage.sprite.name);

		// Plant 2 has no rating data, so its enemies tab shows no indicator rows, its next-image
		// button is hidden and the pest text falls back to its fixed message.
		App.Run("key Escape", "RowPlant#2 OnButtonView", "PlantScreen OnButtonEnemies");
		Assert.False(plant.ButtonNextImage.activeSelf);
		Assert.Empty(Engine.Active<RowIndicator>());
		Assert.Contains("Poca presión", bio.TextPlaga.GetComponent<TextMeshProUGUI>().text);
	}

	[Fact]
	public void EnemyDetailShowsItsInfoAndItsRatedPlantsInOrder()
	{
		App.Launch();
		App.Run("StartScreen OnButtonEnemies", "RowEnemy#4 OnButtonView");
		EnemyScreen enemy = (EnemyScreen)Program.Find("EnemyScreen");
		Assert.Contains("Orden 04", enemy.TabInfo.GetComponent<EnemyInfo>().TextDescription.text);

		App.Run("EnemyScreen OnButtonEnemies");
		Assert.Contains("Plaga 04", enemy.TabBio.GetComponent<EnemyBio>().TextDescription.text);
		List<RowIndicator> rows = Engine.Active<RowIndicator>();
		// Unlike the plant detail, an enemy's list has no header rows, only all 25 plants in
		// order.
		Assert.Equal(Enumerable.Range(1, 25).Select(plant => "Planta " + plant.ToString("D2")), rows.Select(item => item.TextName.text));
		Assert.Equal(TranslationManager.Get("Enemies.04.Plants"), string.Concat(rows.Select(Lit)));

		// Enemy 2 has a single image, so its hidden gallery control still holds the square.
		App.Run("key Escape", "RowEnemy#2 OnButtonView");
		Assert.False(enemy.ButtonNextImage.activeSelf);
	}

	[Fact]
	public void RatedRowsOpenTheirEnemyOrPlant()
	{
		GUIManager gui = App.Launch();
		// On a plant's list, indices 1 and 2 are the two header rows, so index 5 opens enemy 3.
		App.Run("StartScreen OnButtonPlants", "RowPlant#7 OnButtonView", "PlantScreen OnButtonEnemies", "RowIndicator#5 OnButtonView");
		Assert.True(gui.EnemyRT.activeSelf);
		Assert.False(gui.PlantRT.activeSelf);
		Assert.Equal("Enemigo 03", ((EnemyScreen)Program.Find("EnemyScreen")).TextName.text);

		// An enemy's list has no header rows, so index 2 opens plant 2 directly.
		App.Run("EnemyScreen OnButtonEnemies", "RowIndicator#2 OnButtonView");
		Assert.True(gui.PlantRT.activeSelf);
		Assert.False(gui.EnemyRT.activeSelf);
		Assert.Equal("Planta 02", ((PlantScreen)Program.Find("PlantScreen")).TextName.text);
	}

	[Fact]
	public void BackRestoresTheSelectionThatTheStackKept()
	{
		App.Launch();
		// The unindexed RowIndicator opens plant 1, and index 3 on its list then opens enemy 1.
		App.Run("StartScreen OnButtonEnemies", "RowEnemy#4 OnButtonView", "EnemyScreen OnButtonEnemies", "RowIndicator OnButtonView");
		App.Run("PlantScreen OnButtonEnemies", "RowIndicator#3 OnButtonView", "GUIManager OnButtonBack");
		Assert.Equal("Planta 01", ((PlantScreen)Program.Find("PlantScreen")).TextName.text);
		// The first Back returns to plant 1 and the second restores enemy 4, both as
		// Global.SelectedEnemy and as the shown name.
		App.Run("GUIManager OnButtonBack");
		Assert.Equal(4, Global.SelectedEnemy);
		Assert.Equal("Enemigo 04", ((EnemyScreen)Program.Find("EnemyScreen")).TextName.text);
	}

	[Fact]
	public void AboutShowsVersionAndTabsOpensLinksAndHidesTheLogosWhileOpen()
	{
		GUIManager gui = App.Launch();
		App.Run("StartScreen OnButtonAbout");
		AboutScreen about = (AboutScreen)Program.Find("AboutScreen");
		Assert.Equal("PlantEN (v" + Application.version + ")", about.TextVersion.text);
		Assert.False(gui.LogosRT.activeSelf);

		// Tabs live as children of Body: child 0 is the main view and child 1 the authors tab.
		App.Run("AboutScreen OnButtonAuthors");
		Assert.True(about.Body.transform.GetChild(1).gameObject.activeSelf);
		// Back inside a tab returns to child 0 and stays on the about screen; only the next Back
		// leaves it.
		App.Run("AboutScreen OnButtonBack");
		Assert.True(gui.AboutRT.activeSelf);
		Assert.True(about.Body.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(about.Body.transform.GetChild(1).gameObject.activeSelf);

		// Only link 4 opens an address; indices 5 and -1 log no OpenURL line.
		App.Run("AboutScreen OnButtonLink 4", "AboutScreen OnButtonLink 5", "AboutScreen OnButtonLink -1");
		Assert.Equal(new[] { "OpenURL http://www.nature-guide.example/gems/" }, Engine.Log.Where(line => line.StartsWith("OpenURL")));
		App.Run("AboutScreen OnButtonBack");
		Assert.True(gui.StartRT.activeSelf);
		Assert.True(gui.LogosRT.activeSelf);
	}

	[Fact]
	public void LogosOpenTheirAddresses()
	{
		App.Launch();
		App.Run("LogosScreen OnButtonLogo 0", "LogosScreen OnButtonLogo 1");
		Assert.Equal(new[] { "OpenURL https://www.sponsor-foundation.example", "OpenURL https://www.regional-agri-institute.example/web" },
			Engine.Log.Where(line => line.StartsWith("OpenURL")));
	}

	[Fact]
	public void SoundPlaysAClipOncePerWindowStartsMutedMusicSilentAndFades()
	{
		App.Launch();
		AudioClip button = AudioManager.Sounds.FX_GUI_Button;
		Global.Audio.PlayOneShot(button);
		App.Run("wait 0.05");
		// This call comes 0.05 s after the first and is not played, so one play is counted.
		Global.Audio.PlayOneShot(button);
		Assert.Equal(1, App.Count("Play FX_GUI_Button"));
		App.Run("wait 0.1");
		// At 0.15 s after the first play the clip plays again, so the blocking window lies between
		// 0.05 and 0.15 s.
		Global.Audio.PlayOneShot(button);
		Assert.Equal(2, App.Count("Play FX_GUI_Button"));

		// Partway through the fade, at 0.35 s, the volume sits between 0.4 and 0.7, and by 1.35 s
		// it has reached 0.
		Global.Audio.FadeOutMusic(0);
		App.Run("wait 0.35");
		Assert.InRange(Global.Audio.MusicSource.volume, 0.4f, 0.7f);
		App.Run("wait 1");
		Assert.Equal(0, Global.Audio.MusicSource.volume);

		// With AllowMusic off, music starts stopped at volume 0, and MuteMusic with argument 0
		// brings it back to 1.
		App.Launch(settings => settings.AllowMusic = false);
		Assert.False(Global.Audio.MusicSource.isPlaying);
		Assert.Equal(0, Global.Audio.MusicSource.volume);
		App.Run("AudioManager MuteMusic 0");
		Assert.Equal(1, Global.Audio.MusicSource.volume);
	}

	private static List<dynamic> Rows(string row)
	{
		// Rows match the exact runtime type name and come back as dynamic, so callers read
		// TextName and Index without a cast.
		return Engine.Active<MonoBehaviour>().Where(item => item.GetType().Name == row).ToList<dynamic>();
	}

	/// <summary>
	/// How many of the row's bars are lit.
	/// </summary>
	private static int Lit(RowIndicator row)
	{
		// A bar counts as lit only when its colour equals the skin's Active colour.
		return row.Content.GetComponentsInChildren<Image>().Count(bar => bar.color.Equals(AppSkin.Instance.Active));
	}
}
