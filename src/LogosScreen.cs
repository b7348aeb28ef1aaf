/*
 * Plays a click and opens one of two external sites by logo index; other indexes only play the
 * sound.
 */
using UnityEngine;

public class LogosScreen : MonoBehaviour 
{
	public void OnButtonLogo(int index)
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		switch(index)
		{
			case 0: Application.OpenURL("https://www.sponsor-foundation.example"); break;
			case 1: Application.OpenURL("https://www.regional-agri-institute.example/web"); break;
		}
	}
}
