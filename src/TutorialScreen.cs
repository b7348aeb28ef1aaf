/*
 * Steps through a tutorial with one sprite per step, taking each header and description from
 * "TutorialScreen.StepNN" keys. Steps are numbered from 1, and the step after the last sprite
 * closes the panel and shows the logos. The toggle saves whether the tutorial appears at the next
 * launch.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TutorialScreen : MonoBehaviour {
    public TextMeshProUGUI TextHeader;
    public TextMeshProUGUI TextDescription;
    public Toggle ToggleShowTutorial;
    public Image TutorialImage;
    public Sprite[] Sprites;

    private int currentStep;
	
    private void OnEnable () {
        ToggleShowTutorial.isOn = Global.Configuration.ShowTutorial;
        currentStep = 1;
        SetStep (currentStep);

        // Guarded because the panel can be enabled before GUIManager.Instance is assigned.
        if (GUIManager.Instance != null) {
            GUIManager.Instance.LogosRT.SetActive (false);
        }
    }
    
    private void Start () {
        SetStep (currentStep);
    }

    public void OnButtonNext () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);

        // With 3 sprites, steps 1 to 3 show images 0 to 2, and pressing next on step 3 closes the
        // tutorial.
        if (currentStep < Sprites.Length) {
            currentStep++;
            SetStep (currentStep);
        }
        else {
            gameObject.SetActive (false);
            GUIManager.Instance.LogosRT.SetActive (true);
        }
    }

    private void SetStep (int step) {
        currentStep = step;
        TextHeader.text = TranslationManager.Get ("TutorialScreen.Step" + step.ToString ("D2") + ".Header");
        TextDescription.text = TranslationManager.Get ("TutorialScreen.Step" + step.ToString ("D2") + ".Description");
        TutorialImage.sprite = Sprites[step - 1];
    }

    public void OnShowTutorial () {
        Global.Configuration.ShowTutorial = ToggleShowTutorial.isOn;
        Global.Configuration.Save ();
    }
}
