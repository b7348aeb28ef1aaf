/*
 * Builds a scrolling list of enemy rows from the Enemies sprite array, either every entry or only
 * those flagged in Global.Configuration.FavsEnemies. The list is rebuilt on each enable, when the
 * favourites button switches mode, and when a row reports a favourite change while the favourites
 * mode is shown. CurrentListType and content are static, so the mode is shared across enables. The
 * favourites button also saves the chosen mode.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ListType { AllItems, Favourites }

public class EnemiesScreen : MonoBehaviour
{
	public Sprite[] Enemies;

	/// <summary>
	/// Set to AllItems in Awake, so a newly created screen always starts with the full list.
	/// </summary>
	public static ListType CurrentListType { get; private set; }

	private static RectTransform content;
	private Image back;
	private Image star;

	private void Awake()
	{
		// Static event; the handler is removed again in OnDestroy so a destroyed screen is not
		// called.
		RowEnemy.OnButtonFavPressed += RowItem_OnButtonFavPressed;
		content = transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<RectTransform>();
		back = transform.GetChild(0).GetChild(1).GetComponent<Image>();
		star = transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>();
		CurrentListType = ListType.AllItems;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonBack();
		}
	}

	private void RowItem_OnButtonFavPressed()
	{
		if (CurrentListType == ListType.Favourites)
		{
			CreateList(CurrentListType);
		}
	}

	private void OnEnable()
	{
		CreateList(CurrentListType);
	}

	private void CreateList(ListType type)
	{
		foreach (Transform child in content) 
		{
			Destroy(child.gameObject);
		}
		// The rows below set the height; with no favourites there is none, so it starts at zero.
		content.sizeDelta = new Vector2(content.sizeDelta.x, 0);
		// Index 0 of Enemies is skipped, so positions start at 1. The same pos keys FavsEnemies,
		// the translation key and the row's Index.
		for (int pos = 1; pos < Enemies.Length; pos ++)
		{
			if (type == ListType.Favourites && Global.Configuration.FavsEnemies[pos] == false) continue;
			GameObject prefab = (GameObject)Resources.Load("Prefabs/RowEnemy");
			RowEnemy row = prefab.GetComponent<RowEnemy>();
			row.Index = pos;
			row.TextName.text = TranslationManager.Get("Enemies." + pos.ToString("D2") + ".Name");
			row.EnemyImage.sprite = Enemies[pos];
			row.IsFavourite = Global.Configuration.FavsEnemies[pos];
			row.SetButtonFavourite(row.IsFavourite);
			Instantiate(row, content);
			// Height becomes 600 per row after each row. In AllItems mode pos equals the rows made
			// so far, so pos 3 gives 1800. In favourites mode it is the total favourite count each
			// time.
			int countRows = (type == ListType.AllItems ? pos : GetFavouritesCount());
			content.sizeDelta = new Vector2(content.sizeDelta.x, 600 * countRows);
			if (type == ListType.AllItems)
			{
				// The full list scrolls back to the top only when arriving from the start screen;
				// the favourites list always does.
				if (GUIManager.PreviousScreen == ScreenType.Start)
				{
					content.anchoredPosition = Vector2.zero;
				}
			}
			else
			{
				content.anchoredPosition = Vector2.zero;
			}
		}
	}

	public void OnButtonFav()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		// Flip the mode; SetButtonFavourites stores it in CurrentListType before the list is
		// rebuilt from it.
		ListType type = (CurrentListType == ListType.AllItems ? ListType.Favourites: ListType.AllItems);
		SetButtonFavourites(type);
		CreateList(CurrentListType);

		// Guardamos el estado de favoritos
		Global.Configuration.HasFavsActivated = (CurrentListType == ListType.Favourites);
		Global.Configuration.Save();
	}

	public void OnButtonBack()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		GUIManager.Instance.Show(ScreenType.Start);
	}

	private void SetButtonFavourites(ListType type)
	{
		if (type == ListType.Favourites)
		{
			CurrentListType = ListType.Favourites;
			star.color = Global.ToColor("FFFFFFFF");
			back.color = AppSkin.Instance.Active;
		}
		else
		{
			CurrentListType = ListType.AllItems;
			star.color = Global.ToColor("FFFFFF64");
			Color col = AppSkin.Instance.Element;
			back.color = new Color(col.r, col.g, col.b, 0.5f);
		}
	}

	private int GetFavouritesCount()
	{
		int count = 0;
		// Counts flags from index 1, matching CreateList, which never makes a row for index 0.
		for (int pos = 1; pos < Global.Configuration.FavsEnemies.Length; pos ++)
		{
			if (Global.Configuration.FavsEnemies[pos]) count++;
		}
		return count;
	}

	private void OnDestroy()
	{
		RowEnemy.OnButtonFavPressed -= RowItem_OnButtonFavPressed;
	}
}
