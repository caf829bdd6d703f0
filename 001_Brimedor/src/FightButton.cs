/*
 * Starts a level from the army screen when the fight button is clicked. It compares the player's
 * Mojo with LoginServer.Stage.SupplyCost and either fades to battle or opens the missing-currency
 * scene with StartPlaying as the continuation; this code deducts nothing itself.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using Brimedor.UI;
using UnityEngine;

public class FightButton : BehaviourExt
{
    [SerializeField]
    private ButtonContent button;

    public TutorialElement TutorialElement
    {
        get
        {
            return this.button.TutorialElement;
        }
    }

    [UsedImplicitly]
    public void Start()
    {
        button.SetListener(OnClick);
    }

    private void OnClick()
    {
        Sound.Instance.PlayFightButton();

        var supplyCount = Currencies.Get(TrollsModel.Rules.Currency.Mojo);

        Brimedor.Tutorial.TutorialController.HideArrow();

        // Tutorial levels start whatever the supply; otherwise a cost of 5 with 3 Mojo asks for
        // the shortfall of 2.
        if (HasSupply(supplyCount) || Levels.IsTutorial(Stage.Instance.LevelRule))
        {
            StartPlaying();
        }
        else
        {
            SceneService.LoadMissingCurrency(this, new CurrencyValue()
            {
                Value = LoginServer.Stage.SupplyCost - supplyCount,
                Type = TrollsModel.Rules.Currency.Mojo
            }, StartPlaying);
        }
    }

    private static bool HasSupply(int supplyCount)
    {
        // Having exactly the cost counts as enough supply.
        return supplyCount >= LoginServer.Stage.SupplyCost;
    }

    private void StartPlaying()
    {
        StartCoroutine(ArmySelection.Instance.FadeToBlackAndPlay());
    }
}
