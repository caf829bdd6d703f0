/*
 * Builds the settings list: language dropdown, volume sliders, optional vibration toggle, display
 * toggles, a feedback button, a copyable player id, the version label and one copyable row per
 * asset bundle config. Start waits for GameProgress to load, then registers for localize events,
 * and each OnLocalize callback rebuilds the whole list through UpdateLayout. Each control writes
 * its value straight to the matching settings singleton.
 */
using System.Collections;
using AssetBundles;
using JetBrains.Annotations;
using Brimedor;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsPanel : UGUIComponentPanel<SettingsPanel>, ILocalize
{
    [SerializeField] private LocalizedText title;
    
    [SerializeField] private GameObject userIdPrefab;

    private Dropdown languageDropdown;

	[UsedImplicitly]
    public IEnumerator Start()
    {
	    while (!GameProgress.IsLoaded)
	    {
		    yield return null;
	    }

	    Localization.Instance.AddOnLocalizeEvent(this);
    }

    /// <summary>
    /// Clears the previous items first, so each call on a localize event rebuilds the list instead
    /// of appending duplicate rows.
    /// </summary>
    public void UpdateLayout()
    {
        title.Key = "SETTINGS_TITLE";

        DestroyItems();
        
        // The initial value passed is the enum name of the selected language, alongside the
        // English language names list.
        languageDropdown = AddDropdown("MENU_LABEL_LANGUAGE", Localization.Instance.EnglishLanguageNames, OnLanguageChanged, System.Enum.GetName(typeof(Language), Localization.Instance.SelectedLanguage));
        
        AddSeparator();
        
        // Volume sliders run from 0 to 1 and start at the current volume.
        AddSlider("MENU_LABEL_SOUND", OnSoundVolumeChanged, Sound.Instance.SfxVolume, 0f, 1f);
        AddSlider("MENU_LABEL_MUSIC", OnMusicVolumeChanged, Music.Instance.Volume, 0f, 1f);
        AddSlider("SETTINGS_SOUND_UI", OnUIVolumeChanged, Sound.Instance.UIVolume, 0f, 1f);
        
        AddSeparator();

        // The vibration toggle and its separator appear only where vibration is possible.
        if (VibrationService.Instance.IsVibratePossible)
        {
	        AddToggle("SETTINGS_VIBRATION", OnVibrationToggled, VibrationService.Instance.IsVibrateEnabled);
	        
	        AddSeparator();
        }
        
        AddToggle("SETTINGS_HEALTH_BARS", v => LocalSettings.Instance.Healthbars = v, LocalSettings.Instance.Healthbars);
        AddToggle("SETTINGS_DAMAGE_NUMBERS", v => LocalSettings.Instance.DamageNumbers = v, LocalSettings.Instance.DamageNumbers);
        AddToggle("SETTINGS_MOJO_NUMBERS", v => LocalSettings.Instance.MojoNumbers = v, LocalSettings.Instance.MojoNumbers);

        AddSeparator();
        
        AddButton("FEEDBACK", "SEND FEEDBACK", HockeyAppUtil.ShowFeedback);
        
        AddSeparator();
        
        AddCopyLabel("SETTINGS_USERID", LoginSettings.PlayerId, () => 
        {
	        CopyToClipboard(LoginSettings.PlayerId);
        });

	    AddLabel("SETTINGS_VERSION", ClientVersion.CurrentVerbose);
	    
	    AddSeparator();

	    CustomAssetBundleManifest manifest = Loading.AssetBundleManifest;
		// Without a manifest a single placeholder label stands in for the bundle rows.
		if (manifest == null)
		{
			AddLabel("SETTINGS_MANIFEST", "NULL");
		}
		else
		{
			foreach (var assetBundleConfig in manifest.BundleConfigs)
			{
				AddCopyLabel(assetBundleConfig.Key.ToUpper(), 
					"Version: " + assetBundleConfig.Value.Version + ", Client: " + assetBundleConfig.Value.Client, 
					() =>
				{
					CopyToClipboard(assetBundleConfig.ToJson());
				});
			}
		}
    }

    /// <summary>
    /// Instantiates the copy row prefab; clicking its Background button runs the copy action first,
    /// then fires the Copied animator trigger. The second argument is shown as literal text, not
    /// looked up as a key.
    /// </summary>
    private Button AddCopyLabel(string labelKey, string textKey, UnityAction copy)
    {
	    Transform copyParent = CreateItem(userIdPrefab).transform;
		Button button = copyParent.FindComponent<Button>("Background");
		button.onClick.AddListener(copy);
		UpdateLabelText(copyParent, labelKey);
		Transform buttonTransform = button.transform;
		Text buttonText = buttonTransform.FindComponent<Text>("Text");
		buttonText.text = textKey;
		Animator animator = copyParent.FindComponent<Animator>("Background");
		button.onClick.AddListener(() => animator.SetTrigger("Copied"));
	    
	    return button;
    }

    private void CopyToClipboard(string copy)
    {
        GUIUtility.systemCopyBuffer = copy;
    }

    private void OnSocialConnect()
    {
    }
    
    private void OnLanguageChanged(int value)
    {
	    if (languageDropdown != null) // null when disabling the gameobject during init
	    {
		    Localization.Instance.RemoveOnLocalizeEvent(this);
		    Localization.Instance.SelectLanguage(value);
		    Localization.Instance.AddOnLocalizeEvent(this);
	    }
    }

    private void OnVibrationToggled(bool value)
    {
	    VibrationService.Instance.IsVibrateEnabled = value;
    }

    private void OnSoundVolumeChanged(float value)
    {
	    Sound.Instance.SfxVolume = value;
    }
    
    private void OnUIVolumeChanged(float value)
    {
	    Sound.Instance.UIVolume = value;
    }

    private void OnMusicVolumeChanged(float value)
    {
	    Music.Instance.Volume = value;
    }

    public void OnLocalize()
    {
        UpdateLayout();
    }
}
