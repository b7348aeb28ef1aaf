/*
 * Checks persistence and data: favourites and the tutorial flag saved by Global.Configuration.Save
 * survive a fresh load, and the translation tables hold every key that the plant, enemy and
 * tutorial screens read, with rating strings in their fixed shapes.
 */
using System.Linq;
using Xunit;

public class SettingsAndDataTests
{
	[Fact]
	public void SavedFavouritesAndTutorialSettingComeBackOnTheNextLoad()
	{
		// Cleared settings must start with the tutorial on.
		App.Fresh(clearSettings: true);
		Assert.True(Global.Configuration.ShowTutorial);
		Global.Configuration.FavsPlants[25] = true;
		Global.Configuration.FavsEnemies[15] = true;
		Global.Configuration.ShowTutorial = false;
		Global.Configuration.Save();

		App.Fresh();
		// Scanning indices 0 to 25 shows that slot 25 is the only favourite plant, and that the
		// array holds at least 26 slots.
		Assert.Equal(new[] { 25 }, Enumerable.Range(0, 26).Where(plant => Global.Configuration.FavsPlants[plant]));
		Assert.Equal(new[] { 15 }, Enumerable.Range(0, 16).Where(enemy => Global.Configuration.FavsEnemies[enemy]));
		Assert.False(Global.Configuration.ShowTutorial);
	}

	[Fact]
	public void DataGivesEveryPlantAndEnemyTheKeysItsScreensRead()
	{
		App.Fresh();
		string[] plantFields = { "Name", "Scientific", "Family", "Distribution", "Architecture", "Needs", "Flowering", "Resource", "Thorns", "Foliage", "Aromatic", "Cattle", "Apiarian", "Other", "Attributes" };
		string[] enemyFields = { "Group", "Name", "Type", "Order", "Family", "Gender", "Description" };
		Known(plantFields.Select(field => "PlantsScreen.Info.Header." + field).Concat(enemyFields.Select(field => "EnemiesScreen.Info.Header." + field)));
		Known(new[] { "PlantsScreen.Bio.Header.WhiteFly", "PlantsScreen.Bio.Header.Trips", "EnemiesScreen.Bio.Header.Plaga", "EnemiesScreen.Bio.Header.Trade" });
		Known(Enumerable.Range(1, 4).SelectMany(step => new[] { "Header", "Description" }.Select(field => "TutorialScreen.Step0" + step + "." + field)));
		for (int plant = 1; plant <= 25; plant++)
		{
			string key = "Plants." + plant.ToString("D2");
			Known(plantFields.Select(field => key + "." + field));
			// Plants 2, 8 and 14 carry no ratings, so their Bio checks are skipped.
			if (plant != 2 && plant != 8 && plant != 14)
			{
				Assert.Matches("^[0-3]$", TranslationManager.Get(key + ".Bio.WhiteFly"));
				Assert.Matches("^[0-3]$", TranslationManager.Get(key + ".Bio.Trips"));
				// Entomo has one digit from 0 to 3 for each of the 15 enemies.
				Assert.Matches("^[0-3]{15}$", TranslationManager.Get(key + ".Bio.Entomo"));
			}
		}
		for (int enemy = 1; enemy <= 15; enemy++)
		{
			string key = "Enemies." + enemy.ToString("D2");
			Known(enemyFields.Concat(new[] { "Target", "Trade" }).Select(field => key + "." + field));
			// One digit from 0 to 3 for each of the 25 plants, in plant order.
			Assert.Matches("^[0-3]{25}$", TranslationManager.Get(key + ".Plants"));
		}
	}

	private static void Known(System.Collections.Generic.IEnumerable<string> keys)
	{
		foreach (string key in keys)
		{
			// A key counts as missing when Get returns it unchanged.
			Assert.NotEqual(key, TranslationManager.Get(key));
		}
	}
}
