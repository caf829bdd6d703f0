using System.Collections.Generic;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
	/// <summary>
	/// Lists the accounts of a player who has several (the context pushed with the screen's
	/// state); choosing one leaves the screen and logs in with it.
	/// </summary>
	public class AccountSelectionPanel : StateDialogSingleton<AccountSelectionPanel>
	{
		[SerializeField]
		private GameObject accountPrefab;

		[SerializeField]
		private Transform accountContent;

		protected override void Open()
		{
			base.Open();
			var accounts = FSMStack.GetContext(Scene.State) as List<DbPlayer>;
			if (accounts == null)
			{
				Log.ErrorNullRef("AccountSelection", "accounts", this);
				return;
			}
			accountContent.DestroyChildren();
			foreach (var account in accounts)
			{
				var button = accountContent.InstantiateChild<Button>(accountPrefab);
				button.transform.FindComponent<Text>("Text").text = account.AccountName;
				button.onClick.AddListener(() => Select(account));
			}
		}

		public void Select(DbPlayer account)
		{
			FSMService.GoBackInStack();
			LoginServer.Instance.SelectAccount(account);
		}
	}
}
