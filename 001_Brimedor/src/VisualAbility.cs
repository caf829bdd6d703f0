/*
 * An Ability subclass whose DoAction only calls the base behaviour.
 */
using TrollsModel.Rules;

public class VisualAbility : Ability {
	protected override void DoAction() {
		base.DoAction();
	}
}
