// Stand-in for Unity's UI and TextMesh Pro components: they hold what the scripts set, for the
// player to print.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
	}

	public class Toggle : Behaviour
	{
		private bool on = true;

		/// <summary>
		/// Called with the new value whenever isOn changes, as the inspector binds it.
		/// </summary>
		public Action<bool> onValueChanged;

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged?.Invoke(value);
				}
			}
		}
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : Behaviour
	{
		public string text = string.Empty;
	}
}
