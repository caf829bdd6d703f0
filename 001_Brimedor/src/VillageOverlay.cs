/*
 * Shows or hides the village overlay content based on four FSM states, and wires the achievement
 * and settings buttons to load their scenes. One handler is registered on each of the four FSMs.
 * On any change it re-reads all four IsCurrentState flags, and content is active only when every
 * one of those states is current. Tutorials can point an arrow at either button.
 */
using Brimedor.StateMachine;
using TrollsModel.TutorialRules;
using UnityEngine;

public class VillageOverlay : Singleton<VillageOverlay>
{
  [SerializeField]
  private GameObject content;

  [SerializeField]
  private FSMState mainVillage;

  [SerializeField]
  private FSMState villageOff;

  [SerializeField]
  private FSMState entityUpgradeOff;

  [SerializeField]
  private FSMState settingsOff;

  [SerializeField]
  private Brimedor.ButtonContent achievementButton;

  [SerializeField]
  private Brimedor.ButtonContent settingsButton;

  public GameObject Content
  {
    get { return content; }
    set { content = value; }
  }

  public FSMState MainVillage
  {
    get { return mainVillage; }
    set { mainVillage = value; }
  }

  public FSMState VillageOff
  {
    get { return villageOff; }
  }

  public FSMState EntityUpgradeOff
  {
    get { return entityUpgradeOff; }
    set { entityUpgradeOff = value; }
  }

  public FSMState SettingsOff
  {
    get { return settingsOff; }
    set { settingsOff = value; }
  }

  public Brimedor.ButtonContent AchievementButton
  {
    get { return achievementButton; }
    set { achievementButton = value; }
  }

  public Brimedor.ButtonContent SettingsButton
  {
    get { return settingsButton; }
    set { settingsButton = value; }
  }

  protected override void Initialize()
  {
    FSMService.AddStateChangedListener(OnVillageStateChanged, MainVillage.FSM);
    FSMService.AddStateChangedListener(OnVillageStateChanged, VillageOff.FSM);
    FSMService.AddStateChangedListener(OnVillageStateChanged, EntityUpgradeOff.FSM);
    FSMService.AddStateChangedListener(OnVillageStateChanged, SettingsOff.FSM);

    achievementButton.AddListener(OnAchievementButton);
    settingsButton.AddListener(OnSettingsButton);
  }

  private void OnSettingsButton()
  {
    Brimedor.SceneService.LoadSettings(this);
  }

  private void OnAchievementButton()
  {
    Brimedor.VillageController.FinishOpenAchievementTutorial();
    Brimedor.SceneService.LoadAchievements(this);
  }

  private void OnVillageStateChanged(Brimedor.StateMachine.FSMDesc fsm, Brimedor.StateMachine.StateDesc stateDesc)
  {
    // Changes in other FSMs are ignored, so only these four machines trigger a recompute.
    if (VillageOff.FSM != fsm && MainVillage.FSM != fsm && EntityUpgradeOff.FSM != fsm && SettingsOff.FSM != fsm)
    {
      return;
    }

    SetContentActive(MainVillage.IsCurrentState, 
      VillageOff.IsCurrentState,
      EntityUpgradeOff.IsCurrentState,
      SettingsOff.IsCurrentState);
  }

  private void SetContentActive(bool isVillage, bool isVillageOff, bool isEntityUpgradeOff, bool isSettingsOff)
  {
    // All four must hold: if SettingsOff is not current in its FSM, the content hides even while
    // MainVillage is current.
    bool isActive = isVillage && isVillageOff && isEntityUpgradeOff && isSettingsOff;
    Content.SetActive(isActive);
  }

  public void ShowArrowAtAchievementButton(TutorialActionRule action, string text)
  {
    // A missing button is logged and no arrow is shown.
    if (AchievementButton == null)
    {
      Log.ErrorNullRef("VillageOverlay", "AchievementButton", this);
      return;
    }

    AchievementButton.ShowTutorial(null, action, text);
  }

  public void ShowArrowAtSettingsButton(TutorialActionRule action, string text)
  {
    if (SettingsButton == null)
    {
      Log.ErrorNullRef("VillageOverlay", "SettingsButton", this);
      return;
    }

    SettingsButton.ShowTutorial(null, action, text);
  }
}
