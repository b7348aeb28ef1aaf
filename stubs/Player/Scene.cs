// Stand-in for Unity's scene and prefabs: builds in code what they hold, with the inspector's
// wiring. It is public so that the tests build the very same scene.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Player
{
	public static class Scene
	{
		/// <summary>
		/// Builds the roots inactive, then activates them in order, so that GUIManager.Awake starts the app.
		/// </summary>
		public static void Build()
		{
			GameObject skin = Node("AppSkin", null, false);
			skin.AddComponent<AppSkin>();

			GameObject audio = Node("AudioManager", null, false);
			AudioManager manager = audio.AddComponent<AudioManager>();
			Sounds sounds = audio.AddComponent<Sounds>();
			sounds.FX_GUI_Button = new AudioClip("FX_GUI_Button");
			sounds.MUSIC_Main = new AudioClip("MUSIC_Main");
			manager.MusicSource = audio.AddComponent<AudioSource>();
			manager.FXSource = audio.AddComponent<AudioSource>();
			manager.MainMixer = new AudioMixer();

			GameObject canvas = Node("Canvas", null, false);
			GUIManager gui = canvas.AddComponent<GUIManager>();
			gui.StartRT = Node("StartRT", canvas.transform, false);
			gui.StartRT.AddComponent<StartScreen>();

			gui.PlantsRT = List("PlantsRT", canvas.transform);
			PlantsScreen plants = gui.PlantsRT.AddComponent<PlantsScreen>();
			plants.Plants = Sprites("Plant", 0, 26);

			gui.PlantRT = Node("PlantRT", canvas.transform, false);
			PlantScreen plant = gui.PlantRT.AddComponent<PlantScreen>();
			plant.PlantsScr = plants;
			plant.TextName = Add<TextMeshProUGUI>("TextName", gui.PlantRT.transform);
			plant.CurrentPlant = plant.CurrentImage = Add<Image>("Image", gui.PlantRT.transform);
			plant.ButtonNextImage = Add<Button>("ButtonNextImage", gui.PlantRT.transform).gameObject;
			ViewportContent(plant.ButtonNextImage.transform);
			plant.ButtonInfo = Add<Image>("ButtonInfo", gui.PlantRT.transform).gameObject;
			plant.ButtonEnemies = Add<Image>("ButtonEnemies", gui.PlantRT.transform).gameObject;
			PlantInfo plantInfo = Add<PlantInfo>("Info", gui.PlantRT.transform);
			plantInfo.Content = ViewportContent(plantInfo.transform);
			plantInfo.TextDescription = Add<TextMeshProUGUI>("TextDescription", plantInfo.Content);
			plant.Info = plantInfo.transform;
			PlantBio plantBio = Add<PlantBio>("Enemies", gui.PlantRT.transform);
			plantBio.Content = ViewportContent(plantBio.transform);
			plantBio.TextBioControl = Text("TextBioControl", plantBio.Content);
			plantBio.TextPlaga = Text("TextPlaga", plantBio.Content);
			plantBio.TextEntomo = Text("TextEntomo", plantBio.Content);
			plantBio.TextPredators = Text("TextPredators", plantBio.Content);
			plantBio.TextParasitoids = Text("TextParasitoids", plantBio.Content);
			plant.Enemies = plantBio.transform;

			gui.EnemiesRT = List("EnemiesRT", canvas.transform);
			EnemiesScreen enemies = gui.EnemiesRT.AddComponent<EnemiesScreen>();
			enemies.Enemies = Sprites("Enemy", 0, 16);

			gui.EnemyRT = Node("EnemyRT", canvas.transform, false);
			EnemyScreen enemy = gui.EnemyRT.AddComponent<EnemyScreen>();
			enemy.EnemysScr = enemies;
			enemy.TextName = Add<TextMeshProUGUI>("TextName", gui.EnemyRT.transform);
			enemy.CurrentEnemy = enemy.CurrentImage = Add<Image>("Image", gui.EnemyRT.transform);
			enemy.ButtonNextImage = Add<Button>("ButtonNextImage", gui.EnemyRT.transform).gameObject;
			ViewportContent(enemy.ButtonNextImage.transform);
			enemy.ButtonInfo = Add<Image>("ButtonInfo", gui.EnemyRT.transform).gameObject;
			enemy.ButtonBio = Add<Image>("ButtonBio", gui.EnemyRT.transform).gameObject;
			EnemyInfo enemyInfo = Add<EnemyInfo>("TabInfo", gui.EnemyRT.transform);
			enemyInfo.Content = ViewportContent(enemyInfo.transform);
			enemyInfo.TextDescription = Add<TextMeshProUGUI>("TextDescription", enemyInfo.Content);
			enemy.TabInfo = enemyInfo.transform;
			EnemyBio enemyBio = Add<EnemyBio>("TabBio", gui.EnemyRT.transform);
			enemyBio.Content = ViewportContent(enemyBio.transform);
			enemyBio.TextBioControl = Text("TextBioControl", enemyBio.Content);
			enemyBio.TextDescription = Add<TextMeshProUGUI>("TextDescription", enemyBio.Content);
			enemyBio.TextEntomo = Text("TextEntomo", enemyBio.Content);
			enemy.TabBio = enemyBio.transform;

			gui.LogosRT = Node("LogosRT", canvas.transform, false);
			gui.LogosRT.AddComponent<LogosScreen>();

			gui.TutorialRT = Node("TutorialRT", canvas.transform, false);
			TutorialScreen tutorial = gui.TutorialRT.AddComponent<TutorialScreen>();
			tutorial.TutorialImage = Add<Image>("TutorialImage", gui.TutorialRT.transform);
			tutorial.TextHeader = Add<TextMeshProUGUI>("TextHeader", gui.TutorialRT.transform);
			tutorial.TextDescription = Add<TextMeshProUGUI>("TextDescription", gui.TutorialRT.transform);
			tutorial.ToggleShowTutorial = Add<Toggle>("ToggleShowTutorial", gui.TutorialRT.transform);
			// Unity's Toggle.onValueChanged is a UnityEvent<bool> bound with AddListener or in the
			// inspector. This stub's is a plain Action<bool>, so the handler is added with +=.
			tutorial.ToggleShowTutorial.onValueChanged += value => tutorial.OnShowTutorial();
			tutorial.Sprites = Sprites("Tutorial", 1, 4);

			gui.AboutRT = Node("AboutRT", canvas.transform, false);
			AboutScreen about = gui.AboutRT.AddComponent<AboutScreen>();
			about.TextVersion = Add<TextMeshProUGUI>("TextVersion", gui.AboutRT.transform);
			about.ToggleShowTutorial = Add<Toggle>("ToggleShowTutorial", gui.AboutRT.transform);
			about.ToggleShowTutorial.onValueChanged += value => about.OnShowTutorial();
			about.Body = Node("Body", gui.AboutRT.transform);
			Node("Main", about.Body.transform);
			Node("Authors", about.Body.transform);

			gui.ExitRT = Node("ExitRT", canvas.transform, false);

			// Prefabs are registered before any root is activated, so Resources.Load already finds
			// them when the first Awake runs.
			RegisterPrefabs();
			skin.SetActive(true);
			audio.SetActive(true);
			canvas.SetActive(true);
		}

		private static void RegisterPrefabs()
		{
			RowPlant plant = Prefab<RowPlant>("RowPlant");
			plant.Header = Add<Image>("Header", plant.transform);
			plant.PlantImage = Add<Image>("PlantImage", plant.transform);
			plant.TextName = Add<TextMeshProUGUI>("TextName", plant.transform);
			plant.Back = Add<Image>("Back", plant.transform);
			plant.Star = Add<Image>("Star", plant.Back.transform);

			RowEnemy enemy = Prefab<RowEnemy>("RowEnemy");
			enemy.Header = Add<Image>("Header", enemy.transform);
			enemy.EnemyImage = Add<Image>("EnemyImage", enemy.transform);
			enemy.TextName = Add<TextMeshProUGUI>("TextName", enemy.transform);
			enemy.Back = Add<Image>("Back", enemy.transform);
			enemy.Star = Add<Image>("Star", enemy.Back.transform);

			RowIndicator indicator = Prefab<RowIndicator>("RowIndicator");
			indicator.TextName = Add<TextMeshProUGUI>("TextName", indicator.transform);
			indicator.Content = (RectTransform)Node("Content", indicator.transform).transform;
			for (int bar = 1; bar <= 3; bar++)
			{
				Add<Image>("Bar" + bar, indicator.Content);
			}
			indicator.ButtonLink = Add<Button>("ButtonLink", indicator.transform);
			indicator.ButtonLink.gameObject.AddComponent<Image>();

			Prefab<Image>("Square");
		}

		/// <summary>
		/// A list screen: the header's child 1 is the favourites button with its star, and the
		/// scroll view's child 0 > child 0 is the content that holds the rows.
		/// </summary>
		private static GameObject List(string name, Transform canvas)
		{
			GameObject screen = Node(name, canvas, false);
			Transform header = Node("Header", screen.transform).transform;
			Add<Button>("ButtonBack", header);
			Add<Image>("Star", Add<Image>("ButtonFav", header).transform);
			ViewportContent(Node("ScrollView", screen.transform).transform);
			return screen;
		}

		private static RectTransform ViewportContent(Transform parent)
		{
			return (RectTransform)Node("Content", Node("Viewport", parent).transform).transform;
		}

		private static Transform Text(string name, Transform parent)
		{
			return Add<TextMeshProUGUI>(name, parent).transform;
		}

		/// <summary>
		/// Blank placeholders for the art, named after their index.
		/// </summary>
		private static Sprite[] Sprites(string prefix, int first, int count)
		{
			return Enumerable.Range(first, count).Select(index => new Sprite(prefix + index.ToString("D2"))).ToArray();
		}

		private static T Prefab<T>(string name) where T : Component, new()
		{
			GameObject prefab = new GameObject(name);
			// In Unity, Resources.Load finds a prefab by its asset path under a Resources folder.
			// Here that path is only the key this call registers, and the prefab object sits under
			// an inactive holder instead.
			Engine.RegisterPrefab("Prefabs/" + name, prefab);
			return prefab.AddComponent<T>();
		}

		private static T Add<T>(string name, Transform parent) where T : Component, new()
		{
			return Node(name, parent).AddComponent<T>();
		}

		private static GameObject Node(string name, Transform parent, bool active = true)
		{
			GameObject node = new GameObject(name);
			node.SetActive(active);
			node.transform.parent = parent;
			return node;
		}
	}
}
