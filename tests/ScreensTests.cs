/*
 * Tests for the game's screens. Each test builds in code the components a scene would hold, then
 * drives them through EngineLoop, stepping with RunUntil until a condition holds. Create and
 * SetField set serialized fields by reflection before a component's Awake runs. The other helpers
 * build control templates, find controls by their label text and send clicks. The constructor
 * clears the engine loop, the scenes and the state stack before each test, but it does not reset
 * the clock or the language, so the tests that move them put them back in finally blocks.
 */
using System;
using System.Linq;
using System.Reflection;
using Brimedor;
using Brimedor.Campaign;
using Brimedor.Debug;
using Brimedor.StateMachine;
using Brimedor.Style;
using Brimedor.Tutorial;
using Brimedor.Village;
using Brimedor.Village.Shop;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// An empty behaviour, used only as the host argument that the scene-loading calls and
    /// LevelVictoryPanel.LoadMap take.
    /// </summary>
    public class ScreenHost : MonoBehaviour
    {
    }

    /// <summary>
    /// Screens and their state machine, popups, tutorials, settings and the debug tools. Scenes are
    /// not written, so the screen objects a test needs are built here as their scenes would hold
    /// them (serialized fields set as the inspector would).
    /// </summary>
    public class ScreensTests
    {
        /// <summary>
        /// Made anew for every test, since xUnit builds a new ScreensTests instance for each fact.
        /// </summary>
        private readonly ScreenHost host;

        /// <summary>
        /// Runs before each fact. The three resets return the static loop, scene service and state
        /// stack to their start, so stack counts asserted in a test do not include screens pushed
        /// by an earlier test.
        /// </summary>
        public ScreensTests()
        {
            EngineLoop.Reset();
            SceneService.Initilize();
            FSMService.ClearStack();
            host = new GameObject("Host").AddComponent<ScreenHost>();
        }

        /// <summary>
        /// A component on a new object, its fields set before its Awake runs.
        /// </summary>
        internal static T Create<T>(params object[] fields) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // Unity defers Awake of a component added to an inactive object until the object is
            // activated, so the fields set below are already in place when Awake runs at
            // SetActive(true).
            go.SetActive(false);
            var component = go.AddComponent<T>();
            // Fields come as name/value pairs. For example, Create<Layout>("sprite", renderer)
            // makes one pass with i = 0. An odd count makes fields[i + 1] throw
            // IndexOutOfRangeException.
            for (var i = 0; i < fields.Length; i += 2)
            {
                SetField(component, (string)fields[i], fields[i + 1]);
            }
            go.SetActive(true);
            return component;
        }

        /// <summary>
        /// Sets an instance field by name, public or not, whether it is declared on the target's
        /// own type or on any base class.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                // GetField with NonPublic does not return private fields declared in a base class,
                // so the loop walks upward from the runtime type with DeclaredOnly. The most
                // derived declaration of a name wins.
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            // A misspelled or renamed field fails the test here instead of leaving the field
            // unset. SetValue above also throws if the value's type does not fit.
            throw new ArgumentException(name);
        }

        /// <summary>
        /// A control prefab: the component on its root, a "Label" and a "Text" child.
        /// </summary>
        private static GameObject Template(Type component)
        {
            // With no component, the root is named "Separator" and carries no control; both
            // labelPrefab and separatorPrefab are built this way below.
            var go = new GameObject(component != null ? component.Name : "Separator");
            if (component != null)
            {
                go.AddComponent(component);
            }
            // Control finds a control by the text of this "Label" child, and the tests read button
            // captions from the "Text" child.
            new GameObject("Label").AddComponent<Text>().transform.SetParent(go.transform, false);
            new GameObject("Text").AddComponent<Text>().transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>
        /// Wraps content and one template per control kind into UGUIComponents, as its inspector
        /// fields would, for panels that lay their controls out under content.
        /// </summary>
        private static UGUIComponents Components(Transform content)
        {
            var components = new UGUIComponents();
            SetField(components, "content", content);
            SetField(components, "buttonPrefab", Template(typeof(Button)));
            SetField(components, "popupPrefab", Template(typeof(Dropdown)));
            SetField(components, "inputPrefab", Template(typeof(InputField)));
            SetField(components, "sliderPrefab", Template(typeof(Slider)));
            SetField(components, "togglePrefab", Template(typeof(Toggle)));
            SetField(components, "labelPrefab", Template(null));
            SetField(components, "separatorPrefab", Template(null));
            return components;
        }

        private static T Control<T>(Transform content, string label) where T : Component
        {
            // Only active components are searched, since includeInactive is not passed. First
            // throws when no control carries the label, and a match without a "Label" child
            // holding a Text throws NullReferenceException.
            return content.GetComponentsInChildren<T>().First(c => c.transform.Find("Label").GetComponent<Text>().text == label);
        }

        internal static void Click(Component target)
        {
            // Sends the pointer click straight to the object's click handlers, as the event system
            // would on a tap. A Button fires onClick and a Toggle flips its value without any
            // raycast.
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        private static FSMState State(string scene)
        {
            // The scene name becomes its asset path; for example, "Campaign" gives
            // "Assets/Scenes/Campaign.unity". The state returned is the one that scene's
            // SceneState holds.
            return SceneService.FindScene("Assets/Scenes/" + scene + ".unity").SceneState.State;
        }

        private static void LoadRulesAndProgress()
        {
            // Progress is loaded only after the rules are checked as loaded, so a test calling
            // this fails at once if they are not.
            Assert.True(Rules.Instance != null && Rules.IsLoaded);
            GameProgress.Instance.Load(null);
        }

        [Fact]
        public void OpeningAScreenPushesItsStateAndContextAndBackPopsIt()
        {
            var main = FSMService.Find("MainFSM");
            var campaign = new CampaignRule { Name = "Forest" };
            SceneService.LoadVillage(host);
            // Loading the village pushes nothing: the stack is still empty once the main machine
            // reaches Village.
            Assert.True(EngineLoop.RunUntil(() => main.CurrentStateName == "Village", 10));
            Assert.Equal(0, FSMStack.Count);

            // The campaign screen becomes the first stack entry, and the rule passed in is kept as
            // its context.
            SceneService.LoadCampaign(host, campaign);
            Assert.True(EngineLoop.RunUntil(() => State("Campaign").IsCurrentState, 10));
            Assert.Equal(1, FSMStack.Count);
            Assert.Same(campaign, FSMStack.GetContext(State("Campaign")));

            // Army selection shares the main machine with the village.
            SceneService.LoadArmySelection(host, null);
            Assert.True(EngineLoop.RunUntil(() => main.CurrentStateName == "ArmySelection", 10));
            // Army selection is a second push, on top of the campaign.
            Assert.Equal(2, FSMStack.Count);

            // One step back pops army selection, restoring Village on the main machine while
            // Campaign stays current, with no loop step needed.
            FSMService.GoBackInStack();
            Assert.Equal("Village", main.CurrentStateName);
            Assert.True(State("Campaign").IsCurrentState);
            Assert.Equal(1, FSMStack.Count);

            // Popping the last entry returns the campaign machine to its default state and drops
            // the campaign context.
            FSMService.GoBackInStack();
            Assert.Equal(0, FSMStack.Count);
            Assert.True(State("Campaign").FSM.IsInDefaultState);
            Assert.Null(FSMStack.GetContext(State("Campaign")));
        }

        [Fact]
        public void WinningALevelAndContinuingShowsItCompletedAndTheNextUnlockedOnTheMap()
        {
            LoadRulesAndProgress();
            // The campaign map prefab comes from Resources; its LevelButton objects are what Mark
            // searches.
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Campaigns/CampaignMap"));
            Create<Layout>("sprite", new GameObject("Background").AddComponent<SpriteRenderer>());
            ButtonContent Arrow() { return new ButtonContent { Button = new GameObject("Arrow").AddComponent<Button>() }; }
            // The fields are set as the Campaign scene holds them. The panel is bound to the
            // campaign scene state, and each arrow is a separate ButtonContent with its own
            // Button.
            Create<CampaignPanel>("scene", SceneService.FindScene("Assets/Scenes/Campaign.unity").SceneState, "content", new GameObject("Content"),
                "title", new GameObject("Title").AddComponent<Polyglot.LocalizedText>(), "leftButton", Arrow(), "rightButton", Arrow(),
                "chapterCounterPrefab", new GameObject("Counter"), "chapterCounterContent", new GameObject("Counters").AddComponent<RectTransform>(),
                "chapterCounterSelection", new GameObject("Selection").AddComponent<RectTransform>());
            // Single throws unless exactly one LevelButton belongs to the named level. The mark is
            // the name of a child of that button, such as "Completed" or "Locked".
            GameObject Mark(string level, string mark) { return UnityEngine.Object.FindObjectsOfType<LevelButton>().Single(b => b.Level.LevelRule.Name == level).transform.Find(mark).gameObject; }

            var level = Levels.Get("Tutorial1_1");
            SceneService.LoadCampaign(host, Levels.GetCampaign(level));
            Assert.True(EngineLoop.RunUntil(() => State("Campaign").IsCurrentState, 10));
            // Before the win, the first tutorial level shows no completed mark and Forest1_1 is
            // locked.
            Assert.False(Mark("Tutorial1_1", "Completed").activeSelf);
            Assert.True(Mark("Forest1_1", "Locked").activeSelf);

            // Played as the army screen's fight does (its screen popped, the game loaded) and won
            // as the stage marks it; continuing goes back as the victory panel does.
            SceneService.LoadArmySelection(host, level);
            Assert.True(EngineLoop.RunUntil(() => FSMService.Find("MainFSM").CurrentStateName == "ArmySelection", 10));
            FSMStack.Pop();
            SceneService.LoadGame(host);
            Assert.True(EngineLoop.RunUntil(() => FSMService.Find("MainFSM").CurrentStateName == "Play", 10));
            // The win is recorded in progress by level name before the map is reopened.
            Levels.Complete(level.Name);
            LevelVictoryPanel.LoadMap(host);
            // The map is rebuilt over later steps, so the marks are awaited rather than checked at
            // once.
            Assert.True(EngineLoop.RunUntil(() => Mark("Tutorial1_1", "Completed").activeSelf, 10));
            Assert.False(Mark("Forest1_1", "Locked").activeSelf);
            // The count of one matches the stack after the campaign was opened and the army screen
            // popped.
            Assert.Equal(1, FSMStack.Count);
        }

        [Fact]
        public void PopupOkAndCancelRunTheirActionsAndAGemShortfallOpensTheShopUnpaid()
        {
            LoadRulesAndProgress();
            var dialogScene = SceneService.FindScene("Assets/Scenes/DialogPopup.unity").SceneState;
            // The popup service gets the dialog scene and the Off state asset as its serialized
            // fields.
            Create<PopupService>("dialogScene", dialogScene, "offState", Resources.Load<StateDesc>("StateMachine/States/Off"));
            Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }
            var title = Label("Title");
            var ok = new GameObject("Ok").AddComponent<Button>();
            var cancel = new GameObject("Cancel").AddComponent<Button>();
            var popup = Create<DialogPopup>("scene", dialogScene,
                "titleLabel", title, "descriptionContent", new GameObject("Description"), "descriptionLabel", Label("Desc"),
                "okButtonLabel", Label("OkLabel"), "okButton", ok.gameObject, "cancelButtonLabel", Label("CancelLabel"), "cancelButton", cancel.gameObject);
            // The listeners are wired by hand, as the scene's buttons would be, so Click below
            // reaches OkButton and CancelButton.
            ok.onClick.AddListener(popup.OkButton);
            cancel.onClick.AddListener(popup.CancelButton);

            int oks = 0, cancels = 0;
            // The text arguments are localization keys, so the title key shows as "Settings" once
            // open. The OK action only counts, while the cancel action also closes the popup.
            PopupService.Instance.ShowDialogPopup("SETTINGS_TITLE", "FEEDBACK", "OK", () => oks++, "CANCEL", () =>
            {
                cancels++;
                PopupService.Instance.CloseDialogPopup();
            });
            Assert.True(EngineLoop.RunUntil(() => popup.IsOpen, 10));
            Assert.Equal("Settings", title.text);
            // A cancel text and action were given, so the cancel button is shown.
            Assert.True(cancel.gameObject.activeSelf);

            // Clicks run synchronously. The OK action runs once, and since it does not close the
            // popup, the popup stays open.
            Click(ok);
            Assert.Equal(1, oks);
            Assert.True(popup.IsOpen);
            // The cancel action closes the popup within the same call, returning the dialog
            // machine to its default state.
            Click(cancel);
            Assert.Equal(1, cancels);
            Assert.False(popup.IsOpen);
            Assert.True(State("DialogPopup").FSM.IsInDefaultState);

            // Gems short: the gem shop opens; the purchase waits for the player, it is not made.
            var paid = false;
            // A shortfall of 50 gems is passed in, and the shop context carries 50 as its minimum.
            // The paid action stays unrun because no purchase is made.
            PopupService.Instance.ShowCantAffordPopup(new CurrencyValue(Currency.Gem, 50), () => paid = true);
            Assert.True(EngineLoop.RunUntil(() => State("GemShop").IsCurrentState, 10));
            Assert.Equal(50, GemShopPanel.Context.MinimumValue);
            Assert.False(paid);
        }

        [Fact]
        public void LocationsFirstPassingTutorialRunsItsGuideAndItsTimeIsSaved()
        {
            LoadRulesAndProgress();
            // With freshly loaded progress, the campaign's current tutorial is its first stage.
            Assert.Equal("CampaignTutorialStage", Tutorials.FindCurrentTutorial(LocationType.Campaign).Name);

            // Marking Tutorial1_1 completed directly in the saved data moves the current tutorial
            // on to the stage that follows.
            GameProgress.Instance.Data.LevelsCompleted.Add("Tutorial1_1");
            var tutorial = Tutorials.FindCurrentTutorial(LocationType.Campaign);
            Assert.Equal("CampaignAfterTutorialStage", tutorial.Name);

            var before = Clock.UtcNow;
            // Playing the tutorial sets it as current, stamps its completion time in progress at
            // once, and opens the guide screen with the slingshot text.
            Tutorials.Instance.PlayTutorial(LocationType.Campaign);
            Assert.Same(tutorial, Tutorials.CurrentTutorial);
            // The stamp is compared with the clock read before the call, so it must come from the
            // clock during PlayTutorial.
            Assert.True(GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes[tutorial.Name] >= before);
            Assert.True(EngineLoop.RunUntil(() => State("Guide").IsCurrentState, 10));
            Assert.Equal("TUTORIAL_USE_SLINGSHOT_GUIDE", Guide.Context.TextKey);

            // Held back until its delay has passed.
            Assert.Null(Tutorials.FindCurrentTutorial(LocationType.Campaign));
            Tutorials.FinishTutorialGuide(LocationType.Campaign);
            Assert.Null(Tutorials.CurrentTutorial);
            // 3601 seconds is one second past an hour; after that much time the stage is found
            // again.
            Clock.UtcNow = Clock.UtcNow.AddSeconds(3601);
            try
            {
                Assert.Same(tutorial, Tutorials.FindCurrentTutorial(LocationType.Campaign));
            }
            finally
            {
                // The clock is moved back by the same amount even if the assertion fails, so later
                // tests see it unshifted.
                Clock.UtcNow = Clock.UtcNow.AddSeconds(-3601);
            }
        }

        [Fact]
        public void SettingsChangedInThePanelSurviveARestart()
        {
            LoadRulesAndProgress();
            // The panel is expected to show this id in its user-id button.
            LoginSettings.PlayerId = "player-1";
            var content = new GameObject("Content").transform;
            // Built as the user-id prefab: a "Label" text on the root, and a "Background" button
            // with an Animator and a "Text" child from which the id is read.
            var userId = new GameObject("UserId");
            new GameObject("Label").AddComponent<Text>().transform.SetParent(userId.transform, false);
            var background = new GameObject("Background");
            background.AddComponent<Button>();
            background.AddComponent<Animator>();
            background.transform.SetParent(userId.transform, false);
            new GameObject("Text").AddComponent<Text>().transform.SetParent(background.transform, false);
            var title = new GameObject("Title");
            title.AddComponent<Text>();
            // The title's LocalizedText sits on the same object as its Text, whose text is checked
            // after layout.
            var panel = Create<SettingsPanel>("title", title.AddComponent<Polyglot.LocalizedText>(), "userIdPrefab", userId, "components", Components(content));

            // UpdateLayout fills content from the component templates and localizes the title.
            panel.UpdateLayout();
            Assert.Equal("Settings", title.GetComponent<Text>().text);
            Assert.Contains("player-1", content.GetComponentsInChildren<Button>().Select(b => b.transform.Find("Text").GetComponent<Text>().text));
            Assert.True(LocalSettings.Instance.Healthbars);
            // Health bars start on, and a click on their toggle turns the setting off.
            Click(Control<Toggle>(content, "SETTINGS_HEALTH_BARS"));
            // Setting the slider's value raises its change event, which stores the sound volume.
            Control<Slider>(content, "MENU_LABEL_SOUND").value = 0.25f;
            Assert.False(LocalSettings.Instance.Healthbars);

            // Restart: the settings are read again from the player preferences.
            UnityEngine.Object.DestroyImmediate(LocalSettings.Instance.gameObject);
            // After DestroyImmediate no instance exists, so the next Instance access builds a new
            // one that reads the stored values. Health bars stay off, the volume is 0.25, and
            // damage numbers keep their default.
            Assert.False(LocalSettings.HasInstance());
            Assert.False(LocalSettings.Instance.Healthbars);
            Assert.Equal(0.25f, LocalSettings.Instance.SfxVolume);
            Assert.True(LocalSettings.Instance.DamageNumbers);

            // The language is chosen by its dropdown index; the panel is laid out again in it.
            try
            {
                // The dropdown index is the Language enum value cast to int. Setting it changes
                // the selected language and lays the panel out again, so the title reads in
                // French.
                Control<Dropdown>(content, "MENU_LABEL_LANGUAGE").value = (int)Polyglot.Language.French;
                Assert.Equal(Polyglot.Language.French, Polyglot.Localization.Instance.SelectedLanguage);
                Assert.Equal("Paramètres", title.GetComponent<Text>().text);
            }
            finally
            {
                // English is restored even on failure, because other tests compare against English
                // texts such as "Settings".
                Polyglot.Localization.Instance.SelectLanguage((int)Polyglot.Language.English);
            }
        }

        [Fact]
        public void DebugPanelTogglesASettingAndCompletesTheNextCampaignLevel()
        {
            LoadRulesAndProgress();
            var content = new GameObject("Content").transform;
            Create<DebugGameplayPanel>("components", Components(content));
            // The debug panel fills content over later steps, so its controls are awaited before
            // use.
            Assert.True(EngineLoop.RunUntil(() => content.childCount > 0, 10));

            var godMode = DebugSettings.Instance.GodMode;
            Click(Control<Toggle>(content, "DEBUG_GOD_MODE"));
            // The toggle click flips god mode, whatever its value was before.
            Assert.Equal(!godMode, DebugSettings.Instance.GodMode);

            var next = content.GetComponentsInChildren<Button>().First(b => b.transform.Find("Text").GetComponent<Text>().text == "Complete Next Level");
            // Each click completes one more level in order: the first completes Tutorial1_1 and
            // leaves Forest1_1 open, and the second completes Forest1_1.
            Click(next);
            Assert.True(Levels.IsCompleted("Tutorial1_1"));
            Assert.False(Levels.IsCompleted("Forest1_1"));
            Click(next);
            Assert.True(Levels.IsCompleted("Forest1_1"));
        }

        [Fact]
        public void ArmySlotGivesItsOldUnitBackToThatUnitsPoolWhenChangedOrEmptied()
        {
            LoadRulesAndProgress();
            var content = new GameObject("Content").transform;
            var slot = Create<Brimedor.Army.SelectionUnitSlot>("content", content, "empty", new GameObject("Empty"));
            var brute = Rules.Units["TrollFighterBrute"];
            // Setting a unit rule places that unit's model, found by its UnitSettings, under
            // content.
            slot.UnitRule = brute;
            var bruteModel = content.GetComponentInChildren<UnitSettings>();

            slot.UnitRule = Rules.Units["TrollRockShield"];
            // Changing the unit gives the brute's model back to its pool, so the next Get for the
            // brute returns that same instance.
            Assert.Same(bruteModel, PoolService.Get(brute, new GameObject("Parent").transform));

            // Emptying the slot leaves no model under content.
            slot.UnitRule = null;
            Assert.Null(content.GetComponentInChildren<UnitSettings>());
        }

        [Fact]
        public void SlingshotLessonOnForest1_1GetsPastItsVikingsDeathToTheMojoGuide()
        {
            // A new random player id for each run, so the progress loaded belongs to an id not
            // used before.
            LoginSettings.PlayerId = Guid.NewGuid().ToString("N");
            Player.Program.StartEntryScene();
            // Waits up to 900 for the whole entry path: loading finished, progress loaded and the
            // Village scene loaded.
            Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading && GameProgress.IsLoaded && SceneManager.GetSceneByPath("Assets/Scenes/Village.unity").isLoaded, 900));
            var stage = Stage.Instance;
            // The stage is built for Forest1_1 before the lesson objects below exist, and it is
            // played only after they do.
            stage.Generate(Levels.Get("Forest1_1"));

            // The Game scene's lesson objects: the HUD the lesson points at (slot panels filled from
            // the level's army, pause button, mojo label), the focus and the guide.
            GameObject Go(string name) { return new GameObject(name); }
            // Shadows the class's State helper. It builds an FSMState from an FSM asset and a
            // state asset, both loaded by name from under StateMachine.
            FSMState State(string fsm, string state) { return new FSMState { FSM = Resources.Load<FSMDesc>("StateMachine/" + fsm), State = Resources.Load<StateDesc>("StateMachine/States/" + state) }; }
            // Sets fields by name on any object, including plain ones that Create cannot make, and
            // returns it for use inline.
            T Part<T>(T part, params object[] fields) { for (var i = 0; i < fields.Length; i += 2) SetField(part, (string)fields[i], fields[i + 1]); return part; }
            TextContent Text() { var text = Go("Text"); text.AddComponent<Text>(); return Part(new TextContent { Content = text }, "text", text.AddComponent<Polyglot.LocalizedText>(), "tapPoint", text.transform); }
            HorizontalGuidePosition Side() { return Part(new HorizontalGuidePosition(), "bottom", Text(), "top", Text(), "unit", new ContentPanel { Content = Go("Unit") }, "settings", Go("Settings").AddComponent<UnitSettings>()); }
            EntitySlotPanel Panel(UpgradeType type)
            {
                // The slot button template is inactive. Its SlotButton fields are set through
                // Part, with a Cost child carrying the IntLabel.
                var slot = Go("SlotButton");
                slot.SetActive(false);
                var cost = Go("Cost");
                cost.transform.SetParent(slot.transform, false);
                Part(slot.AddComponent<SlotButton>(), "button", new ButtonContent { Button = slot.AddComponent<Button>(), TutorialElement = slot.AddComponent<TutorialElement>() },
                    "cost", new CurrencyContent { Label = cost.AddComponent<IntLabel>() });
                // One panel per upgrade type, each with the grid machine and its own "Slots"
                // transform for the buttons it makes.
                return Create<EntitySlotPanel>("gridFSM", Resources.Load<FSMDesc>("StateMachine/GridFSM"), "buttonPrefab", slot, "buttonContent", Go("Slots").transform, "entityType", type);
            }
            var camera = Go("TutorialCamera").AddComponent<Camera>();
            var pauseContent = Go("PauseContent");
            var counter = Go("MojoCounter");
            // The counter stays inactive while its LabelCounter fields are set and its Text is
            // added, so its Awake sees them once activated.
            counter.SetActive(false);
            Part(counter.AddComponent<LabelCounter>(), "scaleObj", counter, "label", counter.AddComponent<IntLabel>(), "fadeObjects", new[] { counter });
            counter.AddComponent<Text>();
            counter.SetActive(true);
            // The three panels, for units, spells and ultimates, are given to both GameTutorial
            // and MainGuiConnect.
            EntitySlotPanel trolls = Panel(UpgradeType.Unit), spells = Panel(UpgradeType.Spell), ultimates = Panel(UpgradeType.Ultimate);
            Create<GameTutorial>("tutorialCamera", camera, "trollSlotPanel", trolls, "spellSlotPanel", spells, "ultimateSlotPanel", ultimates,
                "pauseButton", Create<PauseButton>("selectable", Go("Pause").AddComponent<Button>(), "play", State("PlayFSM", "GamePlay"), "pause", State("LevelPauseFSM", "On"), "content", pauseContent),
                "mojo", Create<MojoLabel>("labelCounter", counter.GetComponent<LabelCounter>(), "tutorialElement", Go("Mojo").AddComponent<TutorialElement>(), "effectPoint", Go("MojoEffect").transform));
            RectTransform Rect(string name) { return Go(name).AddComponent<RectTransform>(); }
            // One linear curve from (0,0) to (1,1) serves all three focus animations.
            var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            Create<TutorialFocus>("openSize", curve, "openAlpha", curve, "closeAlpha", curve, "circle", Rect("Circle"), "top", Rect("Top"), "bottom", Rect("Bottom"),
                "left", Rect("Left"), "right", Rect("Right"), "tutorialCamera", camera, "content", new ContentPanel { Content = Go("Focus") }, "canvasGroup", Go("Canvas").AddComponent<CanvasGroup>(), "focus", Go("FocusPoint").transform);
            var close = Go("GuideClose").AddComponent<Button>();
            Create<Guide>("scene", SceneService.FindScene("Assets/Scenes/Guide.unity").SceneState, "left", Side(), "right", Side(),
                "guideCloseButton", new ButtonContent { Content = close.gameObject, Button = close }, "offState", State("GuideFSM", "Off"), "handTap", Go("HandTap"));
            var lesson = Create<SlingshotTutorialStage>();
            // The grid's input: cards and cells drive the grid machine.
            var gridFSM = Resources.Load<FSMDesc>("StateMachine/GridFSM");
            StateDesc Desc(string name) { return Resources.Load<StateDesc>("StateMachine/States/" + name); }
            // Drag and MainGuiConnect share the grid machine asset. The named states are those the
            // grid input switches between.
            Create<Drag>("gridFSM", gridFSM);
            Create<MainGuiConnect>("gridFSM", gridFSM, "playFSM", State("PlayFSM", "GamePlay"), "trollSlotPanel", trolls, "spellSlotPanel", spells, "ultimateSlotPanel", ultimates, "normal", Desc("Normal"),
                "placeTroll", Desc("PlaceTroll"), "targetSpell", Desc("TargetSpell"), "targetAbility", Desc("TargetAbility"), "sellTroll", Desc("SellTroll"), "trollPressed", Desc("TrollPressed"));

            stage.Play();
            // Play starts the level, and the stage reports playing within 100.
            Assert.True(EngineLoop.RunUntil(() => stage.IsPlaying, 100));

            // The lesson waits for the slingshot placed on its marked cell; the slingshot kills the
            // viking the lesson watches, and the mojo lesson follows.
            Assert.True(EngineLoop.RunUntil(() => Guide.Instance.IsOpen && Guide.Context.TextKey == "TUTORIAL_USE_SLINGSHOT_GUIDE", 300));
            // The mojo counter stays hidden while the slingshot lesson runs.
            Assert.False(counter.activeSelf);
            // The player presses the slingshot card the lesson shows, drags it over the field and lets go on the marked cell.
            var card = trolls.FindSlotButton("TrollSlingshotMulti");
            Assert.True(EngineLoop.RunUntil(() => card.gameObject.activeSelf, 300));
            // The card is pressed with no pointer data, then dragged from cell (1,2) to (0,2) and
            // released there, as a finger would.
            card.OnPress(null);
            MainGuiConnect.Instance.OnGridDragged(new Grid(1, 2));
            MainGuiConnect.Instance.OnGridDragged(new Grid(0, 2));
            MainGuiConnect.Instance.OnGridReleased(new Grid(0, 2));
            // A living troll now stands on cell (0,2), so the release placed the slingshot.
            Assert.NotNull(stage.Registry.FindTroll(Matchers.CreateGridMatcher(new Grid(0, 2), UnitSide.Trolls, TargetingSelectionType.LivingTroll)));
            // Allows up to 1800 for the slingshot to kill the watched viking and for the mojo
            // guide to open.
            Assert.True(EngineLoop.RunUntil(() => Guide.Instance.IsOpen && Guide.Context.TextKey == "TUTORIAL_MOJO_GUIDE", 1800));
            // With the mojo guide open, the counter is shown and the pause content is hidden.
            Assert.True(counter.activeSelf);
            Assert.False(pauseContent.activeSelf);

            // Closed by the player, the mojo lesson ends its pause and gives the pause button back.
            Click(close);
            // Closing the guide shows the pause content again and leaves no pause held.
            Assert.True(EngineLoop.RunUntil(() => pauseContent.activeSelf, 10));
            Assert.Equal(0, Pause.Instance.PauseCount);

            // Escape during play opens the pause screen.
            Input.SetKey(KeyCode.Escape, true);
            // Escape is held for exactly one step and then released.
            EngineLoop.Step();
            Input.SetKey(KeyCode.Escape, false);
            Assert.True(EngineLoop.RunUntil(() => State("LevelPauseFSM", "On").IsCurrentState, 60));

            // Left by surrender, as the game leaves a level: the lesson stops with the gameplay.
            stage.Surrender();
            // Surrender returns to the campaign scene, which loads within 300.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetSceneByPath("Assets/Scenes/Campaign.unity").isLoaded, 300));

            // Destroyed with its scene, the lesson leaves the stage's static events.
            UnityEngine.Object.Destroy(lesson.gameObject);
            // Destroy takes effect at the end of the frame, so one step is needed before the
            // handler lists are read.
            EngineLoop.Step();
            foreach (var name in new[] { "LevelSetupEvent", "LevelStartedEvent", "LevelGameplayEndedEvent" })
            {
                // The static event fields are private and read by reflection. A null field means
                // no handler at all, and no handler may target the destroyed lesson.
                var handlers = (Delegate)typeof(Stage).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), handler => ReferenceEquals(handler.Target, lesson));
            }
        }

        [Fact]
        public void AJpegTextureLoadsIntoItsImageWhilePlaying()
        {
            var go = new GameObject("Picture");
            var image = go.AddComponent<RawImage>();
            var picture = go.AddComponent<LoadJpegTexture>();
            picture.ResourcePath = "Rules/UnitRules";

            // Cache starts the load, which finishes over later steps; IsLoading turns false once
            // it is done.
            picture.Cache();
            Assert.True(EngineLoop.RunUntil(() => !picture.IsLoading, 10));
            // The loaded texture is the same object shown by the RawImage on this object.
            Assert.NotNull(picture.Texture2D);
            Assert.Same(picture.Texture2D, image.texture);
        }

        [Fact]
        public void ADestroyedStyledTextIsNoLongerRestyled()
        {
            var style = ScriptableObject.CreateInstance<TextStyleSetting>();
            style.FontSetting = new FontSetting { Size = 20 };
            style.ShadowSetting = new ShadowSetting();
            style.OutlineSetting = new ShadowSetting();
            var text = new GameObject("Label").AddComponent<Text>();
            var styled = Create<StyledText>("graphic", text, "textStyleSetting", style);
            // The style is applied after one step, giving the text a font size of 20.
            EngineLoop.Step();
            Assert.Equal(20, text.fontSize);

            UnityEngine.Object.Destroy(styled.gameObject);
            // Once destruction has taken effect at this step, a style change and its broadcast
            // leave the text at 20, so the destroyed StyledText no longer reacts.
            EngineLoop.Step();
            style.FontSetting.Size = 30;
            StyleManager.InvokeOnStyleChanged();
            Assert.Equal(20, text.fontSize);
        }
    }
}
